// Scene builders for the menus: LoadingScene and the map select screen.
using UnityEngine;

namespace Start
{
    public static class Menus
    {
        public static void Register()
        {
            Engine.RegisterScene("LoadingScene", Loading);
            Engine.RegisterScene("SelectMap", SelectMapScene);
            Engine.RegisterScene("StartMainScene", SelectMapScene);
            Engine.RegisterScene("testSpine", () => { });
        }

        static void Loading()
        {
            global::Loading loading = Make.Script<global::Loading>();
            loading.objectLoading = Make.Blank("objectLoading", loading.gameObject, active: false);
            loading.aniRun = Make.Obj("aniRun", loading.gameObject).With<tk2dSpriteAnimator>();
        }

        static void SelectMapScene()
        {
        }
    }
}
