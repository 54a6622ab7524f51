// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), the AdMob interstitial controller
// (AdMobController) and the Android toast plug-in (NativeFeatues). No ad service is reached: no ad
// is ever ready unless a test sets the result the next ad gives.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Stand-in: what the next ad gives; null means no ad is ready.
        public static ShowResult? nextResult;

        public static bool isShowing => false;
        public static void Initialize(string gameId) { }
        public static bool IsReady(string placementId) => nextResult != null;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult ?? ShowResult.Failed;
            options?.resultCallback?.Invoke(result);
        }
    }
}

public class AdMobController
{
    public static AdMobController Instance { get; } = new AdMobController();

    // Would show an interstitial on some scene loads; the stand-in shows nothing.
    public void SceneLoading() { }
}

public class NativeFeatues
{
    public static NativeFeatues inst { get; } = new NativeFeatues();

    public void ShowLongToast(string text) => Console.WriteLine("toast: " + text);
}
