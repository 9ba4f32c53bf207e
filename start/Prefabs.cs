// Prefab builders for the Resources.Load paths the level uses: ground pieces, obstacles, traps,
// lifts, backgrounds, the heroes and the enemy robots. Art is missing: sprites carry only their
// size, skeletons their slots and animation lengths.
using System;
using UnityEngine;

namespace Start
{
    public static partial class Prefabs
    {
        /// <summary>
        /// These are the physics layer numbers used for the objects built here and for the
        /// collision pairs set below.
        /// </summary>
        public const int Land = 8, Obstacle = 9, Player = 10, AttackPlayer = 11, Enemy = 12, AttackEnemy = 13;
        // Upper platforms, which the player's body and the obstacles laid on the ground below pass,
        // and the player's feet part (checkLandT) that lands on them.
        public const int LandT = 14, CheckLandT = 15;

        public static void Register()
        {
            // Each call turns off collisions between two layers for the whole physics world: the
            // player with its own attacks, enemies with theirs, and attacks with each other.
            Physics.IgnoreLayerCollision(Player, AttackPlayer);
            Physics.IgnoreLayerCollision(Enemy, AttackEnemy);
            Physics.IgnoreLayerCollision(AttackPlayer, AttackEnemy);
            Physics.IgnoreLayerCollision(AttackPlayer, AttackPlayer);
            Physics.IgnoreLayerCollision(AttackEnemy, AttackEnemy);
            // The player's body and obstacles pass through upper platforms, so only the feet part
            // below can land on them.
            Physics.IgnoreLayerCollision(Player, LandT);
            Physics.IgnoreLayerCollision(Obstacle, LandT);
            // This covers all 32 layers, so the feet layer collides with upper platforms and
            // nothing else, including itself.
            for (int layer = 0; layer < 32; layer++)
                if (layer != LandT) Physics.IgnoreLayerCollision(CheckLandT, layer);

            // Ground: 2.01 wide; slopes are stairs low enough to walk up.
            Ground("LandElement/ElementLandNgangDuoi1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.NGANG_DUOI);
            // Each call registers a path with the heights at its left and right edges; a piece is
            // flat when the two heights are equal and stairs when they differ.
            Ground("LandElement/ElementLandNgangTren1", 1.9f, 1.9f, LandTideScript.TYPE_LAND.NGANG_TREN);
            Ground("LandElement/ElementLandLen1", 0.95f, 1.9f, LandTideScript.TYPE_LAND.DOC_LEN);
            Ground("LandElement/ElementLandXuong1", 1.9f, 0.95f, LandTideScript.TYPE_LAND.DOC_XUONG);
            Ground("LandElement/ElementLandDe1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.DE);
            Ground("LandElement/ElementLandDe2", 0.95f, 0.95f, LandTideScript.TYPE_LAND.DE);
            // Only this piece is put on the upper platform layer; the upper slopes on the next two
            // lines stay on Land.
            Ground("LandElement/ElementLandNgangDuoiT1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.TREN_NGANG_DUOI, LandT);
            Ground("LandElement/ElementLandLenT1", 0.95f, 1.9f, LandTideScript.TYPE_LAND.TREN_DOC_LEN);
            Ground("LandElement/ElementLandXuongT1", 1.9f, 0.95f, LandTideScript.TYPE_LAND.TREN_DOC_XUONG);
            Ground("LandElement/Map2/Map2ElementLandNgangDuoi1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.NGANG_DUOI);
            Ground("LandElement/Map2/Map2ElementLandNgangTren1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.NGANG_TREN);
            Ground("LandElement/Map2/Map2ElementLandLen1", 0.95f, 1.69f, LandTideScript.TYPE_LAND.DOC_LEN);
            Ground("LandElement/Map2/Map2ElementLandXuong1", 1.69f, 0.95f, LandTideScript.TYPE_LAND.DOC_XUONG);
            // Registers NgangDuoi1 to NgangDuoi4, all flat at 0.95.
            for (int i = 1; i <= 4; i++) Ground("LandElement/Map3/NgangDuoi" + i, 0.95f, 0.95f, LandTideScript.TYPE_LAND.NGANG_DUOI);
            Ground("LandElement/Map4/LandTrenMap1", 0.95f, 0.95f, LandTideScript.TYPE_LAND.NGANG_DUOI);

            // lock9 and lock10 are registered apart from the loop, which covers only 1 to 8, so no
            // path is registered twice.
            Resources.Register("BgMap1/lock9", () => Background("lock9", 201));
            Resources.Register("BgMap1/lock10", () => Fan());
            for (int i = 1; i <= 8; i++)
            {
                // Widths grow by 100 per step: lock1 is 700 and lock8 is 1400; declaring width
                // inside the body gives each lambda its own copy.
                int width = 600 + 100 * i;
                Resources.Register("BgMap1/lock" + i, () => Background("lock", width));
            }

            RegisterHazards();
            // A path like "Enemy/Robot1SkeletonAnimation" (29 characters) is cut after the 6
            // characters of "Enemy/" and before the 17 of "SkeletonAnimation", giving Substring(6,
            // 6), which is "Robot1". Other paths return null, and the cast gives the conditional
            // expression its type.
            Resources.RegisterRule(path => path.StartsWith("Enemy/") && path.EndsWith("SkeletonAnimation")
                ? () => Robot(path.Substring(6, path.Length - 6 - "SkeletonAnimation".Length)) : (Func<GameObject>)null);
            for (int hero = 1; hero <= 4; hero++)
            {
                // Copying the loop variable is needed because every lambda would otherwise share
                // hero and see 5 when it runs later.
                int id = hero;
                Resources.Register("Player/P" + id + "_3Player", () => Hero(id));
            }
        }

        /// <summary>A ground piece, pivot at its bottom left: flat, or stairs from the left height to the right one.</summary>
        static void Ground(string path, float left, float right, LandTideScript.TYPE_LAND type, int layer = Land)
        {
            // Only a factory is registered here, so the body runs on each load, not at
            // registration.
            Resources.Register(path, () =>
            {
                // The name is the last segment of the path and the height is the taller edge; the
                // single full box is added only for flat pieces.
                GameObject g = Solid(path.Substring(path.LastIndexOf('/') + 1), layer, 2.01f, Math.Max(left, right), left == right);
                g.GetComponent<LandTideScript>().typeLand = type;
                g.GetComponent<MoTaVatThe>().scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Land;
                if (left != right)
                {
                    const int steps = 5;
                    // A slope becomes five boxes, each 0.402 wide, with heights taken at their
                    // midpoints. For a left height of 0.95 and a right height of 1.9, the tops are
                    // 1.045, 1.235, 1.425, 1.615 and 1.805, and a center y of top/2 stands each
                    // box on y 0. The setup runs at once inside With, so capturing i and top is
                    // correct.
                    for (int i = 0; i < steps; i++)
                    {
                        float top = left + (right - left) * (i + 0.5f) / steps;
                        g.With<BoxCollider>(c => { c.center = new Vector3(2.01f * (i + 0.5f) / steps, top / 2, 0); c.size = new Vector3(2.01f / steps, top, 1); });
                    }
                }
                return g;
            });
        }

        /// <summary>A solid box, pivot at its bottom left, that the player walks on or stops at.</summary>
        public static GameObject Solid(string name, int layer, float width, float height, bool box = true)
        {
            // The layer is set at creation, and the object has no parent until the caller gives it
            // one.
            GameObject g = new GameObject(name) { layer = layer };
            // Only the size is set, since there is no art.
            g.With<tk2dSprite>(s => s.artSize = new Vector3(width, height, 1));
            if (box) g.With<BoxCollider>(c => { c.center = new Vector3(width / 2, height / 2, 0); c.size = new Vector3(width, height, 1); });
            g.With<LandTideScript>(l => { l.width = width; l.height = height; });
            // Hom_sat is a default that Floor, Ground and other callers overwrite.
            g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Hom_sat);
            return g;
        }

        static GameObject Background(string name, int width)
        {
            GameObject g = new GameObject(name);
            g.With<tk2dSprite>();
            // Every background is 480 high; only the width differs.
            g.With<InfoComponentBg>(i => { i.width = width; i.height = 480; });
            return g;
        }

        /// <summary>lock10: a background piece with a fan or a traffic light ahead.</summary>
        static GameObject Fan()
        {
            GameObject g = Background("lock10", 201);
            ControlFan fan = g.With<ControlFan>();
            // Both children sit at z -0.1, just in front of the background: the fan at height 4.23
            // and candk at 0.85, which starts hidden.
            fan.fan = Make.Obj("fan", g, 1, 4.23f, -0.1f);
            fan.candk = Make.Obj("candk", g, 1, 0.85f, -0.1f, active: false);
            return g;
        }

        /// <summary>The feet part that lands on upper platforms while ControlPlayer turns it on.</summary>
        static GameObject CheckLand(GameObject body, float width)
        {
            // The collider is 0.1 high with its center at 0.05, so its bottom sits at the body's
            // origin. Its layer lets it touch only upper platforms.
            GameObject g = Make.Obj("checkLandT", body);
            g.layer = CheckLandT;
            g.With<BoxCollider>(c => { c.center = new Vector3(0, 0.05f, 0); c.size = new Vector3(width, 0.1f, 1); });
            return g;
        }

        /// <summary>A bomb that falls from where it is dropped and bursts on the ground or on the player.</summary>
        static GameObject Bomb()
        {
            return Engine.Asset(() =>
            {
                // On the AttackEnemy layer, the bomb ignores enemies and all attack layers, so it
                // can touch only the player, ground and other layers.
                GameObject g = new GameObject("bomb") { layer = AttackEnemy };
                g.With<tk2dSprite>();
                g.With<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(0.3f, 0.3f, 1); });
                // The Rigidbody keeps its default gravity, which makes the bomb fall.
                g.With<Rigidbody>();
                g.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.AttackEnemy);
                g.With<InfoWeapon>(i => i.collitionAnimator = Explosion(g));
                return g;
            });
        }

        /// <summary>A hit effect's animation, which plays as soon as the effect appears.</summary>
        static tk2dSpriteAnimator Effect(string name)
        {
            // No clips are added, so the animator plays whatever clips it is later given.
            return new GameObject(name).With<tk2dSpriteAnimator>(a => a.playAutomatically = true);
        }

        /// <summary>An animator child that InfoWeapon and others clone to show an explosion.</summary>
        public static tk2dSpriteAnimator Explosion(GameObject parent)
        {
            tk2dSpriteAnimator a = Make.Obj("explosion", parent).With<tk2dSpriteAnimator>();
            // The explosion clip lasts 0.3 seconds and has 6 frames.
            a.clips.Add(new tk2dSpriteAnimationClip { name = "explode", length = 0.3f, frames = 6 });
            return a;
        }

        /// <summary>A hitbox: a trigger that carries the weapon's damage.</summary>
        public static InfoWeapon Weapon(string name, GameObject parent, int layer, MoTaVatThe.TYPE_VATTHE kind,
            InfoWeapon.TYPE_WEAPON type, float x, float y, float w, float h, bool active = false)
        {
            // Hitboxes start inactive by default and are placed by the collider's center offset,
            // not by the object's position.
            GameObject g = Make.Obj(name, parent, active: active);
            g.layer = layer;
            g.With<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(x, y, 0); c.size = new Vector3(w, h, 1); });
            g.With<MoTaVatThe>(m => m.scrollTypeVatThe = kind);
            return g.With<InfoWeapon>(i => i.type_weapon = type);
        }

        /// <summary>A bullet that flies along its direction and bursts on what it hits.</summary>
        public static GameObject Bullet(MoTaVatThe.TYPE_VATTHE kind, int layer)
        {
            return Engine.Asset(() =>
            {
                GameObject g = new GameObject("bullet") { layer = layer };
                g.With<tk2dSprite>();
                g.With<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(0.3f, 0.2f, 1); });
                // Being kinematic with no gravity, the bullet is moved only by MoveScript at 0.08
                // on each axis, not by physics.
                g.With<Rigidbody>(r => { r.useGravity = false; r.isKinematic = true; });
                g.With<MoTaVatThe>(m => m.scrollTypeVatThe = kind);
                g.With<MoveScript>(m => m.speed = new Vector2(0.08f, 0.08f));
                g.With<InfoWeapon>(i => i.collitionAnimator = Explosion(g));
                return g;
            });
        }

        /// <summary>A rain of bombs: rockets fall ahead of the player and burst on what they hit.</summary>
        public static GameObject RainBomb()
        {
            GameObject g = new GameObject("RainBom");
            MuaBom rain = g.With<MuaBom>();
            // The pickup sits 0.5 up and is a 0.6 trigger on the player's attack layer.
            rain.item = Make.Obj("item", g, 0, 0.5f);
            rain.item.layer = AttackPlayer;
            rain.item.With<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(0.6f, 0.6f, 1); });
            rain.item.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Item_MuaBom);
            rain.bongDo = Make.Obj("bongDo", g).With<tk2dSpriteAnimator>(a => a.playAutomatically = true);
            rain.bongDo.clips.Add(new tk2dSpriteAnimationClip { name = "float", length = 1, frames = 8, loop = true });
            rain.tenLua = Make.Obj("tenLua", g, active: false).With<tk2dSpriteAnimator>();
            GameObject rocket = rain.tenLua.gameObject;
            rocket.layer = AttackPlayer;
            // Unlike the other hitboxes here, the rocket's collider is solid, not a trigger, and
            // its Rigidbody keeps gravity; it starts hidden, and it and the blast both deal 100.
            rocket.With<BoxCollider>(c => c.size = new Vector3(0.3f, 0.5f, 1));
            rocket.With<Rigidbody>();
            rocket.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Boom_MuaBom);
            rain.infW1 = rocket.With<InfoWeapon>(i => { i.type_weapon = InfoWeapon.TYPE_WEAPON.BOM_PLAYER; i.indexDam = 100; });
            // The fire child starts hidden and carries a one-second timeDestroy.
            Make.Obj("fire", rocket, active: false).With<TuDestroy>(t => t.timeDestroy = 1);
            rain.destroy = Make.Obj("destroy", g, active: false).With<tk2dSpriteAnimator>();
            rain.destroy.clips.Add(new tk2dSpriteAnimationClip { name = "blast", length = 0.4f, frames = 8 });
            GameObject blast = rain.destroy.gameObject;
            blast.layer = AttackPlayer;
            blast.With<ControlAnimation>(c => c.isDestroy = true);
            // The blast is a 1.6 square trigger raised 0.5, so its bottom edge sits 0.3 below the
            // object's origin.
            blast.With<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(0, 0.5f, 0); c.size = new Vector3(1.6f, 1.6f, 1); });
            blast.With<MoTaVatThe>(m => m.scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.AttackPlayer);
            rain.infW2 = blast.With<InfoWeapon>(i => { i.type_weapon = InfoWeapon.TYPE_WEAPON.BOM_PLAYER; i.indexDam = 100; });
            return g;
        }

        /// <summary>Parts that fly apart where a robot died.</summary>
        public static GameObject Debris()
        {
            return Engine.Asset(() =>
            {
                GameObject g = new GameObject("debris");
                g.With<ComponentDestroy>();
                // Two parts, named head and body from their enum names, are built 0.5 up; each is
                // a solid 0.3 box with mass 5.
                foreach (var part in new[] { CompponenRobot.TYPE_COMPPONENT.HEAD, CompponenRobot.TYPE_COMPPONENT.BODY })
                {
                    GameObject p = Make.Obj(part.ToString().ToLower(), g, 0, 0.5f);
                    // On the AttackEnemy layer, the parts ignore enemies and all attacks.
                    p.layer = AttackEnemy;
                    p.With<BoxCollider>(c => c.size = new Vector3(0.3f, 0.3f, 1));
                    p.With<Rigidbody>(r => r.mass = 5);
                    p.With<CompponenRobot>(c => c.type = part);
                }
                return g;
            });
        }
    }
}
