/*
 * Reads and writes player settings in PlayerPrefs under fixed keys: sound and music flags, gem and
 * gold counts, and the last UTC day a reward video was recorded. Each setter saves at once, except
 * the day setter. The static fields are shared for the whole run but are never written to
 * PlayerPrefs here.
 */
using System;
using UnityEngine;

public class GameSetting : MonoBehaviour {
    public const string SOUND_MANAGER = "SOUND_MANAGER";
    public const string MUSIC_MANAGER = "MUSIC_MANAGER";
    public const string GEM_MANAGER = "GEM_MANAGER";
    public const string GOLD_MANAGER = "GOLD_MANAGER";
    public static int idSlot1 = 0;
    public static int idSlot2;
    public static int idSlot3;
    public static bool showAd;
    public static bool showAd2;
    public const string DAY_ADS_REWARDVIDEO = "DAY_ADS_REWARD_VIDEO";

    public static int countSelectMap;
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public static bool isMusicOn() {
        // The default of 1 means on when nothing is stored yet, and any stored value other than 1
        // reads as off.
        return PlayerPrefs.GetInt(GameSetting.MUSIC_MANAGER, 1) == 1;
    }

    public static void setMusic(bool isMusicOn) {
        if (isMusicOn) {
            PlayerPrefs.SetInt(GameSetting.MUSIC_MANAGER, 1);
        } else {
            PlayerPrefs.SetInt(GameSetting.MUSIC_MANAGER, 0);
        }
        PlayerPrefs.Save();
    }
    public static bool isSoundOn() {
        return PlayerPrefs.GetInt(GameSetting.SOUND_MANAGER, 1) == 1;
    }

    public static void setSound(bool isSoundOn) {
        if (isSoundOn) {
            PlayerPrefs.SetInt(GameSetting.SOUND_MANAGER, 1);
        } else {
            PlayerPrefs.SetInt(GameSetting.SOUND_MANAGER, 0);
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Gem and gold default to 0 when unset. The setters store whatever value they are given,
    /// including negatives.
    /// </summary>
    public static int getGem() {
        return PlayerPrefs.GetInt(GameSetting.GEM_MANAGER, 0);
    }
    public static void setGem(int newGem) {
        PlayerPrefs.SetInt(GameSetting.GEM_MANAGER, newGem);
        PlayerPrefs.Save();
    }
    public static int getGold() {
        return PlayerPrefs.GetInt(GameSetting.GOLD_MANAGER, 0);
    }
    public static void setGold(int newGold) {
        PlayerPrefs.SetInt(GameSetting.GOLD_MANAGER, newGold);
        PlayerPrefs.Save();
    }

    public static void setDayAdsRewardVideo() {
        // Encodes the UTC day as Year*1000 + DayOfYear, so day 45 of year Y becomes Y*1000+45.
        // Because DayOfYear is at most 366, any day in a later year compares greater. Only a newer
        // day is written, so the stored value never moves backward.
        int newDay = DateTime.UtcNow.Year * 1000 + DateTime.UtcNow.DayOfYear;
        if (newDay > GameSetting.getDayAdsRewardVideo()) {
            PlayerPrefs.SetInt(GameSetting.DAY_ADS_REWARDVIDEO, newDay);
        }

    }

    public static int getDayAdsRewardVideo() {
        return PlayerPrefs.GetInt(GameSetting.DAY_ADS_REWARDVIDEO, 0);
    }

    public static bool checkDayAdsRewardVideo() {
        // Returns true when nothing is stored yet (default 0) or the stored day is earlier than
        // today in UTC. It returns false once setDayAdsRewardVideo has recorded today.
        int newDay = DateTime.UtcNow.Year * 1000 + DateTime.UtcNow.DayOfYear;
        if (newDay > GameSetting.getDayAdsRewardVideo()) {
            return true;
        }
        return false;

    }
}
