// Scene builder for the shop: ShopScene with its five tab groups (heroes, items, upgrades,
// vehicles, gems), the notification popup, the gold and gem counters and the tutorial.
using UnityEngine;

namespace Start
{
    public static class Shop
    {
        public static void Register() { Engine.RegisterScene("ShopScene", Build); }

        static void Build()
        {
            // ShopScene is the root script of the scene: every page and the notification popup
            // built below get a reference to it or to its counters.
            ShopScene shop = Make.Script<ShopScene>();
            Menus.Sound();
            // These two counters are the only gold and gem texts in the scene. Every page is
            // handed the gold one, and every page except the vehicle page is handed the gem one,
            // so all pages write to the same objects.
            shop.txtCoin = Make.Counter("txtGold", null);
            shop.txtGem = Make.Counter("txtGem", null);
            // The tab order (hero, item, upgrade, vehicles, gem) matches the order of groupShop
            // built below, so tab i and page i are the same category.
            string[] tabs = { "tabHero", "tabItem", "tabUpgrade", "tabVehicles", "tabGem" };
            shop.buttonShop = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Tabs sit 1.5 apart from x = -3, giving -3, -1.5, 0, 1.5 and 3. The hero tab
                // alone sits lower, at y -0.37 instead of -0.28.
                shop.buttonShop[i] = Make.Obj(tabs[i], shop.gameObject, -3 + 1.5f * i, i == 0 ? -0.37f : -0.28f);
                shop.buttonShop[i].With<MyButton>();
                // The hero tab's icon gets sprite 50; the other four tabs share sprite 49.
                Make.Sprite("icon", shop.buttonShop[i], i == 0 ? 50 : 49);
            }
            // The popup is built inactive and before the pages, because four pages take its
            // GameObject and the gem page takes the Notification script itself.
            Notification note = Make.Script<Notification>(active: false);
            note.shopScene = shop;
            note.txtNotification = Make.Text("txtNotification", note.gameObject);
            note.buttonYes = Make.Blank("buttonYes", note.gameObject);
            note.buttonNo = Make.Blank("buttonNo", note.gameObject);
            // The tutorial is tied to buttonShop[2], the upgrade tab, so it must come after the
            // tab loop. It must also come before Upgrades, which copies shop.tut.
            shop.tut = Menus.Tutorial(shop.buttonShop[2]);
            // The pages are built in tab order. Heroes is the only page whose script is made
            // without active: false.
            shop.groupShop = new GameObject[]
            {
                Heroes(shop, note.gameObject).gameObject,
                Items(shop, note.gameObject).gameObject,
                Upgrades(shop, note.gameObject).gameObject,
                Vehicles(shop, note.gameObject).gameObject,
                Gems(shop, note).gameObject,
            };
        }

        static ControlHero Heroes(ShopScene shop, GameObject note)
        {
            ControlHero page = Make.Script<ControlHero>();
            page.shop = shop;
            page.notification = note;
            page.tmGold = shop.txtCoin;
            page.tmGem = shop.txtGem;
            // The text object for the coming-soon slot; it is added under the page like the hero
            // slots.
            page.comming = Make.Text("comming", page.gameObject, "Coming soon");
            page.light = Make.Blank("light", page.gameObject);
            // Carousel slots 0 to 4 hold heroes 2, 1, (coming soon), 3 and 4; hero 1 is in the middle.
            int[] hero = { 2, 1, 0, 3, 4 };
            // Slot x positions. Slot 4 (hero 4) is the leftmost at -0.91, and slot 1 (hero 1) also
            // sits lower than the others, at y 0.45 instead of 0.69.
            float[] x = { 1.45f, 4, 6.68f, 9.08f, -0.91f };
            page.heros = new GameObject[5];
            page.btnEquips = new GameObject[5];
            page.bongHeros = new Material[5];
            for (int i = 0; i < 5; i++)
            {
                // Hero 0 marks the coming-soon slot, so slot 2 is named heroComing while slot 0 is
                // named hero2.
                page.heros[i] = Make.Obj("hero" + (hero[i] == 0 ? "Coming" : hero[i].ToString()), page.gameObject, x[i], i == 1 ? 0.45f : 0.69f);
                // The coming-soon slot gets a plain skeleton with no slots and 1-second
                // animations; the four heroes get their full skins.
                Make.Obj("skeleton", page.heros[i]).Skeleton(hero[i] == 0 ? Skeletons.Plain(1) : Skeletons.Hero(hero[i]), "stand");
                // Every equip button starts inactive.
                page.btnEquips[i] = Make.Obj("btnEquip" + (hero[i] == 0 ? "Coming" : hero[i].ToString()), page.gameObject, active: false);
                // Only real heroes get a handler, named by hero number rather than slot: slot 3
                // holds hero 3 and is wired to touchBtnEquip3, while the coming-soon button gets
                // none.
                if (hero[i] > 0) page.btnEquips[i].Wire(page.gameObject, "touchBtnEquip" + hero[i]);
                tk2dSprite button = Make.Sprite("button", page.btnEquips[i], 51);
                Make.Text("label", button.gameObject);
                Make.Blank("price", button.gameObject);
                // Each of the five slots gets its own shadow material, the coming-soon slot
                // included.
                page.bongHeros[i] = new Material("shadow");
            }
            // The heroSpine fields are filled from slots, not heroes: 1 from slot 1 (hero 1), 2
            // from slot 0 (hero 2), 4 from slot 3 (hero 3), 5 from slot 4 (hero 4). The
            // coming-soon skeleton is left out.
            page.heroSpine1 = page.heros[1].GetComponentInChildren<SkeletonAnimation>();
            page.heroSpine2 = page.heros[0].GetComponentInChildren<SkeletonAnimation>();
            page.heroSpine4 = page.heros[3].GetComponentInChildren<SkeletonAnimation>();
            page.heroSpine5 = page.heros[4].GetComponentInChildren<SkeletonAnimation>();
            return page;
        }

        static ControlUpgrade Upgrades(ShopScene shop, GameObject note)
        {
            ControlUpgrade page = Make.Script<ControlUpgrade>(active: false);
            GameObject g = page.gameObject;
            page.notification = note;
            // This is the tutorial made from the upgrade tab in Build, shared with ShopScene.
            page.tut = shop.tut;
            page.totalGold = shop.txtCoin;
            page.totalGem = shop.txtGem;
            // Upgrade bars have 10 cells each; the vehicle page's bars have 6.
            page.barDamage = Bar("barDamage", g, 10);
            page.barHeath = Bar("barHeath", g, 10);
            page.barSpeed = Bar("barSpeed", g, 10);
            page.checkDame = Make.Obj("checkDame", g);
            Make.Text("label", page.checkDame);
            page.checkHeath = Make.Obj("checkHeath", g);
            Make.Text("label", page.checkHeath);
            page.checkSpeed = Make.Obj("checkSpeed", g);
            Make.Text("label", page.checkSpeed);
            page.valueUpgrade = Make.Text("valueUpgrade", g);
            page.Title = Make.Text("Title", g);
            page.txtUpHead = Make.Text("txtUpHead", g);
            page.txtUpBody = Make.Text("txtUpBody", g);
            page.txtUpHand = Make.Text("txtUpHand", g);
            page.txtUpLeg = Make.Text("txtUpLeg", g);
            // Field numbers skip 3: heroSpine4 holds hero 3 (object hero3) and heroSpine5 holds
            // hero 4.
            page.heroSpine1 = Make.Obj("hero1", g).Skeleton(Skeletons.Hero(1), "stand");
            page.heroSpine2 = Make.Obj("hero2", g).Skeleton(Skeletons.Hero(2), "stand");
            page.heroSpine4 = Make.Obj("hero3", g).Skeleton(Skeletons.Hero(3), "stand");
            page.heroSpine5 = Make.Obj("hero4", g).Skeleton(Skeletons.Hero(4), "stand");
            // The part images go in the same head, body, hand, leg order as the txtUp texts above.
            page.imBodys = new[] { Make.Sprite("imHead", g), Make.Sprite("imBody", g), Make.Sprite("imHand", g), Make.Sprite("imLeg", g) };
            page.choiseItem = Make.Blank("choiseItem", g);
            page.material = new Material("flash");
            page.iconGold = Make.Sprite("iconGold", g, 40);
            page.tmGold = Make.Text("price", g);
            return page;
        }

        /// <summary>
        /// Adds the given number of cell sprites, all sprite 66, named cell0 up to cell(cells - 1)
        /// under a new object. Zero cells gives an empty bar object.
        /// </summary>
        static GameObject Bar(string name, GameObject parent, int cells)
        {
            GameObject bar = Make.Obj(name, parent);
            for (int i = 0; i < cells; i++) Make.Sprite("cell" + i, bar, 66);
            return bar;
        }

        static ControlItem Items(ShopScene shop, GameObject note)
        {
            ControlItem page = Make.Script<ControlItem>(active: false);
            GameObject g = page.gameObject;
            page.notification = note;
            page.txtCoin = shop.txtCoin;
            page.txtGem = shop.txtGem;
            page.lblTitleItem = Make.Text("lblTitleItem", g);
            page.lblInfoItem = Make.Text("lblInfoItem", g);
            page.lblHaveItem = Make.Text("lblHaveItem", g);
            // The handler here is named btnEquipTouch, while the vehicle page uses touchBtnEquip.
            page.btnEquip = Make.Blank("btnEquip", g).Wire(g, "btnEquipTouch");
            page.choiseItem = Make.Blank("choiseItem", g);
            page.content = Make.Blank("content", g);
            page.scrollArea = Make.Obj("scrollArea", g).With<tk2dUIScrollableArea>();
            page.item = new tk2dSprite[3];
            page.Soluong = new tk2dTextMesh[3];
            // The three item slots are created inactive through Make.Sprite's active argument. The
            // count texts are hidden afterwards with SetActive.
            for (int i = 0; i < 3; i++)
            {
                page.item[i] = Make.Sprite("slot" + (i + 1), g, active: false);
                page.Soluong[i] = Make.Text("count" + (i + 1), g);
                page.Soluong[i].gameObject.SetActive(false);
            }
            page.fireWorks = new GameObject[10];
            // Ten firework objects, fireWorks1 to fireWorks10, all inactive.
            for (int i = 0; i < 10; i++) page.fireWorks[i] = Make.Blank("fireWorks" + (i + 1), g, active: false);
            return page;
        }

        static ControlVehicles Vehicles(ShopScene shop, GameObject note)
        {
            ControlVehicles page = Make.Script<ControlVehicles>(active: false);
            GameObject g = page.gameObject;
            page.notification = note;
            page.tmGold = shop.txtCoin;
            // The vehicle price text sits under valueVer rather than directly under the page.
            page.valueVer = Make.Obj("valueVer", g);
            Make.Text("price", page.valueVer);
            page.spineVer1 = Make.Obj("vehicle1", g);
            page.spineVer2 = Make.Obj("vehicle2", g);
            page.spineVer3 = Make.Obj("vehicle3", g);
            page.spineVer4 = Make.Obj("vehicle4", g);
            page.barDamage = Bar("barDamage", g, 6);
            page.barHeath = Bar("barHeath", g, 6);
            page.barSpeed = Bar("barSpeed", g, 6);
            page.btnEquip = Make.Blank("btnEquip", g).Wire(g, "touchBtnEquip");
            page.choiseItem = Make.Blank("choiseItem", g);
            page.numVer = new tk2dTextMesh[4];
            // count1 to count4 hold one count per vehicle and start hidden.
            for (int i = 0; i < 4; i++)
            {
                page.numVer[i] = Make.Text("count" + (i + 1), g);
                page.numVer[i].gameObject.SetActive(false);
            }
            return page;
        }

        /// <summary>
        /// Unlike the other pages, this one takes the Notification script rather than its
        /// GameObject.
        /// </summary>
        static ControlGem Gems(ShopScene shop, Notification note)
        {
            ControlGem page = Make.Script<ControlGem>(active: false);
            page.notification = note;
            page.tmGold = shop.txtCoin;
            page.tmGem = shop.txtGem;
            page.buyFist = Make.Blank("buyFist", page.gameObject);
            page.blockTouch = Make.Blank("blockTouch", page.gameObject);
            return page;
        }
    }
}
