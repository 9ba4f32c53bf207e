// Prefab builders for the fighters: the four heroes and the enemy robots and bosses, each with the
// script, skeleton, body, hitboxes and effects that its code reads.
using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;

namespace Start
{
    public static partial class Prefabs
    {
        static GameObject Hero(int id)
        {
            GameObject g = new GameObject("P" + id + "_3Player") { layer = Player };
            SkeletonData data = Skeletons.Hero(id);
            // The list holds several spellings of the attack clip names, so whichever ones this
            // hero's skeleton uses are all given 0.4 seconds.
            foreach (string attack in new[] { "attack1", "attack2", "attack_2", "attack1_jump", "attack2_jump", "attack_jump1", "attack_jump2" })
                data.durations[attack] = 0.4f;
            data.durations["jump"] = 0.8f;
            g.Skeleton(data, "run");
            g.With<Rigidbody>(r => r.mass = 40);
            // With a height of 1.3 and a center at 0.65 the capsule runs from the object's origin
            // up to 1.3, so the origin is at the feet.
            g.With<CapsuleCollider>(c => { c.radius = 0.35f; c.height = 1.3f; c.center = new Vector3(0, 0.65f, 0); });
            g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Player);
            ControlPlayer player = g.With<ControlPlayer>();
            // The per-hero script is looked up by an assembly-qualified name: for id 2 that is
            // "P2Robot, Game", so the class must sit in the Game assembly under exactly that name.
            g.AddComponent(Type.GetType("P" + id + "Robot, Game"));
            // The right probe sits at x 0.36, just outside the 0.35 radius, at the capsule's mid
            // height; the down probe sits 0.05 above the feet, so BoxRaycasting's default 0.1 ray
            // reaches 0.05 below them.
            g.With<BoxRaycasting>(b =>
            {
                b.rightPoint = Make.Obj("rightPoint", g, 0.36f, 0.65f);
                b.downPoint = Make.Obj("downPoint", g, 0, 0.05f);
            });
            g.With<LandBac>(l => { l.player = g; l.bongM = new Material("afterimage"); });
            Shadow(g);

            // Tuning that ControlPlayer reads; the vehicles built in Hazards.cs use a speed of 3
            // with the same two freeze times.
            player.speed = new Vector2(2.5f, 2.5f);
            player.timeFzzeHit = 0.5f;
            player.timeFzzeAttack = 0.3f;
            player.timeJumpMax = 0.6f;
            Messages(player);
            // The jumping attack's hitbox is not switched off here, unlike the two horizontal
            // hitboxes below, and its indexDam is set to 10.
            InfoWeapon jumpHit = HeroHit("attackJump", g, InfoWeapon.TYPE_WEAPON.DANH_GAN, 0.3f, 0.9f);
            jumpHit.indexDam = 10;
            player.attackJump = jumpHit.gameObject;
            // attackThang is an empty holder; its two horizontal hitboxes start inactive, and
            // nothing in this builder turns them on.
            player.attackThang = Make.Obj("attackThang", g);
            HeroHit("attackNgang1", player.attackThang, InfoWeapon.TYPE_WEAPON.CAN_CHIEN, 0.8f, 0.65f).gameObject.SetActive(false);
            HeroHit("attackNgang2", player.attackThang, InfoWeapon.TYPE_WEAPON.CAN_CHIEN, 0.9f, 0.65f).gameObject.SetActive(false);
            player.objectCheckLandT = CheckLand(g, 0.7f);
            player.objectDiemCanBang = Make.Obj("diemCanBang", g, 0, 0.65f);
            // The item effect carries three 0.5 second clips of six frames, named blood, attack
            // and shield, and starts hidden like the other effect holders.
            tk2dSpriteAnimator useItem = Make.Obj("effectUseItem", g, active: false).With<tk2dSpriteAnimator>();
            foreach (string clip in new[] { "blood", "attack", "shield" })
                useItem.clips.Add(new tk2dSpriteAnimationClip { name = clip, length = 0.5f, frames = 6 });
            player.objectEffectUseItem = useItem.gameObject;
            player.objectEffectUseSpeed = Make.Blank("effectUseSpeed", g, active: false);
            player.objectEffectUseAttack1 = Make.Blank("effectUseAttack1", g, active: false);
            player.objectEffectUseAttack2 = Make.Blank("effectUseAttack2", g, active: false);
            player.objectEffectUseBlock = Make.Blank("effectUseBlock", g, active: false);
            player.componentDie = Debris();
            return g;
        }

        /// <summary>Sends the player's state changes to its own skeleton script, as ske* messages.</summary>
        static void Messages(ControlPlayer player)
        {
            // SendMessage calls every MonoBehaviour on its target, so pointing the target at the
            // player's own object lets the per-hero script added in Hero, or a vehicle's script,
            // receive these messages.
            player.sendMessageTarget = player.gameObject;
            player.SendMessageAttackDamThangMethodName = "skeAttackThang";
            player.SendMessageAttackDamXuongMethodName = "skeAttackXuong";
            player.SendMessageAttackDamLenMethodName = "skeAttackJump";
            player.SendMessageIdleMethodName = "skeIdle";
            player.SendMessageMoveMethodName = "skeMove";
            player.SendMessageHitMethodName = "skeHit";
            player.SendMessageBlockMethodName = "skeBlock";
            player.SendMessageDieMethodName = "skeDie";
        }

        /// <summary>A hero's attack hitbox ahead of it, with the point where its hit effects show.</summary>
        static InfoWeapon HeroHit(string name, GameObject parent, InfoWeapon.TYPE_WEAPON type, float x, float y)
        {
            // Every hero hitbox is made with the same two trailing sizes, 1.2 and 1.1, so only its
            // place and weapon type differ between callers.
            InfoWeapon w = Weapon(name, parent, AttackPlayer, MoTaVatThe.TYPE_VATTHE.AttackPlayer, type, x, y, 1.2f, 1.1f, true);
            // The WeaponScript marker lets ControlPlayer.setupElement find this hitbox among the
            // player's children.
            w.gameObject.With<WeaponScript>();
            w.diemEffectVaCham = w.gameObject.With<DiemEffectVaCham>(d =>
            {
                // Each hit effect is handed over as a built asset rather than a scene object: the
                // first comes with an AuToDestroy whose timeTuHuy is 0.3, the second with a
                // DestroyEffectDamTrung that holds its own animator.
                d.effectDam1 = Engine.Asset(() =>
                {
                    tk2dSpriteAnimator e = Effect("hit1");
                    e.gameObject.With<AuToDestroy>(a => a.timeTuHuy = 0.3f);
                    return e.gameObject;
                });
                d.effectDam2 = Engine.Asset(() =>
                {
                    tk2dSpriteAnimator e = Effect("hit2");
                    e.gameObject.With<DestroyEffectDamTrung>(a => a.newAnimator = e);
                    return e.gameObject;
                });
            });
            return w;
        }

        /// <summary>The ground shadow under a body, shown only while all three probes find ground.</summary>
        static void Shadow(GameObject g)
        {
            GameObject shadow = Make.Obj("shadow", g);
            ShadowCollider probes = shadow.With<ShadowCollider>(s =>
            {
                // The three probes stand 0.3 apart at 0.05 above the feet; with a 0.5 ray each can
                // reach 0.45 below the feet.
                s.rayDistance = 0.5f;
                s.bottomLeft = Make.Obj("bottomLeft", shadow, -0.3f, 0.05f);
                s.bottomRight = Make.Obj("bottomRight", shadow, 0.3f, 0.05f);
                s.bottomCenter = Make.Obj("bottomCenter", shadow, 0, 0.05f);
            });
            // ShadowControll gets the probe script built just above and a sprite added to the same
            // shadow object.
            shadow.With<ShadowControll>(s => { s.shadowCollider = probes; s.sprite = shadow.AddComponent<tk2dSprite>(); });
        }

        // Each robot's script, the weapon type its attack branch expects, and whether it flies.
        static readonly Dictionary<string, (string script, InfoWeapon.TYPE_WEAPON weapon, bool flies)> robots =
            new Dictionary<string, (string, InfoWeapon.TYPE_WEAPON, bool)>
        {
            // Keys are robot ids, and N1 and N2 reuse RobotN3's script; ids missing from the table
            // are resolved in Robot from their prefix, and a robot marked as flying is built
            // without gravity.
            ["N1"] = ("RobotN3", InfoWeapon.TYPE_WEAPON.CAN_CHIEN, false),
            ["N2"] = ("RobotN3", InfoWeapon.TYPE_WEAPON.CAN_CHIEN, false),
            ["N3"] = ("RobotN3", InfoWeapon.TYPE_WEAPON.BAN_XA, false),
            ["R5"] = ("RobotR5", InfoWeapon.TYPE_WEAPON.CHEM, false),
            ["R6"] = ("RobotR6", InfoWeapon.TYPE_WEAPON.CHEM, false),
            ["R7"] = ("RobotR7", InfoWeapon.TYPE_WEAPON.CHEM, false),
            ["R8"] = ("RobotR8", InfoWeapon.TYPE_WEAPON.BAN_XA, true),
            ["R9"] = ("RobotR9", InfoWeapon.TYPE_WEAPON.GAS, false),
            ["R10"] = ("RobotR10", InfoWeapon.TYPE_WEAPON.BAN_XA, false),
            ["R11"] = ("RobotR11", InfoWeapon.TYPE_WEAPON.BAN_XA, true),
            ["R12"] = ("RobotR12", InfoWeapon.TYPE_WEAPON.TAY, false),
            ["R13"] = ("RobotR13", InfoWeapon.TYPE_WEAPON.BAN_XA, true),
            ["R14"] = ("RobotR14", InfoWeapon.TYPE_WEAPON.Y_TE, false),
            ["S01"] = ("RobotS01", InfoWeapon.TYPE_WEAPON.GAS, false),
            ["S1"] = ("RobotS1", InfoWeapon.TYPE_WEAPON.GAS, false),
            ["S5"] = ("RobotS5", InfoWeapon.TYPE_WEAPON.DON_DANH, false),
            ["S6"] = ("RobotS6", InfoWeapon.TYPE_WEAPON.DON_DANH, false),
            ["S7"] = ("RobotS7", InfoWeapon.TYPE_WEAPON.DON_DANH, false),
            ["SU1"] = ("RobotSU1", InfoWeapon.TYPE_WEAPON.TU_SAT, false),
            ["SU2"] = ("RobotSU2", InfoWeapon.TYPE_WEAPON.TU_SAT, false),
            ["SU4"] = ("RobotSU4", InfoWeapon.TYPE_WEAPON.TU_SAT, false),
            ["SU5"] = ("RobotSU5", InfoWeapon.TYPE_WEAPON.TU_SAT, false),
            ["SU6"] = ("RobotSU6", InfoWeapon.TYPE_WEAPON.CAN_TAY, false),
        };

        // The robot scripts that check ControlRobot.enemyTarget for null before they aim.
        static readonly HashSet<string> searching = new HashSet<string> { "RobotN3", "RobotR2", "RobotR5", "RobotR8", "RobotR11", "RobotR13" };

        // The small robot each boss calls in.
        static readonly string[] bossCalls = { "R9", "R5", "R7", "R12", "R14" };

        /// <summary>
        /// Builds enemy id's prefab on the Enemy layer; a boss is larger and heavier, starts on
        /// stand_1 and gets the extra objects of the boss branch below.
        /// </summary>
        static GameObject Robot(string id)
        {
            bool boss = id.StartsWith("Boss");
            // Any id starting with "Boss" uses Boss1 with a ranged weapon; an exact table key uses
            // its entry; then the "S1M" and "S2M" prefixes get "Robot" plus the id with BAO_LUC or
            // VU_KHI; anything else gets "Robot" plus the id with CAN_CHIEN. So "S1" takes its
            // table entry, "S1M2" becomes RobotS1M2, and "R2" becomes RobotR2, the one name in the
            // searching set that the table lacks.
            var (script, weapon, flies) = boss ? ("Boss1", InfoWeapon.TYPE_WEAPON.BAN_XA, false)
                : robots.TryGetValue(id, out var known) ? known
                : id.StartsWith("S1M") ? ("Robot" + id, InfoWeapon.TYPE_WEAPON.BAO_LUC, false)
                : id.StartsWith("S2M") ? ("Robot" + id, InfoWeapon.TYPE_WEAPON.VU_KHI, false)
                : ("Robot" + id, InfoWeapon.TYPE_WEAPON.CAN_CHIEN, false);
            GameObject g = new GameObject(id) { layer = Enemy };
            SkeletonData data = Skeletons.Plain(0.6f);
            data.durations["death"] = 1;
            data.durations["spawn_enemy"] = data.durations["spawn_enemy2"] = 1;
            g.Skeleton(data, boss ? "stand_1" : "stand");
            // Every robot gets a drag of 2; the robots marked as flying in the table have gravity
            // off.
            g.With<Rigidbody>(r => { r.mass = boss ? 100 : 10; r.drag = 2; r.useGravity = !flies; });
            float h = boss ? 2.4f : 1.4f;
            // As with the hero, the capsule is centred at half its height so it stands on the
            // origin: 0.7 for a robot of height 1.4, 1.2 for a boss of height 2.4.
            g.With<CapsuleCollider>(c => { c.radius = boss ? 0.7f : 0.4f; c.height = h; c.center = new Vector3(0, h / 2, 0); });
            g.With<MoTaVatThe>(m => m.scrollTypeVatThe = boss ? MoTaVatThe.TYPE_VATTHE.Boss_Enemy : MoTaVatThe.TYPE_VATTHE.Enemy);
            g.With<AudioSource>();
            ControlRobot robot = g.With<ControlRobot>();
            // Enum.Parse needs the id to name an ID_NAME_ROBOT member exactly, each Boss id
            // included, and throws an ArgumentException otherwise.
            robot.idNameRobot = (ControlRobot.ID_NAME_ROBOT)Enum.Parse(typeof(ControlRobot.ID_NAME_ROBOT), id);
            robot.typeMove = boss ? ControlRobot.TYPE_WALL.BOOS_DIBO : ControlRobot.TYPE_WALL.DIBO;
            robot.sendMessageTarget = robot.objectMyRobot = g;
            robot.SendMessageAttack1MethodName = "skeAttack1";
            robot.SendMessageAttack2MethodName = "skeAttack2";
            robot.SendMessageJumpMethodName = "skeJump";
            robot.SendMessageIdleMethodName = "skeIdle";
            robot.SendMessageMoveMethodName = "skeMove";
            robot.SendMessageHitMethodName = "skeHit";
            robot.SendMessageBlockMethodName = "skeBlock";
            robot.SendMessageDieMethodName = "skeDie";
            robot.SendMessageFlipMethodName = "skeFlip";
            // Ranged robots start their first attack from 6 away, others from 2; a boss's second
            // attack reaches 6, other robots' 1.5.
            robot.rangeAttack1 = weapon == InfoWeapon.TYPE_WEAPON.BAN_XA ? 6 : 2;
            robot.rangeAttack2 = boss ? 6 : 1.5f;
            robot.probabilityAttack1 = 80;
            robot.probabilityAttack2 = 30;
            robot.probabilityBlock = 20;
            robot.timeNextHit = 0.3f;
            robot.timeBlock = 1;
            robot.objectCheckLandT = Make.Blank("checkLandT", g);
            // The area in which the robot sees the player and goes after it, for the robots whose
            // scripts allow for losing sight of it; the others keep the target ControlRobot.Start sets.
            if (searching.Contains(script))
            {
                // The trigger box is 10 wide and 4 tall, centred at x -3, so it spans from x -8 to
                // x 2: robots face negative x, where both attack boxes sit too.
                GameObject search = Make.Obj("search", g);
                search.layer = AttackEnemy;
                search.With<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(-3, h / 2, 0); c.size = new Vector3(10, 4, 1); });
                search.With<BoTimKiemScript>(b => b.objectRobot = g);
            }
            // The health bar floats 0.2 above the capsule's top, at 1.6 for a robot and 2.6 for a
            // boss.
            robot.infoBarEnemy = Make.Obj("infoBar", g, 0, h + 0.2f).With<InfoEnemyBar>(b =>
            {
                b.bloodS = Make.Obj("blood", b.gameObject).With<tk2dClippedSprite>();
                b.textLvl = Make.Text("level", b.gameObject);
            });

            // The script is created from its name in the Game assembly, so its type is not known
            // here; that is why the non-boss branch fills its fields by reflection.
            MonoBehaviour control = (MonoBehaviour)g.AddComponent(Type.GetType(script + ", Game"));
            control.Clips();
            Type fields = control.GetType();
            // The first attack box sits 1 ahead of the body at mid height, 1.6 wide and as tall as
            // the body.
            InfoWeapon attack1 = Weapon("objectAttack1", g, AttackEnemy, MoTaVatThe.TYPE_VATTHE.AttackEnemy, weapon, -1, h / 2, 1.6f, h);
            if (id == "R10")
            {
                // R10's gun drops its bomb from the front of its top, over the player's head; the bomb hurts.
                attack1.prefabBullet = Bomb();
                attack1.transform.localPosition = new Vector3(-0.6f, h, 0);
                attack1.GetComponent<BoxCollider>().enabled = false;
            }
            else if (weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) attack1.prefabBullet = Bullet(MoTaVatThe.TYPE_VATTHE.AttackEnemy, AttackEnemy);
            // The second attack is always close range: a ranged robot such as R8 swaps BAN_XA for
            // CAN_CHIEN, while R5 keeps CHEM.
            InfoWeapon.TYPE_WEAPON melee = weapon == InfoWeapon.TYPE_WEAPON.BAN_XA ? InfoWeapon.TYPE_WEAPON.CAN_CHIEN : weapon;
            InfoWeapon attack2 = Weapon("objectAttack2", g, AttackEnemy, MoTaVatThe.TYPE_VATTHE.AttackEnemy, melee, -0.8f, h / 2, 1.2f, h);
            if (boss)
            {
                // The cast holds because every id starting with "Boss" was given the Boss1 script
                // above.
                Boss1 b = (Boss1)control;
                b.objectAttack1 = Make.Obj("objectAttack1", g, -0.8f, 1.4f, active: false);
                // Setting transform.parent keeps the world position, so the gun stays where Weapon
                // placed it but now shows only while the inactive objectAttack1 holder is active;
                // the gun itself is switched on so it appears together with the holder.
                attack1.transform.parent = b.objectAttack1.transform;
                attack1.gameObject.name = "gun";
                attack1.gameObject.SetActive(true);
                b.objectAttack2 = attack2.gameObject;
                InfoWeapon caller = Weapon("objectAttack3", g, AttackEnemy, MoTaVatThe.TYPE_VATTHE.AttackEnemy, InfoWeapon.TYPE_WEAPON.SPAM_ENEMY, -1.5f, 0.5f, 0.1f, 0.1f);
                // The number after "Boss" picks the robot it calls in: Boss3 gives "3", index 2,
                // and loads Enemy/R7SkeletonAnimation; the table covers Boss1 to Boss5.
                caller.prefabBullet = Resources.Load("Enemy/" + bossCalls[int.Parse(id.Substring(4)) - 1] + "SkeletonAnimation", typeof(GameObject)) as GameObject;
                b.objectAttack3 = caller.gameObject;
                // Boss1 takes its debris through componentR1Die rather than the componentDie field
                // that the robot scripts use.
                b.componentR1Die = Debris();
            }
            else
            {
                // GetField with no binding flags finds only public fields, so each robot script
                // must declare public objectAttack1, objectAttack2 and componentDie.
                fields.GetField("objectAttack1").SetValue(control, attack1.gameObject);
                fields.GetField("objectAttack2").SetValue(control, attack2.gameObject);
                fields.GetField("componentDie").SetValue(control, Debris());
            }
            return g;
        }
    }
}
