// Scene builder for Samples: the scripts that no scene of the game implies a place for, each on an
// object of its own: the tween samples, the tween library's info panel, the robot that bursts into
// parts on Q, the pro-skin sample, the older chunk generator and the small data holders.
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
    public static class Samples
    {
        public static void Register() { Engine.RegisterScene("Samples", Build); }

        static void Build()
        {
            GameObject camObj = Make.Obj("Camera", null, 0, 0, -10);
            Camera cam = camObj.With<Camera>();
            camObj.With<tk2dCamera>(c => c.nativeResolutionWidth = 10);
            Make.Script<MoveSample>();
            Make.Script<RotateSample>();
            Make.Script<SampleInfo>();

            ControlExplosion robot = Make.Script<ControlExplosion>();
            robot.gameObject.Skeleton(Skeletons.Plain(0.6f), "stand");
            robot.transform.position = new Vector3(3, 1, 0);
            robot.componentRobot = Object.Instantiate(Prefabs.Debris());
            robot.componentRobot.name = "componentRobot";
            robot.componentRobot.SetActive(false);

            ControlSpine spine = Make.Script<ControlSpine>();
            spine.heroNomal = Make.Obj("heroNomal", spine.gameObject).Skeleton(Skeletons.Hero(1), "stand");

            BoQuaAttack skip = Make.Script<BoQuaAttack>();
            skip.attack1 = Make.Blank("attack1", skip.gameObject);
            skip.attack2 = Make.Blank("attack2", skip.gameObject);
            Make.Script<HealthScript>();
            Make.Script<EnemyScript>();
            Make.Script<Config>();
            Make.Script<ReadLanguge>();
            Make.Script<CreateMapTrenKhong>();

            CreateMap chunks = Make.Script<CreateMap>();
            chunks.camera = cam;
            chunks.rangeMap = 100;
            chunks.rangeTaoTruoc = 2;
            chunks.rangeMinShow = 5;
            chunks.maxRageTowPrefab = 0;
            chunks.rangeHeightTowPrefab = 0;
            chunks.parentLandTide = Make.Obj("parentLandTide");
            chunks.arrPrefab = new List<GameObject> { Engine.Asset(() => Chunk("chunk1", 2)), Engine.Asset(() => Chunk("chunk2", 3)) };
        }

        /// <summary>A chunk of ground for the older generator: pieces side by side.</summary>
        static GameObject Chunk(string name, int pieces)
        {
            GameObject g = new GameObject(name);
            g.With<InfoPrefabLand>();
            for (int i = 0; i < pieces; i++)
            {
                GameObject piece = Prefabs.Solid("piece" + (i + 1), Prefabs.Land, 2.01f, 0.95f);
                piece.transform.parent = g.transform;
                piece.transform.localPosition = new Vector3(2.01f * i, 0, 0);
            }
            return g;
        }
    }
}
