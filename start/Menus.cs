// Scene builders for the menus: LoadingScene and the map select screen.
using UnityEngine;

namespace Start
{
    public static class Menus
    {
        /// <summary>
        /// Registers three scene names but only two builders; StartMainScene reuses the select map
        /// builder.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("LoadingScene", Loading);
            Engine.RegisterScene("SelectMap", SelectMapScene);
            Engine.RegisterScene("StartMainScene", SelectMapScene);
        }

        static void Loading()
        {
            // The global prefix picks the Loading type rather than this class's method of the same
            // name; the same holds for SelectMap and Tutorial below.
            global::Loading loading = Make.Script<global::Loading>();
            // The loading object starts hidden, while the running animator starts active.
            loading.objectLoading = Make.Blank("objectLoading", loading.gameObject, active: false);
            loading.aniRun = Make.Obj("aniRun", loading.gameObject).With<tk2dSpriteAnimator>();
        }

        /// <summary>The map select screen; StartMainScene is built the same way.</summary>
        static void SelectMapScene()
        {
            // Order matters: the gold and gem counters are built before the daily reward and the
            // achievement rows, which all take the same counter objects.
            Make.Script<LanguageController>();
            Sound();
            tk2dTextMesh gold = Make.Counter("txtGold", null);
            tk2dTextMesh gem = Make.Counter("txtGem", null);
            global::SelectMap select = Make.Script<global::SelectMap>();
            // Passing null makes Tutorial build its own placeholder upgrade button.
            select.tut = Tutorial(null);

            // Five day sprites, each with sprite id 44, get a reward label reading 1000 through
            // 5000.
            DaylyReward daily = Make.Script<DaylyReward>();
            daily.tmGole = gold;
            daily.DayReward = Make.Obj("DayReward", daily.gameObject);
            for (int i = 1; i <= 5; i++)
                Make.Text("reward", Make.Sprite("day" + i, daily.DayReward, 44).gameObject, (i * 1000).ToString());

            // Kills, boss kills, minutes played and days reached, each with its target and reward.
            int[,] rows = { { 1, 10, 1000, 0 }, { 2, 1, 20, 1 }, { 3, 5, 2000, 0 }, { 4, 3, 30, 1 } };
            // Each row's columns are the quest type, the target, the reward and a gem flag; for
            // example, row 2 means type 2, target 1, reward 20, paid in gems.
            for (int i = 0; i < 4; i++)
            {
                // Rows are named DetailAchieve1 to DetailAchieve4, and their ids are 1-based to
                // match.
                DetailAchieve row = Make.Script<DetailAchieve>(name: "DetailAchieve" + (i + 1));
                row.idAchieve = i + 1;
                row.typeQuest = rows[i, 0];
                row.valueQuest = rows[i, 1];
                row.valueReceive = rows[i, 2];
                row.isGem = rows[i, 3] == 1;
                row.curQuest = Make.Text("curQuest", row.gameObject);
                // The get button starts hidden, and a tap on it sends touchReview to the row's own
                // object.
                row.btnGet = Make.Blank("btnGet", row.gameObject, active: false).Wire(row.gameObject, "touchReview");
                row.bg = Make.Sprite("bg", row.gameObject, 89);
                row.iconGold = Make.Blank("iconGold", row.gameObject);
                Make.Blank("shine", row.iconGold);
                row.effectAddCoin = Make.Obj("effectAddCoin", row.gameObject).With<ParticleSystem>();
                row.tmCoin = gold;
                row.tmGem = gem;
            }
            // Called with true, so the popup is set up for the select map screen.
            Settings(true);
        }

        public static SoundManager Sound()
        {
            // With returns the AudioSource, so the SoundManager is fetched back from the same
            // object to return the script; its clips are filled before the audio source is added.
            return Make.Script<SoundManager>().Clips().gameObject.With<AudioSource>().GetComponent<SoundManager>();
        }

        public static SettingPopup Settings(bool isSelectMap)
        {
            SettingPopup settings = Make.Script<SettingPopup>();
            settings.isSelectMap = isSelectMap;
            // Each toggle is a sprite with a child text label.
            settings.toggeMusic = Make.Sprite("toggeMusic", settings.gameObject);
            Make.Text("label", settings.toggeMusic.gameObject);
            settings.toggeSound = Make.Sprite("toggeSound", settings.gameObject);
            Make.Text("label", settings.toggeSound.gameObject);
            // Both groups sit at z -5, in front of the popup, at different x and y positions.
            settings.group1 = Make.Obj("group1", settings.gameObject, -2, 2.9f, -5);
            settings.group2 = Make.Obj("group2", settings.gameObject, 10, 1.9f, -5);
            return settings;
        }

        /// <summary>The guided tutorial's pointer, text box and highlighted buttons.</summary>
        public static Tutorial Tutorial(GameObject btnUpgrade)
        {
            Tutorial tut = Make.Script<global::Tutorial>();
            tut.btnShop = Make.Blank("btnShop", tut.gameObject, active: false);
            // The pointer is a MuiTen on a child named hand, and only its object is kept.
            tut.hand = Make.Script<MuiTen>(tut.gameObject, "hand").gameObject;
            tut.map1 = Make.Blank("map1", tut.gameObject, active: false);
            tut.bgText = Make.Obj("bgText", tut.gameObject);
            // The text box has a collider, but it starts disabled.
            tut.bgText.With<BoxCollider>(c => c.enabled = false);
            tut.textTuturial = Make.Text("textTuturial", tut.bgText);
            if (btnUpgrade == null)
            {
                btnUpgrade = Make.Blank("btnUpgrade", tut.gameObject);
                Make.Sprite("icon", btnUpgrade, 49);
            }
            tut.btnUpgrade = btnUpgrade;
            return tut;
        }
    }
}
