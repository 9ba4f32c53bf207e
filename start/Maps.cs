// The five maps of the level: each map's ground and background scripts with the groups and the
// pre-placed pieces they recycle. Maps 0 and 1 share map1, whose ground CreateMapDuoiDat lays.
using UnityEngine;

namespace Start
{
    public static class Maps
    {
        /// <summary>A ground piece laid in the scene, pivot at its bottom left.</summary>
        public static GameObject Floor(string name, GameObject parent, float x, float y, float width = 2.01f)
        {
            // Builds on Solid, which places the box collider at half width and half height so the
            // pivot is the bottom-left corner, then switches the kind from Solid's default Hom_sat
            // to Land; the height is always 0.95 and only the width varies.
            GameObject g = Prefabs.Solid(name, Prefabs.Land, width, 0.95f);
            g.GetComponent<MoTaVatThe>().scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.Land;
            // Solid makes an unparented object, so it is parented first and only then given a
            // local position, which makes x and y relative to the parent rather than to the world.
            g.transform.parent = parent.transform;
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        /// <summary>
        /// Lays out children named piece1..pieceN in a row along x, starting at 0 and spaced step
        /// apart, each a sprite with id 0; for example, 3 children at step 6.03 sit at x 0, 6.03
        /// and 12.06.
        /// </summary>
        static GameObject Group(string name, GameObject parent, int children, float step, string piece = "piece")
        {
            GameObject g = Make.Obj(name, parent);
            for (int i = 0; i < children; i++) Make.Sprite(piece + (i + 1), g, x: i * step);
            return g;
        }

        /// <summary>
        /// Adds an AudioSource to the script's object, then fills each still-empty public AudioClip
        /// field with a clip named after the field, and returns the script so the call can be
        /// chained after With or Script.
        /// </summary>
        static T Music<T>(this T script) where T : Component
        {
            script.gameObject.With<AudioSource>();
            return script.Clips();
        }

        public static GameObject Map1(Camera cam, SettingPopup settings)
        {
            // Each map starts inactive, so building all five leaves none showing until one is
            // switched on.
            GameObject map = Make.Obj("map1", active: false);
            // ControlBg goes on the map object itself, whereas the other maps put their scripts on
            // child objects created by Make.Script.
            ControlBg bg = map.With<ControlBg>().Music();
            bg.camera = cam;
            bg.group1 = Make.Obj("group1", map);
            bg.group2 = Make.Obj("group2", map);
            bg.group3 = Make.Obj("group3", map);
            bg.group4 = Make.Obj("group4", map);
            // Eight trees 1.33 apart span x 0 to 9.31, while three under pieces 6.03 apart span 0
            // to 12.06.
            bg.group5 = Group("group5", map, 8, 1.33f, "tree");
            bg.group6 = Group("group6", map, 3, 6.03f, "under");
            bg.nhaS = Group("nhaS", map, 2, 13);
            bg.nhaT = Group("nhaT", map, 2, 8);
            bg.Bg = Make.Blank("Bg", map);
            // The settings popup keeps this background script, and Map2 fills a separate field, so
            // the popup holds both.
            settings.controlBgMap1 = bg;
            return map;
        }

        public static GameObject Map2(Camera cam, SettingPopup settings)
        {
            GameObject map = Make.Obj("map2", active: false);
            CreateLand land = Make.Script<CreateLand>(map);
            land.camera = cam;
            ControlBgMap2 bg = Make.Script<ControlBgMap2>(map).Music();
            bg.camera = cam;
            bg.bgLop3 = Make.Sprite("bgLop3", map).gameObject;
            bg.group1 = Make.Obj("group1", map);
            bg.group2 = Group("group2", map, 2, 8);
            bg.group3 = Group("group3", map, 2, 8);
            // The ground script and the background script sit on sibling objects, and this field
            // is the link from one to the other.
            land.controlBgM2 = bg;
            settings.controlBgMap2 = bg;
            return map;
        }

        public static GameObject Map3(Camera cam)
        {
            GameObject map = Make.Obj("map3", active: false);
            CreateLandMap3 upper = Make.Script<CreateLandMap3>(map);
            upper.camera = cam;
            upper.ThangMay = Make.Obj("ThangMay", map);
            CreateLandDuoiMap3 lower = Make.Script<CreateLandDuoiMap3>(map).Music();
            lower.camera = cam;
            // Seven floors 2.01 apart, each 2.01 wide, abut with no gap from x 0 to 14.07; they
            // are children of the lower script's object, not of the map.
            for (int i = 0; i < 7; i++) Floor("floor" + (i + 1), lower.gameObject, i * 2.01f, 0);
            lower.bg = Make.Sprite("bg", map).gameObject;
            lower.group1 = Group("group1", map, 4, 6.03f, "cay");
            lower.group2 = Group("group2", map, 2, 9.99f);
            lower.group3 = Group("group3", map, 4, 4.02f, "hr");
            lower.group4 = Group("group4", map, 6, 2.01f);
            return map;
        }

        public static GameObject Map4(Camera cam)
        {
            GameObject map = Make.Obj("map4", active: false);
            // Unlike Map3, the audio source and clips go on the upper script here, not the lower
            // one.
            CreateLandMap4 upper = Make.Script<CreateLandMap4>(map).Music();
            upper.camera = cam;
            upper.ThangMay = Make.Obj("ThangMay", map);
            CreateLandDuoiMap4 lower = Make.Script<CreateLandDuoiMap4>(map);
            lower.camera = cam;
            for (int i = 0; i < 7; i++) Floor("floor" + (i + 1), lower.gameObject, i * 2.01f, 0);
            lower.bg = Make.Sprite("bg", map).gameObject;
            lower.group2 = Group("group2", map, 2, 11.07f);
            lower.group3 = Make.Obj("group3", map);
            lower.group4 = Make.Obj("group4", map);
            return map;
        }

        public static GameObject Map5(Camera cam, ControlCreate create)
        {
            GameObject map = Make.Obj("map5", active: false);
            CreateLandMap5 ground = Make.Script<CreateLandMap5>(map);
            ground.camera = cam;
            // Eight abutting floors cover x 0 to 16.08 under the ground script's object.
            for (int i = 0; i < 8; i++) Floor("floor" + (i + 1), ground.gameObject, i * 2.01f, 0);
            CreateLandDuoiMap5 back = Make.Script<CreateLandDuoiMap5>(map).Music();
            back.camera = cam;
            // Three strips 8.03 apart sit at x 0, 8.03 and 16.06.
            for (int i = 0; i < 3; i++) Make.Sprite("strip" + (i + 1), back.gameObject, x: i * 8.03f);
            back.bg = Make.Sprite("bg", map).gameObject;
            back.ThangMay = Make.Obj("ThangMay", map);
            back.group1 = Make.Obj("group1", map);
            back.group2 = Make.Obj("group2", map);
            back.group3 = Make.Obj("group3", map);
            back.group4 = Make.Obj("group4", map);
            back.group5 = Make.Obj("group5", map);

            // The boss arena that replaces the map when boss 5 comes: a moving walkway to fight on.
            create.bgBoss5 = Make.Obj("bgBoss5", active: false);
            // A 20-wide walkway is laid at local x -1 inside the arena, and its kind is then
            // changed from the Land that Floor sets to ThangCuonTien.
            create.thangCuonMap5 = Floor("ThangCuon", create.bgBoss5, -1, 0, 20);
            create.thangCuonMap5.With<ThangCuon>();
            create.thangCuonMap5.GetComponent<MoTaVatThe>().scrollTypeVatThe = MoTaVatThe.TYPE_VATTHE.ThangCuonTien;
            // Clearing the parent keeps the world position, which is (-1, 0, 0) because the arena
            // sits at the origin, and leaves the walkway on its own so it can be shown apart from
            // the arena.
            create.thangCuonMap5.transform.parent = null;
            create.thangCuonMap5.SetActive(false);
            return map;
        }
    }
}
