/*
 * Drives whole levels through the Play helper and checks the game state they leave behind.
 * Play.Level and Play.Fresh write saved progress and load a scene. Setup lambdas write item and
 * vehicle counts through the same static accessors the asserts later read back. Play.Do sends
 * scripted taps, key presses and waits. Play.Fight gets a time limit and a condition, and its bool
 * result is asserted, with attack: false or jump: false switching one of its actions off. Many
 * checks read Time.timeScale, which stays at 0 while a countdown, popup or tutorial step holds
 * play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Items and vehicles in play, pause and the Ready countdown, home and replay, game
// over and Save Me, the map-0 tutorial, hazards and effects.
public class PlayTests
{
    [Fact]
    public void ItemsHealAndRainBombsAndAreUsedUp()
    {
        // Three of item 2 go into slot 1 and a single item 10 into slot 2, so both the use and the
        // using-up of each can be seen.
        ControlPlayer hero = Play.Level(1, setup: () =>
        {
            ControlItem.setHaveItem(2, 3);
            ControlCreate.idItem1 = 2;
            ControlItem.setHaveItem(10, 1);
            ControlCreate.idItem2 = 10;
        });
        // Starting at 40 makes the heal visible: 40 rises to 90, so one item 2 gives 50 health,
        // and its count drops from 3 to 2.
        hero.hp = 40;
        Play.Do("tap ControlUseItemInGame1 useItem");
        Assert.Equal(90, hero.hp);
        Assert.Equal(2, ControlItem.getHaveItem(2));
        Assert.Contains("ControlUseItemInGame1/count: x2", Play.Do("texts"));
        Play.Do("tap ControlUseItemInGame1 useItem");
        Assert.Equal(90, hero.hp);
        ControlRobot ahead = null;
        // The hero does not attack here, so a robot found 4 to 8 units ahead is still alive when
        // the bomb is used.
        Assert.True(Play.Fight(20, () => (ahead = Play.Robots().FirstOrDefault(r =>
            r.transform.position.x > hero.transform.position.x + 4 && r.transform.position.x < hero.transform.position.x + 8)) != null, attack: false));
        // The kill count is taken before item 10 is used, so the later rise can only come from its
        // bombs.
        int kills = ControlCreate.Instance.countKillInGame;
        Play.Do("tap ControlUseItemInGame2 useItem");
        Assert.Equal(0, ControlItem.getHaveItem(10));
        // The 2.5 seconds give the falling bombs time to reach the chosen robot.
        Play.Do("wait 2.5");
        Assert.Equal(ControlRobot.TYPE_STATE_ROBOT.DIE, ahead.type_state);
        Assert.True(ControlCreate.Instance.countKillInGame > kills);
        Play.NoErrors();
    }

    [Fact]
    public void AVehicleTakesTheHerosPlaceUntilItIsDestroyed()
    {
        // Two of vehicle 2 are owned and it is equipped, so using it should leave one.
        ControlPlayer hero = Play.Level(1, setup: () =>
        {
            ControlVehicles.setNumVer(2, 2);
            ControlVehicles.setEquipState(2);
        });
        // Using the vehicle makes Play.Hero a different ControlPlayer, hides the hero and gives
        // the car the health from getHeathVehicles.
        Play.Do("tap ControlUseItemInGame4 useVehicle");
        ControlPlayer car = Play.Hero;
        Assert.NotSame(hero, car);
        Assert.True(car.isNguoiMayBanXa);
        Assert.False(hero.gameObject.activeSelf);
        Assert.Equal(1, ControlVehicles.getNumVer(2));
        Assert.Equal(ControlVehicles.getHeathVehicles(), car.hp);
        // The police car's shots fly at the body's height and bring down a robot ahead.
        car.hp = 100000;
        // The robot stands 4 units ahead and 0.5 up, which is the body height the car's shots
        // travel at.
        ControlRobot robot = Play.Lay("Enemy/R9SkeletonAnimation", car.transform.position.x + 4, car.transform.position.y + 0.5f).GetComponent<ControlRobot>();
        Assert.True(Play.Fight(10, () => robot.type_state == ControlRobot.TYPE_STATE_ROBOT.DIE, jump: false));
        // At 1 health the next hit destroys the car, and the fight waits for Play.Hero to turn
        // back into the first hero.
        car.hp = 1;
        Assert.True(Play.Fight(30, () => Play.Hero == hero, attack: false));
        Assert.Same(hero, Play.Hero);
        Assert.True(hero.gameObject.activeSelf);
        Assert.False(car.gameObject.activeSelf);
        Assert.True(ControlCreate.Instance.controlItem4.isVehicleNotUse);
    }

    /// <summary>
    /// Runs once for vehicle 1 and once for vehicle 4, each owned once and equipped.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(4)]
    public void AFightingVehiclesStrikeEndsAndItRunsOn(int vehicle)
    {
        Play.Level(1, setup: () =>
        {
            ControlVehicles.setNumVer(vehicle, 1);
            ControlVehicles.setEquipState(vehicle);
        });
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("tap ControlUseItemInGame4 useVehicle");
        Play.Do("wait 1");
        // K starts the DAM_THANG strike, and 0.3 seconds later the vehicle must be back in RUN.
        Play.Do("press K");
        Assert.Equal(ControlPlayer.TYPE_STATE.DAM_THANG, Play.Hero.type_state);
        // Its strike plays at half speed, times the vehicle's attack speed, as its siblings' do.
        Play.Do("wait 0.3");
        Assert.Equal(ControlPlayer.TYPE_STATE.RUN, Play.Hero.type_state);
    }

    [Fact]
    public void ReadyPauseResumeReplayAndHome()
    {
        // Day 1 is stored before SelectMap loads, and map 1 is then picked and played through its
        // buttons as a player would.
        Play.Fresh();
        PlayerPrefs.SetInt(SelectMap.DAY, 1);
        Engine.LoadScene("SelectMap");
        Play.Do("tap SelectMap touchMap 1");
        Play.Do("tap SelectMap touchPlay");
        Play.Do("wait 0.5");
        // Half a second in, the Ready countdown still holds the clock at 0. Two seconds later it
        // has let go.
        Assert.Equal(0, Time.timeScale);
        Play.Do("wait 2");
        Assert.Equal(1, Time.timeScale);
        ControlPlayer hero = Play.Hero;
        // While paused the hero stays at the same x for a whole second, and the pause panel is
        // shown.
        Play.Do("tap btnPause touchDownPause");
        float x = hero.transform.position.x;
        Play.Do("wait 1");
        Assert.Equal(x, hero.transform.position.x);
        Assert.True(Engine.Find("pause").activeSelf);
        Play.Do("tap PausePopup/pause/btnResume touchDownResume");
        Play.Do("wait 0.5");
        Assert.True(hero.transform.position.x > x);
        // Play.Do refuses a tap on a hidden button, so replay only works once the pause panel is
        // open again.
        Assert.Contains("is not shown", Play.Do("tap PausePopup/pause/btnReplay replayGamePlay"));
        Play.Do("tap btnPause touchDownPause");
        Play.Do("tap PausePopup/pause/btnReplay replayGamePlay");
        Play.Do("wait 0.2");
        // Replay reloads the testSpine scene with a new hero object.
        Assert.Equal("testSpine", Engine.CurrentScene);
        Assert.NotSame(hero, Play.Hero);
        // The two-second wait lets the reloaded level's Ready countdown pass before pausing again,
        // as it did after the first load.
        Play.Do("wait 2");
        Play.Do("tap btnPause touchDownPause");
        Play.Do("tap PausePopup/pause/btnHome touchBackHome");
        Play.Do("wait 0.2");
        Assert.Equal("SelectMap", Engine.CurrentScene);
        Play.NoErrors();
    }

    [Fact]
    public void FirstDeathOffersSaveMeAndTheSecondEndsTheRun()
    {
        ControlPlayer hero = Play.Level(1);
        // With 1 health the hero falls without attacking, and the game-over popup stops the clock.
        hero.hp = 1;
        GameObject over = ControlCreate.Instance.popupGameOver;
        Assert.True(Play.Fight(30, () => over.activeSelf, attack: false));
        Assert.Equal(0, Time.timeScale);
        // A fully opaque Save Me button marks the first death. After the second death it is at 0.9
        // alpha and tapping it leaves the popup open.
        Assert.Equal(1, over.GetComponent<PausePopup>().btnSaveMeSprite.color.a);
        Play.Do("wait 1");
        Assert.True(Engine.Find("showPane").activeSelf);
        Play.Do("tap PausePopup2/showPane/btnSaveMe TouchSaveMe");
        // Save Me restores full health, closes the popup and restarts the clock.
        Assert.Equal(hero.fullHp, hero.hp);
        Assert.False(over.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The revived hero blocks until the player blocks and lets go.
        Assert.True(hero.checkBlock);
        // Both keys are pressed and then released, and only after the release is checkBlock
        // cleared.
        Play.Do("down J");
        Play.Do("down K");
        Play.Do("up J");
        Play.Do("up K");
        Assert.False(hero.checkBlock);
        hero.hp = 1;
        Assert.True(Play.Fight(60, () => over.activeSelf, attack: false));
        Assert.False(hero.gameObject.activeSelf);
        // By the second death the hero object itself is inactive.
        Assert.Equal(0.9f, over.GetComponent<PausePopup>().btnSaveMeSprite.color.a);
        Play.Do("tap PausePopup2/showPane/btnSaveMe TouchSaveMe");
        Assert.True(over.activeSelf);
        Play.Do("tap PausePopup2/showPane/btnHome touchBackHome");
        Play.Do("wait 0.2");
        Assert.Equal("SelectMap", Engine.CurrentScene);
    }

    [Fact]
    public void TheFirstMapTeachesJumpAttackAndTheBomb()
    {
        // Play.Fresh with no day set, then map 0, starts the tutorial at step 1.
        Play.Fresh();
        Engine.LoadScene("SelectMap");
        Play.Do("tap SelectMap touchMap 0");
        Play.Do("tap SelectMap touchPlay");
        Play.Do("wait 0.5");
        Assert.Equal(1, TutorialGamePlay.indexTutor);
        Assert.Contains("textTutorial: Press J to jump", Play.Do("texts"));
        // The first close tap leaves the tutorial open. After a one-second wait, the second tap
        // closes it.
        Play.Do("tap TutorialGamePlay clickCloseTutorial");
        Assert.True(Engine.Find("TutorialGamePlay").activeSelf);
        Play.Do("wait 1");
        Play.Do("tap TutorialGamePlay clickCloseTutorial");
        Assert.False(Engine.Find("TutorialGamePlay").activeSelf);
        Play.Do("wait 2");
        Assert.Equal(1, Time.timeScale);
        // Without jumping, the hero runs until the tutorial reappears at step 2, and the clock is
        // stopped again.
        Assert.True(Play.Fight(10, () => Engine.Find("TutorialGamePlay").activeSelf, jump: false));
        Assert.Equal(2, TutorialGamePlay.indexTutor);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("textTutorial: Enemies ahead!", Play.Do("texts"));
        Play.Do("tap TutorialGamePlay clickCloseTutorial");
        Assert.Equal(1, Time.timeScale);
        // Closing step 2 leaves one item in slot 1 and a RainBom clone in the scene.
        Assert.Contains("ControlUseItemInGame1/count: x1", Play.Do("texts"));
        Assert.Contains(Engine.Objects, o => o.name == "RainBom(Clone)");
        // Step 3 shows once the boss is down, while the win popup holds the clock.
        Play.Hero.hp = 100000;
        // Large health and a place 2 units before rangeMap, 12 up, bring the hero straight to the
        // boss.
        Play.Hero.transform.position = new Vector3(ControlCreate.rangeMap - 2, 12, 0);
        Assert.True(Play.Fight(90, () => ControlCreate.Instance.popupCompQuest.activeSelf, jump: false));
        Play.Do("wait 2");
        Assert.Equal(3, TutorialGamePlay.indexTutor);
        Assert.Contains("textTutorial: The boss is down. Well done!", Play.Do("texts"));
    }

    [Fact]
    public void MinesAndPolesHurtTheDoorBreaksAndTheLiftCarries()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        // After a 1.5-second settle, the hero's y is taken as ground height for laying hazards.
        Play.Do("wait 1.5");
        float ground = hero.transform.position.y;
        int hp = hero.hp;
        // A mine 1 unit ahead costs 25 health.
        Play.Lay("Bay/BayMin", hero.transform.position.x + 1, ground);
        Play.Do("wait 1");
        Assert.Equal(hp - 25, hero.hp);
        Play.Do("wait 1");
        // The blast's shake is over, and the camera turned back as it was.
        Assert.Equal(Quaternion.identity, ControlCreate.Instance.cameraMain.transform.rotation);
        // A pole 1.5 units ahead costs a further 15, so 40 in total from where the hero started.
        GameObject pole = Play.Lay("Bay/CotSet", hero.transform.position.x + 1.5f, ground);
        Play.Do("wait 1");
        Assert.Equal(hp - 40, hero.hp);
        // The pole is removed and health refilled so neither touches the door and lift checks.
        Object.Destroy(pole);
        hero.hp = hero.fullHp;
        Play.Do("wait 2");
        // A door 2 units ahead and 1 up stops the hero, which shows as checkLandRight, until the
        // hero's attacks bring its health to 0 or below.
        CuaChan door = Play.Lay("VatCan/cuachan", hero.transform.position.x + 2, ground + 1).GetComponent<CuaChan>();
        Play.Do("wait 1");
        Assert.True(hero.checkLandRight);
        Assert.True(Play.Fight(10, () => door.health <= 0, jump: false));
        Play.Do("wait 1");
        Assert.True(hero.transform.position.x > door.transform.position.x);
        // The lift sits 0.95 below ground, 1.5 ahead. It holds the hero for up to 3 seconds and
        // leaves them more than 4 units higher.
        Play.Lay("BgMap3/ThangMay", hero.transform.position.x + 1.5f, ground - 0.95f);
        Play.Do("wait 1");
        Assert.True(hero.isThangMay);
        Play.Do("wait 3");
        Assert.False(hero.isThangMay);
        Assert.True(hero.transform.position.y > ground + 4);
    }

    [Fact]
    public void WeatherShadowAndAfterimages()
    {
        ControlPlayer hero = Play.Level(2);
        hero.hp = 100000;
        ThienNhan sky = Play.Find<ThienNhan>("ThienNhan");
        // The shadow is opaque on the ground and fully clear 0.4 seconds after a jump.
        tk2dSprite shadow = Play.Child("P1_3Player(Clone)", "shadow").GetComponent<tk2dSprite>();
        Play.Do("wait 0.5");
        Assert.Equal(1, shadow.color.a);
        Play.Do("press J");
        Play.Do("wait 0.4");
        Assert.Equal(0, shadow.color.a);
        Play.Do("wait 1");
        // K turns on LandBac, and at least one of its arrBong afterimages becomes active.
        Play.Do("press K");
        Play.Do("wait 0.1");
        LandBac trail = hero.GetComponent<LandBac>();
        Assert.True(trail.isAction);
        Assert.Contains(trail.arrBong, b => b.activeSelf);
        HideAnimationStop[] bolts = { sky.set1, sky.set2, sky.set3, sky.set4 };
        // Within 8 seconds one of the four bolt sets shows its renderer, and every arrRenderChange
        // sprite has the red value of gray.
        Assert.True(Play.Fight(8, () => bolts.Any(b => b.GetComponent<Renderer>().enabled), attack: false));
        Assert.All(sky.arrRenderChange, r => Assert.Equal(Color.gray.r, r.GetComponent<tk2dSprite>().color.r));
    }

    [Fact]
    public void MapFiveLiftsAndTheLastBossOnAMovingWalkway()
    {
        ControlPlayer hero = Play.Level(5, level: 2, setup: () =>
        {
            new MySettings().Start(); // the first launch's stats, then a stronger hero
            MyPrefs.setAttack(1, 500);
        });
        hero.hp = 100000;
        CreateMapDuoiDat.Instance.setupEndMission();
        // The lift is laid 1.5 units ahead at the hero's height.
        ThangMayMap5 lift = Play.Lay("BgMap5/TMmap5", hero.transform.position.x + 1.5f, hero.transform.position.y).GetComponent<ThangMayMap5>();
        float top = 0;
        // Sixty frames are stepped one by one so the hero's highest y is kept even if the lift
        // later moves away from it.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame();
            top = System.Math.Max(top, hero.transform.position.y);
        }
        Assert.True(hero.isThangMay);
        // The highest point reached matches the lift's yDungD to one decimal place.
        Assert.Equal(lift.yDungD, top, 1);
        Play.Do("wait 2.5");
        // After 2.5 more seconds the lift sets koHoatDongNua and lets the hero go.
        Assert.True(lift.koHoatDongNua);
        Assert.False(hero.isThangMay);
        // Moving 3 units past rangeMap and waiting 8 seconds swaps bgMap5 for bgBoss5 and sets
        // isBoss and isThangCuonTien, with a Boss5 robot present.
        hero.transform.position = new Vector3(ControlCreate.rangeMap + 3, 3, 0);
        Play.Do("wait 8");
        Assert.True(ControlCreate.Instance.bgBoss5.activeSelf);
        Assert.False(ControlCreate.Instance.bgMap5.activeSelf);
        Assert.True(hero.isBoss);
        Assert.True(hero.isThangCuonTien);
        Assert.True(Play.Robots().Exists(r => r.idNameRobot == ControlRobot.ID_NAME_ROBOT.Boss5));
        // The boss leaps back past the hero's reach now and then; the walkway must hold it there.
        Assert.True(Play.Fight(120, () => ControlCreate.Instance.popupCompQuest.activeSelf));
    }
}
