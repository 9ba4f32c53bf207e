/*
 * Drives a robot's Spine animations and two attack objects for the ControlRobot on the same
 * object. Each ske* action plays a named animation and passes the track to setTrackSke.
 * updateTrangThaiSke returns the robot to idle every frame once the animation state text stops
 * matching the current hit, block or attack animation. A BAN_XA first attack fires after a 0.2
 * second delay, and a Y_TE second attack is shown after 0.5 seconds. Both delays run as
 * coroutines, which skeHit and skeDie cancel.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class RobotR14: MonoBehaviour {

  #region Variable

  SkeletonAnimation skeletonAnimation;

  public GameObject objectAttack1;
  public GameObject objectAttack2;
  public GameObject componentDie;

  ControlRobot controlSke;

  /// <summary>
  /// An empty name makes the matching action play nothing. The two attacks have separate animations
  /// here.
  /// </summary>
  string strHit = "hit";
  string strMove = "move";
  string strWalk = string.Empty;
  string strIdle = "stand";
  string strJump = string.Empty;
  string strAttack1 = "attack1";
  string strAttack2 = "attack2";
  string strDie = string.Empty;
  string strBlock = string.Empty;
  string strEmpty = "<none>";

  public AudioClip s_FireBullet;
  public AudioClip s_StepBullet;

  #endregion

  // Use this for initialization
  void Start () {
    skeletonAnimation = GetComponent<SkeletonAnimation>();
    controlSke = GetComponent<ControlRobot>();
    controlSke.setupSke = true;
  }

  // Update is called once per frame
  void Update () {
    updateTrangThaiSke();
  }

  /// <summary>
  /// For attacks, the attack object is hidden when the animation ends, so it is visible only while
  /// its animation is current.
  /// </summary>
  void updateTrangThaiSke() {
    if (skeletonAnimation != null && controlSke != null) {
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT) {
        if (!skeletonAnimation.state.ToString().Equals(strHit)) {
          controlSke.robotIdle();
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK) {
        if (!skeletonAnimation.state.ToString().Equals(strBlock)) {
          controlSke.robotIdle();
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1) {
        if (!skeletonAnimation.state.ToString().Equals(strAttack1)) {
          controlSke.robotIdle();
          if (objectAttack1 != null) {
              objectAttack1.SetActive(false);
          }
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2) {
        if (!skeletonAnimation.state.ToString().Equals(strAttack2)) {
          controlSke.robotIdle();
          if (objectAttack2 != null) {
              objectAttack2.SetActive(false);
          }
        }
      }
    }
  }

  #region Action
  // R14
  public void skeHit() {
    // Stopping coroutines first keeps a pending actionAttack1 or setupAttack2 from showing an
    // attack object after the hit has hidden it.
    StopAllCoroutines();
    if (objectAttack1 != null && objectAttack1.activeSelf) {
        objectAttack1.SetActive(false);
    }
    if (objectAttack2 != null && objectAttack2.activeSelf) {
        objectAttack2.SetActive(false);
    }
    if (!strHit.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
    }
  }

  public void skeMove() {
    if (!strMove.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
    }
  }

  public void skeJump() {
    if (!strJump.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, false));
    }
  }

  public void skeDie() {
    StopAllCoroutines();
    // Only the second attack object is destroyed on death, and only while it is active.
    SoundManager.Instance.enemyDie();
    if (objectAttack2 != null && objectAttack2.activeSelf) {
        Destroy(objectAttack2);
    }
    if (!strDie.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
    }
    // The robot is deactivated only when a death object exists. That object takes the robot's
    // position and parent.
    if (componentDie != null) {
      GameObject objDie = Instantiate(componentDie);
      objDie.transform.position = this.transform.position;
      objDie.SetActive(true);
      objDie.transform.parent = this.transform.parent;
      gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Plays the fire clip once, waits 0.2 seconds, then shows the weapon, records this robot as its
  /// owner and fires it with no aim arguments.
  /// </summary>
  IEnumerator actionAttack1(InfoWeapon infoWeapon) {
      if (s_FireBullet != null) {
        GetComponent<AudioSource>().clip = s_FireBullet;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
      }
      yield return new WaitForSeconds(0.2f);
      objectAttack1.SetActive(true);
      infoWeapon.skeMain = this.gameObject;
      infoWeapon.AttackWeapon();
  }

  public void skeAttack1() {
    if (objectAttack1 != null) {
      InfoWeapon infoWeapon = objectAttack1.GetComponent<InfoWeapon>();
      if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) {
        StartCoroutine(actionAttack1(infoWeapon));
      } else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.Y_TE) {
        objectAttack1.SetActive(true);
      }
      // StartCoroutine has already returned at the first wait, so the damage is set before the
      // delayed activation.
      infoWeapon.indexDam = controlSke.damAttack1;
    }
    // The attack animation starts at once for every weapon type, while the BAN_XA shot follows 0.2
    // seconds later.
    if (!strAttack1.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
    }
  }

  public void skeAttack2() {
    if (objectAttack2 != null) {
      InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon>();
      infoWeapon.indexDam = controlSke.damAttack2;
      // BAN_XA fires immediately. Y_TE is shown half a second later through setupAttack2. Damage
      // is assigned before either path.
      if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) {
        objectAttack2.SetActive(true);
        infoWeapon.skeMain = this.gameObject;
        infoWeapon.AttackWeapon();
      } else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.Y_TE) {
        StartCoroutine(setupAttack2());
      }
    }
    if (!strAttack2.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack2, false));
    }
  }

  IEnumerator setupAttack2(){
      yield return new WaitForSeconds(0.5f);
      objectAttack2.SetActive(true);
  }

  public void skeBlock() {
    if (!strBlock.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, false));
    }
  }

  public void skeIdle() {
    if (!strIdle.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, true));
    }
  }

  /// <summary>
  /// For this robot, flipX is the inverse of ControlRobot.checkFlip.
  /// </summary>
  public void skeFlip() {
    if (skeletonAnimation != null) {
      skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;
    }
  }
  #endregion
}
