// Stand-in for Unity's UI and scene manager, and for Unity Ads.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName; }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static ShowResult? nextEnding;
        public static bool IsReady() => nextEnding != null;

        public static void Show(string placementId, ShowOptions options)
        {
            // Calls back at once; Unity Ads calls back after the ad closes.
            options.resultCallback(nextEnding.Value);
            nextEnding = null;
        }
    }
}
