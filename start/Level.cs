// Scene builder for testSpine, the level: ControlCreate with the HUD, popups and item slots it
// reads, the camera, ControlMap with the five maps and their ground and background scripts, the
// map generator CreateMapDuoiDat (enabled by ControlMap), the in-play tutorial and the weather.
using UnityEngine;

namespace Start
{
    public static class Level
    {
        /// <summary>
        /// The level is registered as the scene named testSpine, with Build as its builder.
        /// </summary>
        public static void Register() { Engine.RegisterScene("testSpine", Build); }

        static void Build()
        {
            Menus.Sound();
            // The camera sits at z -10, in front of the scene objects at z 0.
            GameObject camObj = Make.Obj("Camera", null, 0, 0, -10);
            Camera cam = camObj.With<Camera>();
            camObj.With<tk2dCamera>();
            camObj.With<cameraShake>();
            GameObject midGame = Make.Obj("midGame");
            // midGame holds the templates for coins, items and the vehicle explosion; landTide is
            // handed to the generator as parentLandTide.
            GameObject landTide = Make.Obj("landTide");

            // The HUD rides with the camera, as the screen does.
            ControlUi ui = Make.Script<ControlUi>(camObj);
            // The score text starts at "0"; the other HUD texts get no starting value here.
            ui.txtScore = Make.Text("txtScore", ui.gameObject, "0");
            ui.txtLevel = Make.Text("txtLevel", ui.gameObject);
            ui.txtCoin = Make.Text("txtCoin", ui.gameObject);
            ui.txtGem = Make.Text("txtGem", ui.gameObject);
            ui.spriteHp = Make.Obj("hpBar", ui.gameObject).With<tk2dClippedSprite>();
            // The boss bar starts hidden; its health sprite, icon and level text are its children,
            // so they show only with it.
            ui.ProgressHeart = Make.Obj("bossBar", ui.gameObject, active: false);
            ui.spriteBar = Make.Obj("bossHp", ui.ProgressHeart).With<tk2dClippedSprite>();
            ui.iconBoss = Make.Sprite("iconBoss", ui.ProgressHeart);
            ui.txtLevelBoss = Make.Text("txtLevelBoss", ui.ProgressHeart);
            ui.comboSpine = Make.Obj("combo", ui.gameObject, active: false).Skeleton(Skeletons.Plain(1));
            ControlThanhTrangThai progress = Make.Script<ControlThanhTrangThai>();
            progress.iconModeGame = Make.Sprite("iconModeGame", progress.gameObject);
            progress.iconPlayer = Make.Blank("iconPlayer", progress.gameObject);

            ControlCreate create = Make.Script<ControlCreate>();
            create.midGame = midGame;
            create.cameraMain = cam;
            create.controlUI = ui;
            create.thanhTrangThai = progress;
            create.levelLayout = Make.Blank("levelLayout");
            create.btnPause = Make.Script<MyButton>(name: "btnPause").gameObject;
            create.objectIconAvata = Make.Sprite("avatar", ui.gameObject);
            create.effectAddCoin = Make.Obj("effectAddCoin", ui.gameObject).With<ParticleSystem>();
            create.effectAddItemModel = Make.Obj("effectAddItemModel", ui.gameObject).With<ParticleSystem>();
            // The vehicle explosion, coin and item model are inactive templates under midGame; the
            // item model is a body of mass 10 with a 0.4 box on the AttackPlayer layer.
            create.collitionAnimator = Make.Obj("vehicleExplosion", midGame, active: false).With<tk2dSpriteAnimator>();
            create.trCoin = Make.Obj("coin", midGame, active: false);
            create.trCoin.With<Coin>();
            create.objectItemModel = Make.Obj("itemModel", midGame, active: false);
            create.objectItemModel.With<ItemModel>();
            create.objectItemModel.With<Rigidbody>(r => r.mass = 10);
            create.objectItemModel.With<BoxCollider>(c => c.size = new Vector3(0.4f, 0.4f, 1));
            create.objectItemModel.layer = Prefabs.AttackPlayer;
            // The rain bomb uses the same builder that Hazards.cs registers under Bay/RainBom.
            create.objectRainBom = Engine.Asset(Prefabs.RainBomb);
            create.anhsang = Make.Obj("anhsang", null).With<tk2dSlicedSprite>();
            create.anhsang.GetComponent<MeshRenderer>().enabled = false;
            // Slot 1 is also the tutorial's itemBoom below.
            create.controlItem1 = ItemSlot(1);
            create.controlItem2 = ItemSlot(2);
            create.controlItem3 = ItemSlot(3);
            create.controlItem4 = ItemSlot(4);

            PausePopup pause = Make.Script<PausePopup>();
            pause.Clips().gameObject.With<AudioSource>();
            pause.pause = Make.Blank("pause", pause.gameObject, active: false);
            // Only the pause button sits outside the pause pane; resume, home and replay live in
            // the pane, which starts inactive, so they stay inactive until the pane is shown.
            create.btnPause.Wire(pause.gameObject, "touchDownPause");
            Make.Blank("btnResume", pause.pause).Wire(pause.gameObject, "touchDownResume");
            Make.Blank("btnHome", pause.pause).Wire(pause.gameObject, "touchBackHome");
            Make.Blank("btnReplay", pause.pause).Wire(pause.gameObject, "replayGamePlay");
            pause.Ready = Make.Obj("Ready", pause.gameObject, active: false).Skeleton(Skeletons.Plain(1), "animation", false);
            pause.warning = Make.Blank("warning", pause.gameObject, active: false);
            SettingPopup settings = Menus.Settings(false);
            // Moving the settings popup under the pause pane makes it inactive in the hierarchy
            // whenever the pane is.
            settings.transform.parent = pause.pause.transform;

            // The game over popup starts inactive and is handed to ControlCreate; its save me and
            // home buttons live in showPane, which also starts hidden.
            PausePopup over = Make.Script<PausePopup>(name: "PausePopup2", active: false);
            over.isGameOver = true;
            over.begin = Make.Obj("begin", over.gameObject).Skeleton(Skeletons.Plain(0.5f));
            over.showPane = Make.Blank("showPane", over.gameObject, active: false);
            over.btnSaveMeSprite = Make.Sprite("btnSaveMe", over.showPane);
            over.btnSaveMeSprite.gameObject.Wire(over.gameObject, "TouchSaveMe");
            Make.Blank("btnHome", over.showPane).Wire(over.gameObject, "touchBackHome");
            create.popupGameOver = over.gameObject;

            create.popupCompQuest = Make.Obj("popupCompQuest", active: false);
            // The win popup's PausePopup sits on a child named PausePopup3 of the inactive
            // popupCompQuest, which ControlCreate receives; home and replay sit under btnComp.
            PausePopup win = Make.Script<PausePopup>(create.popupCompQuest, "PausePopup3");
            win.isGameComp = true;
            win.begin = Make.Obj("begin", win.gameObject).Skeleton(Skeletons.Plain(0.5f));
            win.showPane = Make.Blank("showPane", win.gameObject, active: false);
            win.btnComp = Make.Blank("btnComp", win.showPane);
            Make.Blank("btnHome", win.btnComp).Wire(win.gameObject, "touchBackHomeWin");
            Make.Blank("btnReplay", win.btnComp).Wire(win.gameObject, "replayGamePlay");
            win.paneComp = Make.Blank("paneComp", win.showPane);
            // The four result texts live in paneComp but are held by ControlCreate, not by the
            // popup.
            create.textCountGold = Make.Text("textCountGold", win.paneComp);
            create.textCountGem = Make.Text("textCountGem", win.paneComp);
            create.textCountKill = Make.Text("textCountKill", win.paneComp);
            create.textCountTime = Make.Text("textCountTime", win.paneComp);

            // The in-play tutorial starts inactive and is shared: the pause popup holds it as
            // objectTutorial and ControlCreate as tutorialgamplay, with the pause popup as its
            // popupReady.
            TutorialGamePlay tutorial = Make.Script<TutorialGamePlay>(active: false);
            tutorial.popupReady = pause;
            tutorial.itemBoom = create.controlItem1;
            tutorial.textTutorial = Make.Text("textTutorial", tutorial.gameObject);
            tutorial.banTayChi = Make.Blank("banTayChi", tutorial.gameObject);
            tutorial.che1 = Make.Blank("che1", tutorial.gameObject);
            tutorial.che2 = Make.Blank("che2", tutorial.gameObject);
            tutorial.controlHand = Make.Script<ControlHand>(tutorial.gameObject);
            // Each of the hand's two che objects gets a ControlChe whose sprite is a sliced sprite
            // added to that same object.
            tutorial.controlHand.che1 = Make.Obj("che1", tutorial.controlHand.gameObject).With<ControlChe>(c => c.sprite = c.gameObject.AddComponent<tk2dSlicedSprite>());
            tutorial.controlHand.che2 = Make.Obj("che2", tutorial.controlHand.gameObject).With<ControlChe>(c => c.sprite = c.gameObject.AddComponent<tk2dSlicedSprite>());
            tutorial.btnOff1 = Make.Blank("btnOff1", tutorial.gameObject);
            tutorial.btnOff2 = Make.Blank("btnOff2", tutorial.gameObject);
            tutorial.btnOff3 = Make.Blank("btnOff3", tutorial.gameObject);
            pause.objectTutorial = create.tutorialgamplay = tutorial;

            BtnA buttons = Make.Script<BtnA>();
            buttons.tk2dSprA = Make.Sprite("hintA", buttons.gameObject);
            buttons.tk2dSprJ = Make.Sprite("hintJ", buttons.gameObject);
            create.btnJ = buttons.gameObject;

            ControlMap control = Make.Script<ControlMap>();
            // Maps 1 and 2 receive the settings popup and map 5 receives ControlCreate;
            // ControlCreate's background controller is map 1's ControlBg.
            control.map1 = Maps.Map1(cam, settings);
            create.controlBg = control.map1.GetComponent<ControlBg>();
            control.map3 = Maps.Map3(cam);
            control.map4 = Maps.Map4(cam);
            control.map5 = Maps.Map5(cam, create);
            // Map 2's ground is laid before the generator starts, which reads it.
            control.map2 = Maps.Map2(cam, settings);
            control.objecCreateDuoiDat = Make.Obj("CreateMapDuoiDat");
            CreateMapDuoiDat generator = control.objecCreateDuoiDat.With<CreateMapDuoiDat>(c =>
            {
                // Because it is created disabled, neither its Start nor its Update runs until it
                // is enabled.
                c.enabled = false;
                c.camera = cam;
                c.parentLandTide = landTide;
                c.rangeMinShow = 5;
            });
            // The true argument searches inactive children too, so map 2's CreateLand is linked to
            // the generator even while map 2 is hidden.
            control.map2.GetComponentInChildren<CreateLand>(true).createMapDuoiDat = generator;
            Weather(control);
        }

        static ControlUseItemInGame ItemSlot(int n)
        {
            // Each slot is named ControlUseItemInGame plus its number, 1 to 4, with an icon sprite
            // and a count text.
            ControlUseItemInGame slot = Make.Script<ControlUseItemInGame>(name: "ControlUseItemInGame" + n);
            slot.spriteTk = Make.Sprite("icon", slot.gameObject);
            slot.text = Make.Text("count", slot.gameObject);
            return slot;
        }

        /// <summary>Map 2's thunder and rain.</summary>
        static void Weather(ControlMap control)
        {
            // Weather runs last so that every map exists: the sky gets each of the five map roots,
            // the rain and lightning objects, four bolts and the renderers it changes.
            ThienNhan sky = Make.Script<ThienNhan>();
            sky.parentMap1Set = control.map1.transform;
            sky.parentMap2Set = control.map2.transform;
            sky.parentMap3Set = control.map3.transform;
            sky.parentMap4Set = control.map4.transform;
            sky.parentMap5Set = control.map5.transform;
            sky.objectMuaTo = Make.Blank("rain", sky.gameObject);
            sky.samChop = Make.Obj("SamChop", sky.gameObject).With<SamChop>();
            sky.samChop.gameObject.AddComponent<tk2dSlicedSprite>();
            // Bolt n builds a HideAnimationStop named HideAnimationStop plus n, with idStr "Set"
            // plus n and a child bolt animator.
            HideAnimationStop Bolt(int i)
            {
                HideAnimationStop set = Make.Obj("HideAnimationStop" + i, sky.gameObject).With<HideAnimationStop>();
                set.gameObject.AddComponent<tk2dSprite>();
                set.idStr = "Set" + i;
                set.newAnimator = Make.Obj("bolt", set.gameObject).With<tk2dSpriteAnimator>();
                return set;
            }
            sky.set1 = Bolt(1);
            sky.set2 = Bolt(2);
            sky.set3 = Bolt(3);
            sky.set4 = Bolt(4);
            sky.arrRenderChange = new System.Collections.Generic.List<Renderer>();
            // Every tk2dSprite under map 2, inactive ones included, contributes its renderer;
            // sprites added to map 2 after this point are not in the list.
            foreach (tk2dSprite s in control.map2.GetComponentsInChildren<tk2dSprite>(true))
                sky.arrRenderChange.Add(s.GetComponent<Renderer>());
        }
    }
}
