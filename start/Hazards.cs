// Prefab builders for what the maps lay in the player's way: falling obstacles, mines, poles, the
// door, the bomb rain pickup and the lifts; and for the vehicles the hero can call in.
using Spine;
using UnityEngine;

namespace Start
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Registers a builder for each hazard and vehicle under the resource path the game loads
        /// it from, so loading that path gets the object the builder makes.
        /// </summary>
        public static void RegisterHazards()
        {
            // All seven street obstacles share the Hom_sat kind and differ only in size; CotSet
            // alone is a Cot_set.
            Falling("VatCan/HomSat", 0.93f, 0.86f, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/ThungHoaChat", 0.85f, 1.1f, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/Barrier", 1.2f, 0.8f, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/DenGT", 0.5f, 1.6f, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/MayATM", 1, 1.5f, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/PoliceCar", 2, 1, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("VatCan/ThungRac", 0.8f, 1, MoTaVatThe.TYPE_VATTHE.Hom_sat);
            Falling("Bay/CotSet", 0.85f, 1, MoTaVatThe.TYPE_VATTHE.Cot_set);
            Resources.Register("Bay/BayMin", () =>
            {
                GameObject g = new GameObject("BayMin") { layer = Obstacle };
                // The trigger matches the sprite's 0.89 by 0.48 art and is raised by half its
                // height, so the mine rests on its origin.
                g.With<tk2dSprite>(s => s.artSize = new Vector3(0.89f, 0.48f, 1));
                g.With<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(0, 0.24f, 0); c.size = new Vector3(0.89f, 0.48f, 1); });
                g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Bay_min);
                // The mine's InfoWeapon carries an explosion animator built under it.
                g.With<InfoWeapon>(i => i.collitionAnimator = Explosion(g));
                return g;
            });
            Resources.Register("VatCan/cuachan", Door);
            Resources.Register("Bay/RainBom", RainBomb);
            // Both lifts come from the same builder with different climbs, 4.8 on map 3 and 6.46
            // on map 4.
            Resources.Register("BgMap3/ThangMay", () => Lift(4.8f));
            Resources.Register("BgMap4/ThangMay4", () => Lift(6.46f));
            Resources.Register("BgMap5/TMmap5", () =>
            {
                // TMmap5 is given no layer, so it stays on the default layer 0, and has only a 1
                // by 2 trigger above its origin.
                GameObject g = new GameObject("TMmap5");
                g.With<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.size = new Vector3(1, 2, 1); });
                g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.ThangMayMap5);
                g.With<ThangMayMap5>();
                return g;
            });
            // The CarPolicePlayer and Monster1 vehicles shoot; Vehicle1 and Monster2 fight up
            // close.
            Resources.Register("Player/Vehicles/Vehicle1", () => Vehicle("Vehicle1", typeof(Vehicle1Player), false));
            Resources.Register("Player/Vehicles/CarPolicePlayer", () => Vehicle("CarPolicePlayer", typeof(CarpolicePlayer), true));
            Resources.Register("Player/Vehicles/Monster1", () => Vehicle("Monster1", typeof(Monster1Player), true));
            Resources.Register("Player/Vehicles/Monster2", () => Vehicle("Monster2", typeof(Monster2Player), false));
        }

        /// <summary>An obstacle, pivot at its bottom middle, that falls until it lands and then stays.</summary>
        static void Falling(string path, float width, float height, MoTaVatThe.TYPE_VATTHE kind)
        {
            Resources.Register(path, () =>
            {
                // The name is the path after the first '/', so "VatCan/HomSat" becomes HomSat; the
                // collider is raised by half the height to put the pivot at the bottom middle.
                GameObject g = Solid(path.Substring(path.IndexOf('/') + 1), Obstacle, width, height);
                g.GetComponent<BoxCollider>().center = new Vector3(0, height / 2, 0);
                g.GetComponent<MoTaVatThe>().scrollTypeVatThe = kind;
                g.With<Rigidbody>(r => r.mass = 20);
                g.With<CheckDestroyRigicbody>();
                if (kind == MoTaVatThe.TYPE_VATTHE.Cot_set) g.With<InfoWeapon>();
                return g;
            });
        }

        /// <summary>A door that stops the player until it is broken.</summary>
        static GameObject Door()
        {
            GameObject g = Solid("cuachan", Obstacle, 0.85f, 2);
            // Unlike the falling obstacles, the door's collider is centred on its origin, so the
            // 0.85 by 2 box reaches 1 above and 1 below it.
            g.GetComponent<BoxCollider>().center = Vector3.zero;
            g.GetComponent<MoTaVatThe>().scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Cua_chan;
            CuaChan door = g.With<CuaChan>();
            door.cua = Make.Sprite("cua", g, 30);
            door.indexIdNext = 31;
            door.collitionAnimator = Explosion(g);
            return g;
        }

        /// <summary>A lift in a gap of the upper ground: carries the player up when stepped on.</summary>
        static GameObject Lift(float height)
        {
            // A lift is a solid on the Land layer, 2.01 by 0.95, with its own object as objecThang
            // and heightUpTM as its climb.
            GameObject g = Solid("ThangMay", Land, 2.01f, 0.95f);
            g.GetComponent<MoTaVatThe>().scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.ThangMay;
            g.With<ThangMay>(t => { t.objecThang = g; t.heightUpTM = height; });
            return g;
        }

        /// <summary>A vehicle the hero calls in: it fights in the hero's place until it is destroyed.</summary>
        static GameObject Vehicle(string name, System.Type script, bool ranged)
        {
            // Built like a hero but wider: radius 0.6 and height 1.4, with the right probe at
            // 0.61, just outside the capsule.
            GameObject g = new GameObject(name) { layer = Player };
            SkeletonData data = Skeletons.Plain(0.5f);
            g.Skeleton(data, "move");
            g.With<Rigidbody>(r => r.mass = 40);
            g.With<CapsuleCollider>(c => { c.radius = 0.6f; c.height = 1.4f; c.center = new Vector3(0, 0.7f, 0); });
            g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Player);
            ControlPlayer player = g.With<ControlPlayer>();
            g.AddComponent(script);
            g.With<BoxRaycasting>(b =>
            {
                b.rightPoint = Make.Obj("rightPoint", g, 0.61f, 0.7f);
                b.downPoint = Make.Obj("downPoint", g, 0, 0.05f);
            });
            // Exactly one of the two fighting flags is true, taken from ranged.
            player.isNguoiMayBanXa = ranged;
            player.isNguoiMayDanhGan = !ranged;
            player.speed = new Vector2(3, 3);
            player.timeFzzeHit = 0.5f;
            player.timeFzzeAttack = 0.3f;
            Messages(player);
            player.attackThang = Make.Obj("attackThang", g);
            player.objectCheckLandT = CheckLand(g, 1.2f);
            InfoWeapon.TYPE_WEAPON type = ranged ? InfoWeapon.TYPE_WEAPON.BAN_XA : InfoWeapon.TYPE_WEAPON.CAN_CHIEN;
            // Both horizontal hitboxes are built and left active, unlike the hero's; for a ranged
            // vehicle each also gets its own bullet prefab.
            for (int i = 1; i <= 2; i++)
            {
                // The gun sits at the body's height, ahead of it, so its shots fly clear of the ground.
                InfoWeapon w = Weapon("attackNgang" + i, player.attackThang, AttackPlayer, MoTaVatThe.TYPE_VATTHE.AttackPlayer, type, 0.4f, 0, 1.4f, 1.2f);
                // This local position replaces the one passed to Weapon, putting each box 0.6
                // ahead at the capsule's mid height of 0.7.
                w.transform.localPosition = new Vector3(0.6f, 0.7f, 0);
                if (ranged) w.prefabBullet = Bullet(MoTaVatThe.TYPE_VATTHE.AttackPlayer, AttackPlayer);
            }
            player.objectDiemCanBang = Make.Obj("diemCanBang", g, 0, 0.7f);
            player.objectEffectUseAttack1 = Make.Blank("effectUseAttack1", g, active: false);
            player.objectEffectUseAttack2 = Make.Blank("effectUseAttack2", g, active: false);
            player.objectEffectUseBlock = Make.Blank("effectUseBlock", g, active: false);
            return g;
        }
    }
}
