/*
 * Tests of the map screen and saved progress. Each starts from Play.Fresh, which resets the
 * engine, statics and prefs, and most then run Launch, which loads the loading scene and requires
 * the game to reach SelectMap within half a second. Tests set PlayerPrefs directly to stage
 * progress, tap buttons through Play.Do commands, and read labels from the output of the "texts"
 * command. Some call static methods such as SelectMap.checkquaDay directly, with no scene loaded.
 */
using System;
using UnityEngine;
using Xunit;

// Launch, map select and progress, daily reward, achievements,
// settings and sound, language.
public class MenuTests
{
    static void Launch()
    {
        Engine.LoadScene("LoadingScene");
        Play.Do("wait 0.5");
        Assert.Equal("SelectMap", Engine.CurrentScene);
    }

    [Fact]
    public void FirstLaunchSeedsStatsOnce()
    {
        Play.Fresh();
        Launch();
        Assert.Equal(60, RobotPrefs.getHealth("R9"));
        Assert.Equal(8, RobotPrefs.getAttack("R9"));
        Assert.Equal(15, RobotPrefs.getScore("R9"));
        Assert.Equal(300, RobotPrefs.getHealth("Boss1"));
        Assert.Equal(1, ControlHero.getEquipState(1));
        Assert.Equal(3, ControlHero.getEquipState(2));
        // The second Launch runs without Fresh, so prefs persist. It keeps the overwritten 999, so
        // stats are seeded only on the first launch.
        RobotPrefs.setHealth("R9", 999);
        Launch();
        Assert.Equal(999, RobotPrefs.getHealth("R9"));
        Play.NoErrors();
    }

    [Fact]
    public void PickedMapPlaysThroughLoadingScene()
    {
        const int map = 1, level = 4;
        Play.Fresh();
        Launch();
        // Day 3 with level 4 on map 1, so map 1 is open when tapped.
        PlayerPrefs.SetInt(SelectMap.DAY, 3);
        PlayerPrefs.SetInt(SelectMap.LEVEL_QUEST + map, level);
        Play.Do("tap SelectMap touchMap " + map);
        Play.Do("tap SelectMap touchPlay");
        Play.Do("wait 0.2");
        Assert.Equal("testSpine", Engine.CurrentScene);
        Assert.Equal(map, CreateMapDuoiDat.indexMap1);
        Assert.Equal(level, CreateMapDuoiDat.lvMap);
        // Maps 0 and 1 end with a boss whatever the level.
        Assert.Equal(CreateMapDuoiDat.MODEL_GAME.END_GAME, CreateMapDuoiDat.modelGame);
    }

    [Fact]
    public void MapsPastTheDayStayLocked()
    {
        Play.Fresh();
        Launch();
        // On day 1, tapping map 2 leaves indexMap1 at its reset value 0, while map 1 can be
        // picked.
        PlayerPrefs.SetInt(SelectMap.DAY, 1);
        Play.Do("tap SelectMap touchMap 2");
        Assert.Equal(0, CreateMapDuoiDat.indexMap1);
        Play.Do("tap SelectMap touchMap 1");
        Assert.Equal(1, CreateMapDuoiDat.indexMap1);
    }

    [Fact]
    public void WinsCreditTheRewardAndOpenTheNextMap()
    {
        Play.Fresh();
        CreateMapDuoiDat.indexMap1 = 0;
        SelectMap.checkquaDay();
        // Trace: winning map 0 gives gold 60000, gems 80, day 1 and map 0's quest level 2. Winning
        // map 1 then adds 210 gold and 5 gems and moves the day to 2. With map 1 at level 6, a
        // further win adds 260 gold and 8 gems, raises the level to 7 and leaves the day at 2.
        Assert.Equal((60000, 80, 1, 2), (GameSetting.getGold(), GameSetting.getGem(), SelectMap.getDay(), SelectMap.getLevelQuest(0)));
        CreateMapDuoiDat.indexMap1 = 1;
        SelectMap.checkquaDay();
        Assert.Equal((60210, 85, 2), (GameSetting.getGold(), GameSetting.getGem(), SelectMap.getDay()));
        // An earlier map pays more gems by its level and opens nothing.
        PlayerPrefs.SetInt(SelectMap.LEVEL_QUEST + 1, 6);
        SelectMap.checkquaDay();
        Assert.Equal((60470, 93, 2, 7), (GameSetting.getGold(), GameSetting.getGem(), SelectMap.getDay(), SelectMap.getLevelQuest(1)));
    }

    [Fact]
    public void TutorialStepsOnTheMapScreen()
    {
        Play.Fresh();
        Launch();
        Play.Do("tap SelectMap touchShop");
        // Opening the shop while the tutorial runs sets tutorial step 1 and leaves the map screen.
        Assert.Equal(1, Tutorial.getTutorial());
        Assert.Equal("ShopScene", Engine.CurrentScene);
        Tutorial.setTutorial(5);
        PlayerPrefs.SetInt(SelectMap.DAY, 1);
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        Assert.True(Engine.Find("map1").activeSelf);
        Play.Do("tap SelectMap touchMap 1");
        // At step 5, picking map 1 moves to step 6 with the play hint. Tapping play then ends the
        // tutorial at -1.
        Assert.Equal(6, Tutorial.getTutorial());
        Assert.Contains("textTuturial: Tap play to fight!", Play.Do("texts"));
        Play.Do("tap SelectMap touchPlay");
        Assert.Equal(-1, Tutorial.getTutorial());
    }

    [Fact]
    public void DailyRewardPaysOnceADayAndKeepsItsStreak()
    {
        Play.Fresh();
        Tutorial.setTutorial(-1);
        // Last claim yesterday with a streak of 2. The claim pays 4000 and moves the streak to 3.
        PlayerPrefs.SetInt(DaylyReward.DAY_REWARD, DateTime.UtcNow.AddDays(-1).DayOfYear);
        PlayerPrefs.SetInt(DaylyReward.GIFT_REWARD, 2);
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        Play.Do("tap DaylyReward touchBtnReward");
        Assert.Equal(4000, GameSetting.getGold());
        Assert.Equal(3, PlayerPrefs.GetInt(DaylyReward.GIFT_REWARD));
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        // Loaded again the same day, the reward popup stays hidden.
        Assert.False(Engine.Find("DaylyReward").activeSelf);
        // A missed day starts the streak again.
        PlayerPrefs.SetInt(DaylyReward.DAY_REWARD, DateTime.UtcNow.AddDays(-2).DayOfYear);
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        Play.Do("tap DaylyReward touchBtnReward");
        // With a day skipped the claim adds only 1000, against 4000 for the streak of 2.
        Assert.Equal(5000, GameSetting.getGold());
    }

    [Fact]
    public void AchievementPaysOnceAtItsTarget()
    {
        Play.Fresh();
        DetailAchieve.setAchie(1, 9);
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        // A row short of its target pays nothing: its claim button is hidden.
        Assert.Contains("is not shown", Play.Do("tap DetailAchieve1/btnGet touchReview"));
        Assert.Contains("is sent by DetailAchieve1/btnGet", Play.Do("tap DetailAchieve1 touchReview"));
        Assert.Equal(0, GameSetting.getGold());
        DetailAchieve.setAchie(1, 12);
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        // A value of 12 is shown capped at the target, 10/10.
        Assert.Contains("DetailAchieve1/curQuest: 10/10", Play.Do("texts"));
        Play.Do("tap DetailAchieve1/btnGet touchReview");
        Play.Do("wait 1");
        Assert.Equal(1000, GameSetting.getGold());
        Assert.Contains("txtGold: 1000", Play.Do("texts"));
        // Reads the row background's sprite id through the get command after the claim.
        Assert.Equal("90", Play.Do("get DetailAchieve1/bg tk2dSprite.spriteIdValue").Trim());
        Engine.LoadScene("SelectMap");
        Play.Do("wait 0.1");
        // After a reload the button is hidden again and gold stays at 1000, so the reward is paid
        // once.
        Assert.Contains("is not shown", Play.Do("tap DetailAchieve1/btnGet touchReview"));
        Assert.Equal(1000, GameSetting.getGold());
        Play.NoErrors();
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSilenceTheSounds()
    {
        Play.Fresh("SelectMap");
        Play.Do("wait 0.1");
        AudioSource speaker = Play.Find<AudioSource>("SoundManager");
        Play.Do("tap SettingPopup btnSoundTouch");
        Assert.False(GameSetting.isSoundOn());
        Assert.Contains("toggeSound/label: Off", Play.Do("texts"));
        // Count of clips the speaker has played with sound off, the baseline for the next steps.
        int played = speaker.played.Count;
        Play.Do("tap SettingPopup btnMusicTouch");
        Assert.False(GameSetting.isMusicOn());
        // Toggling music while sound is off, or turning sound back on, adds nothing to the played
        // list. Toggling music with sound on adds exactly one clip.
        Assert.Equal(played, speaker.played.Count);
        Play.Do("tap SettingPopup btnSoundTouch");
        Assert.True(GameSetting.isSoundOn());
        Assert.Equal(played, speaker.played.Count);
        Play.Do("tap SettingPopup btnMusicTouch");
        Assert.Equal(played + 1, speaker.played.Count);
    }

    [Fact]
    public void LabelsSetByKeyShowTheLanguageFile()
    {
        Play.Fresh("SelectMap");
        Play.Do("wait 0.1");
        // On a fresh start the tutorial label shows the shop hint, taken from the language file by
        // key.
        Assert.Contains("textTuturial: Visit the shop to power up your hero.", Play.Do("texts"));
    }
}
