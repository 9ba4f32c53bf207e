/*
 * These tests play whole levels through the Play helper. Each test starts a map from the map
 * screen with Play.Level, which resets the engine, statics and prefs first, so tests do not share
 * state. They then advance time with Play.Fight, Play.Do commands or Engine.Frame, lay prefabs
 * beside the hero with Play.Lay, and assert on scene objects, the statics of ControlCreate and
 * CreateMapDuoiDat, and saved progress. Most fight tests set the hero's hp to 100000 so it
 * outlives the run. Several call setupEndMission and wait 1.5 s before laying their own enemies.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The level's ground and enemies on each map, the controls, fights, the boss and
// the mission modes.
public class LevelTests
{
    /// <summary>
    /// Row index is the map index. A robot counts as belonging to a map when its idNameRobot name
    /// appears in that row, so map 0 may only send N1, N2 and N3.
    /// </summary>
    static readonly string[][] enemies =
    {
        new[] { "N1", "N2", "N3" },
        new[] { "R9", "S01", "R10", "SU4", "S1M1", "S2M1" },
        new[] { "R5", "S1", "SU1", "R6", "S1M2", "S2M2" },
        new[] { "R7", "S5", "SU2", "R8", "S1M3", "S2M3" },
        new[] { "R12", "R11", "SU5", "S6", "S1M4", "S2M4" },
        new[] { "R14", "R13", "SU6", "S7", "S1M5", "S2M5" },
    };

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EachMapLaysAndRecyclesItsGroundAndSendsItsEnemies(int map)
    {
        ControlPlayer hero = Play.Level(map);
        hero.hp = 100000;
        bool seen = false;
        // Fight steps 0.25 s at a time, so 30 s gives at most 120 steps. The condition both stops
        // early once the hero passes x 40 and latches whether any listed enemy was active at some
        // step.
        Play.Fight(30, () =>
        {
            seen |= Play.Robots().Any(r => enemies[map].Contains(r.idNameRobot.ToString()));
            return hero.transform.position.x > 40;
        });
        // Fight can run out of time, so only x above 30 is required. The message shows where the
        // hero stopped.
        Assert.True(hero.transform.position.x > 30, "the player ran on to " + hero.transform.position.x);
        Assert.True(seen);
        // At the end, every active robot must be one of this map's enemies, not another map's.
        Assert.All(Play.Robots(), r => Assert.Contains(r.idNameRobot.ToString(), enemies[map]));
        float cam = ControlCreate.Instance.cameraMain.transform.position.x;
        var ground = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<MoTaVatThe>() != null
            && o.GetComponent<MoTaVatThe>().scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Land).ToList();
        // Some ground must already be laid more than 5 units ahead of the camera. None may still
        // be active more than 12 units behind it, which shows pieces left behind are taken off the
        // active ground.
        Assert.Contains(ground, g => g.transform.position.x > cam + 5);
        Assert.DoesNotContain(ground, g => g.transform.position.x < cam - 12);
        // Map 2's plan of the ground holds together: only a slope moves the height, by one step.
        var plan = CreateMapDuoiDat.Instance.arrLandInfo;
        // The map == 2 test sits in the loop condition, so for every other map the body never
        // runs. Example: a piece at height 1.0 of type LEN makes the next piece 1.74, unless that
        // next piece is XUONG, which brings it back to 1.0. Heights are compared to 3 decimals.
        for (int i = 1; map == 2 && i < plan.Count; i++)
            Assert.Equal(plan[i - 1].positionLandY + (plan[i - 1].typeInfo == ItemLandInfo.TYPE_LAND_INFO.LEN ? 0.74f : 0)
                - (plan[i].typeInfo == ItemLandInfo.TYPE_LAND_INFO.XUONG ? 0.74f : 0), plan[i].positionLandY, 3);
        // Fails if the engine logged any error during the run.
        Play.NoErrors();
    }

    [Fact]
    public void TheGroundHoldsTogetherToTheBoss()
    {
        // On this seed the last stretch of map 1 leaves the lowest tier with the roll for a second step.
        Play.Level(1, seed: 10);
        CreateMapDuoiDat create = CreateMapDuoiDat.Instance;
        // Every planned piece must have its tier within minTang to maxTang inclusive.
        Assert.All(create.arrLandInfo, i => Assert.InRange(i.indexTang, create.minTang, create.maxTang));
        // Map 3's upper walk ends with its last piece laid at the boss's end of the map.
        ControlPlayer hero = Play.Level(3, level: 2);
        hero.hp = 100000;
        // Runs for up to 80 s until the hero is within 5 units of the map's range.
        Assert.True(Play.Fight(80, () => hero.transform.position.x > ControlCreate.rangeMap - 5));
        var ends = Engine.Objects.Where(o => o.name == "NgangDuoi4(Clone)").ToList();
        // Every such piece must hang under CreateLandMap3. An unparented piece gives null through
        // ?. and fails. At least one must lie beyond rangeMap.
        Assert.All(ends, o => Assert.Equal("CreateLandMap3", o.transform.parent?.name));
        Assert.Contains(ends, o => o.transform.position.x > ControlCreate.rangeMap);
    }

    [Fact]
    public void JumpAttackAndBlock()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("wait 1.5");
        // Resting height after the 1.5 s wait, used as the base for every height check below.
        float ground = hero.transform.position.y;
        // Upper platforms let the body through from below and carry it once it lands on them.
        for (int i = 0; i < 3; i++)
            Play.Lay("LandElement/ElementLandNgangDuoiT1", hero.transform.position.x + 0.2f + 2.01f * i, ground + 1.2f);
        Play.Do("press J");
        Play.Do("wait 0.3");
        Assert.Equal(ControlPlayer.TYPE_STATE.DAM_LEN, hero.type_state);
        Assert.True(hero.transform.position.y > ground + 0.5f);
        Play.Do("wait 1.5");
        // After the jump settles the hero stands at ground + 2.15 (to 2 decimals), so it rests on
        // the platform rather than falling back through it.
        Assert.Equal(ground + 2.15f, hero.transform.position.y, 2);
        Play.Do("press K");
        Play.Do("wait 0.1");
        Assert.Equal(ControlPlayer.TYPE_STATE.DAM_THANG, hero.type_state);
        Assert.True(hero.attackThang.activeSelf);
        Play.Do("wait 1");
        // down and up hold and release a key, unlike press. Holding J and K together blocks, and
        // releasing both returns to RUN at once, with no wait.
        Play.Do("down J");
        Play.Do("down K");
        Play.Do("wait 0.3");
        Assert.Equal(ControlPlayer.TYPE_STATE.BLOCK, hero.type_state);
        Assert.True(hero.checkBlock);
        Play.Do("up J");
        Play.Do("up K");
        Assert.Equal(ControlPlayer.TYPE_STATE.RUN, hero.type_state);
    }

    [Fact]
    public void EnemiesHitThePlayerAndFallToItsAttacks()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("wait 1.5");
        // hp and gold before the robot arrives, compared against below.
        int hp = hero.hp, gold = GameSetting.getGold();
        ControlRobot robot = Play.Lay("Enemy/R9SkeletonAnimation", hero.transform.position.x + 2, hero.transform.position.y + 0.5f).GetComponent<ControlRobot>();
        // Without jumping or attacking, the hero only stands and takes the R9's hits. The hp bar's
        // clip width below 1 shows the loss on screen.
        Assert.True(Play.Fight(10, () => hero.hp < hp, jump: false, attack: false));
        Assert.True(Play.Find<ControlUi>("ControlUi").spriteHp.ClipRect.width < 1);
        // Now attacking, the hero fights until the R9 reaches DIE. The 2 s wait lets the kill's
        // reward land.
        Assert.True(Play.Fight(10, () => robot.type_state == ControlRobot.TYPE_STATE_ROBOT.DIE, jump: false));
        Play.Do("wait 2");
        int score = RobotPrefs.getScore("R9");
        // Example: gold g before the fight becomes g plus R9's stored score, and the coin and
        // score labels show the same numbers.
        Assert.Equal(gold + score, GameSetting.getGold());
        Assert.Contains("txtCoin: " + (gold + score), Play.Do("texts"));
        Assert.Contains("txtScore: " + score, Play.Do("texts"));
        // The in-game kill count is what achievement 1 holds.
        Assert.Equal(ControlCreate.Instance.countKillInGame, DetailAchieve.getAchie(1));
    }

    [Fact]
    public void RobotsAimAtThePlayerAndArmEachAttacksOwnWeapon()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("wait 1.5");
        hero.hp = 100000;
        float x = hero.transform.position.x, y = hero.transform.position.y;
        // A gunner behind the player, a boss ahead of it, and two robots that only make their second attack.
        Play.Lay("Enemy/R11SkeletonAnimation", x - 3, y + 1);
        ControlRobot boss = Play.Lay("Enemy/Boss1SkeletonAnimation", x + 5, y + 0.5f).GetComponent<ControlRobot>();
        RobotR9 r9 = Play.Lay("Enemy/R9SkeletonAnimation", x + 1.5f, y + 0.5f).GetComponent<RobotR9>();
        RobotSU6 su6 = Play.Lay("Enemy/SU6SkeletonAnimation", x + 1.5f, y + 0.5f).GetComponent<RobotSU6>();
        foreach (ControlRobot r in new[] { r9.GetComponent<ControlRobot>(), su6.GetComponent<ControlRobot>() })
        {
            r.probabilityAttack1 = 0;
            r.probabilityAttack2 = 100;
        }
        // Each bullet as it is fired: where, which way, and with what damage.
        var bullets = new System.Collections.Generic.Dictionary<GameObject, (float x, Vector2 direction, int damage)>();
        bool secondWeaponShown = false;
        // Runs 600 frames. A bullet is recorded only on the first frame it is seen, so each entry
        // holds its spawn x, direction and damage before it moves. The second-weapon flag latches
        // if SU6's attack-2 object is ever active.
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame();
            foreach (GameObject b in Engine.Objects.Where(o => o.name == "bullet(Clone)" && !bullets.ContainsKey(o)).ToList())
                bullets[b] = (b.transform.position.x, b.GetComponent<MoveScript>().direction, b.GetComponent<InfoWeapon>().indexDam);
            secondWeaponShown |= su6.objectAttack2.activeSelf;
        }
        // The gunner's shot heads right and down at the player, at its set speed.
        Vector2 shot = bullets.Values.First(b => b.x < x).direction;
        Assert.Equal(1, shot.x, 3);
        Assert.InRange(shot.y, -1, 0);
        // The boss's first shot already carries its first attack's damage.
        Assert.Equal(boss.damAttack1, bullets.Values.First(b => b.x > x).damage);
        ControlRobot r9Control = r9.GetComponent<ControlRobot>();
        // R9's second weapon carries damAttack2 and its first weapon does not, so each attack arms
        // its own weapon.
        Assert.Equal(r9Control.damAttack2, r9.objectAttack2.GetComponent<InfoWeapon>().indexDam);
        Assert.NotEqual(r9Control.damAttack2, r9.objectAttack1.GetComponent<InfoWeapon>().indexDam);
        Assert.True(secondWeaponShown);
        Play.NoErrors();
    }

    [Fact]
    public void ABomberDropsBombsThatBurstOnThePlayer()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("wait 1.5");
        // R10 drops a bomb that bursts on the player.
        int hp = hero.hp;
        ControlRobot bomber = Play.Lay("Enemy/R10SkeletonAnimation", hero.transform.position.x + 5, hero.transform.position.y + 0.5f).GetComponent<ControlRobot>();
        // With a zero chance of its second attack the bomber only makes its first, the bomb drop.
        bomber.probabilityAttack2 = 0;
        bool bombed = false;
        // bombed latches once a bomb has existed at any step. The fight ends when a bomb has been
        // seen and the hero has also lost hp.
        Assert.True(Play.Fight(10, () => (bombed |= Engine.Objects.Any(o => o.name == "bomb(Clone)")) && hero.hp < hp, jump: false, attack: false));
    }

    [Fact]
    public void ADiverKeepsItsTargetOutOfItsSight()
    {
        ControlPlayer hero = Play.Level(1);
        CreateMapDuoiDat.Instance.setupEndMission();
        Play.Do("wait 1.5");
        // SU2 keeps the target it starts with and dives at the player, even once a lift has
        // carried the player out of its sight.
        float x = hero.transform.position.x, y = hero.transform.position.y;
        RobotSU2 diver = Play.Lay("Enemy/SU2SkeletonAnimation", x + 12, y).GetComponent<RobotSU2>();
        // A lift laid just ahead and below the hero, to carry it off its starting height.
        Play.Lay("BgMap3/ThangMay", x + 1.5f, y - 0.95f);
        // Reads the diver's private isRoi field by reflection. The loop stops on the first frame
        // it is true, or after 600 frames.
        FieldInfo diving = typeof(RobotSU2).GetField("isRoi", BindingFlags.NonPublic | BindingFlags.Instance);
        bool dove = false;
        for (int frame = 0; frame < 600 && !dove; frame++)
        {
            Engine.Frame();
            dove = (bool)diving.GetValue(diver);
        }
        Assert.True(dove);
        Play.NoErrors();
    }

    [Fact]
    public void TheBossComesAtTheEndAndItsDeathWinsTheLevel()
    {
        // Day 1, so winning this map is the one that moves the day on to 2.
        ControlPlayer hero = Play.Level(1, day: 1);
        hero.hp = 100000;
        // The run to the boss jumps the poles on its way.
        float pole = Play.Lay("Bay/CotSet", hero.transform.position.x + 4, hero.transform.position.y).transform.position.x;
        Assert.True(Play.Fight(120, () => hero.isWatting || Play.Robots().Any(r => r.idNameRobot == ControlRobot.ID_NAME_ROBOT.Boss1)));
        // Being more than 100 units past the pole shows the hero cleared it rather than being
        // stopped there.
        Assert.True(hero.transform.position.x > pole + 100);
        // Without jumping, the fight runs until the quest-complete popup shows, up to 90 s.
        Assert.True(Play.Fight(90, () => ControlCreate.Instance.popupCompQuest.activeSelf, jump: false));
        Assert.Equal(1, DetailAchieve.getAchie(2));
        Assert.Equal(2, SelectMap.getDay());
        Play.Do("wait 1");
        Assert.Contains("textCountGold: 210", Play.Do("texts"));
        // The win screen leaves the game with timeScale 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(2, 1, CreateMapDuoiDat.MODEL_GAME.COUNT_KILL)]
    [InlineData(3, 3, CreateMapDuoiDat.MODEL_GAME.COUNT_TIME)]
    [InlineData(4, 4, CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE)]
    [InlineData(5, 5, CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM)]
    public void EachMissionModeCompletesOnItsTarget(int map, int level, CreateMapDuoiDat.MODEL_GAME mode)
    {
        ControlPlayer hero = Play.Level(map, level: level);
        // The map and level picked on the map screen set the mission mode.
        Assert.Equal(mode, CreateMapDuoiDat.modelGame);
        hero.hp = 100000;
        ControlCreate create = ControlCreate.Instance;
        bool done = Play.Fight(200, () =>
        {
            // Every robot that comes near falls, as to the player's hits, so kills and drops mount up.
            foreach (ControlRobot r in Play.Robots())
                if (r.type_state != ControlRobot.TYPE_STATE_ROBOT.DIE && System.Math.Abs(r.transform.position.x - hero.transform.position.x) < 6)
                    r.robotDie();
            return create.popupCompQuest.activeSelf;
        });
        Assert.True(done);
        // Only the branch for this row's map runs. It checks the counter that mode completes on:
        // 22 kills, 45 s, x of 140, or 7 items.
        if (map == 2) Assert.True(create.countKillInGame >= 22);
        if (map == 3) Assert.True(create.countTimeScene >= 45);
        if (map == 4) Assert.True(hero.transform.position.x >= 140);
        if (map == 5) Assert.True(create.countItemModel >= 7);
    }
}
