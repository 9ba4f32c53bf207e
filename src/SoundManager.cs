/*
 * Plays every effect and background clip through the single AudioSource on this object, which
 * callers reach through the static Instance. Each play method first checks GameSetting.isSoundOn
 * and does nothing when sound is off. Otherwise it unmutes the source, sets volume and loop, and
 * plays. stopMusic only mutes, and the next play call unmutes again. isMainSound links MainSound
 * to the effect methods by recording whether MainSound has already stopped the source since the
 * last effect.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake, so Instance is null for any caller that runs before that
    /// Awake.
    /// </summary>
    private static SoundManager instance;

    public AudioClip s_enemyDie;

    public AudioClip s_enemyHit;

    public AudioClip s_BomNo;

    public AudioClip s_AttackPlayer;

    public AudioClip btnClick;

    /// <summary>
    /// Clips for kill counts 2 through 11, chosen by killEnemy. Any of them may be left unassigned.
    /// </summary>
    public AudioClip s_2kill;

    public AudioClip s_3kill;

    public AudioClip s_4kill;

    public AudioClip s_5kill;

    public AudioClip s_6kill;

    public AudioClip s_7kill;

    public AudioClip s_8kill;

    public AudioClip s_9kill;

    public AudioClip s_10kill;

    public AudioClip s_11kill;

    public AudioClip s_PlayerJump;

    public AudioClip s_PlayerChem;

    public AudioClip s_playerDam;

    public AudioClip s_NhatVang;

    public AudioClip s_EffectKhien;

    public AudioClip s_DoThanhCong;

    public AudioClip s_PlayerHit;

    public AudioClip e_banDan;

    public AudioClip s_failGame;

    public AudioClip s_Victory;

    public AudioClip s_BossXuatHien;

    public AudioClip s_gapBoss;

    public AudioClip s_nangcap;

    public AudioClip s_bienhinh;

    public AudioClip s_Baymax;

    public AudioClip s_Optimus;

    /// <summary>
    /// True once MainSound has stopped the source. It goes back to false after any effect method
    /// except DefeatSound and VictorySound.
    /// </summary>
    private bool isMainSound;
    public static SoundManager Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// Keeps the first SoundManager and destroys the whole GameObject of any later one, so a
    /// duplicate placed in another scene removes itself and everything on its object.
    /// </summary>
    void Awake() {
        if (instance != null) {
            Destroy(gameObject);
        } else {
            instance = this;
        }
    }

    /// <summary>
    /// When sound is off this returns before touching the source, so an earlier mute stays in
    /// place. Otherwise it unmutes, and it stops the source only on the first call since the last
    /// effect. Repeat calls just unmute.
    /// </summary>
    public void MainSound() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        // GetComponent looks up the AudioSource again on every call, so every method here needs an
        // AudioSource on this same GameObject.
        GetComponent<AudioSource>().mute = false;
        if (isMainSound) {
            return;
        }

        GetComponent<AudioSource>().Stop();

        isMainSound = true;
    }


    public void gapBoss() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        // Volume and loop stay set on the source after this call, so they also apply to any clip
        // later started with Play until another method changes them.
        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = true;
        // PlayOneShot layers the clip over whatever the source is already playing instead of
        // replacing its clip, so overlapping effects all sound together.
        GetComponent<AudioSource>().PlayOneShot(s_gapBoss);
        // Clearing the flag makes the next MainSound call stop the source again.
        isMainSound = false;
    }

    /// <summary>
    /// The effect methods below all follow the same pattern: sound check, unmute, volume 1, loop
    /// off, a one-shot of one clip, then the flag is cleared.
    /// </summary>
    public void nangcap() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_nangcap);
        isMainSound = false;
    }
    public void bienhinh() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_bienhinh);
        isMainSound = false;
    }
    public void baymax() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_Baymax);
        isMainSound = false;
    }
    public void Optimus() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_Optimus);
        isMainSound = false;
    }

    public void bossXuatHien() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_BossXuatHien);
        isMainSound = false;
    }

    public void victoryGame() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_Victory);
        isMainSound = false;
    }
    public void failGame() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_failGame);
        isMainSound = false;
    }


    public void enemyBanDan() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(e_banDan);
        isMainSound = false;
    }
    public void playerHit() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_PlayerHit);
        isMainSound = false;
    }
    public void playerDoThanhCong() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_DoThanhCong);
        isMainSound = false;
    }
    public void playerEffectKhien() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_EffectKhien);
        isMainSound = false;
    }
    public void playerNhatVang() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_NhatVang);
        isMainSound = false;
    }

    public void playerDamTrung() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_playerDam);
        isMainSound = false;
    }
    public void playerChem() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_PlayerChem);
        isMainSound = false;
    }

    public void playerJump() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_PlayerJump);
        isMainSound = false;
    }

    public void enemyDie() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_enemyDie);
        isMainSound = false;
    }
    /// <summary>
    /// Maps the count straight to a clip, so killEnemy(4) plays s_4kill. Values such as 1, 12 or a
    /// negative number match no case and play nothing.
    /// </summary>
    public void killEnemy(int indexKill) {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        // The source is unmuted and reset even when no clip ends up playing.
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        switch (indexKill) {
            case 2:
                // Each case skips a clip left unassigned in the inspector, so a missing count
                // sound is silent and never passed to PlayOneShot.
                if (s_2kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_2kill);
                }
                break;
            case 3:
                if (s_3kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_3kill);
                }
                break;
            case 4:
                if (s_4kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_4kill);
                }
                break;
            case 5:
                if (s_5kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_5kill);
                }
                break;
            case 6:
                if (s_6kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_6kill);
                }
                break;
            case 7:
                if (s_7kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_7kill);
                }
                break;
            case 8:
                if (s_8kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_8kill);
                }
                break;
            case 9:
                if (s_9kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_9kill);
                }
                break;
            case 10:
                if (s_10kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_10kill);
                }
                break;
            case 11:
                if (s_11kill != null) {
                    GetComponent<AudioSource>().PlayOneShot(s_11kill);
                }
                break;
            default:
                break;
        }

        // Cleared even when nothing played, so MainSound will still stop the source on its next
        // call.
        isMainSound = false;
    }

    public void attackPlayer() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_AttackPlayer);
        isMainSound = false;
    }

    /// <summary>
    /// Button clicks go through the same sound-setting check, so UI feedback is silent when sound
    /// is off.
    /// </summary>
    public void btnClickTouch() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(btnClick);
        isMainSound = false;
    }
    public void soundBomNo() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_BomNo);
        isMainSound = false;
    }
    public void enemyHit() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().PlayOneShot(s_enemyHit);
        isMainSound = false;
    }

    /// <summary>
    /// Unlike the one-shot methods, this replaces the source's own clip and restarts it with Play.
    /// It loops until another Play, a Stop or a mute.
    /// </summary>
    public void FreeWarSound() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        // Loads by path from a Resources folder on every call. The as cast yields null if nothing
        // is found at that path or the asset is not an AudioClip.
        GetComponent<AudioSource>().clip = Resources.Load("Sound/inwar") as AudioClip;
        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        // Clearing the flag lets a later MainSound call stop this looping clip.
        isMainSound = false;
    }

    /// <summary>
    /// Plays once without looping and leaves isMainSound unchanged. If MainSound already ran since
    /// the last effect, a following MainSound call will not stop this clip.
    /// </summary>
    public void DefeatSound() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        GetComponent<AudioSource>().clip = Resources.Load("Sound/defeat") as AudioClip;
        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
    }

    public void VictorySound() {
        if (!GameSetting.isSoundOn()) {
            return;
        }
        GetComponent<AudioSource>().mute = false;

        // Replacing the source's clip and setting loop to false before Play also ends a
        // FreeWarSound loop.
        GetComponent<AudioSource>().clip = Resources.Load("Sound/victory") as AudioClip;
        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
    }

    public void stopSound() {
    }

    /// <summary>
    /// Mutes without stopping, so the clip keeps advancing silently. It ignores the sound setting,
    /// and the next play method that passes the sound check unmutes the source.
    /// </summary>
    public void stopMusic() {
        GetComponent<AudioSource>().mute = true;
    }
}
