// Stand-in for the engine's ads service (UnityEngine.Advertisements): ready on the frame after Initialize, every placement alike; Show prints a line and reports the result on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        /// <summary>
        /// testMode is ignored here; Unity Ads uses it to serve test ads.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
            EngineHost.NextFrame(() => isInitialized = isSupported && !string.IsNullOrEmpty(gameId));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !isShowing;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                isShowing = true;
                result = ShowResult.Finished;
                EngineHost.Print("[ad] video shown: " + (placementId ?? "video"));
            }
            EngineHost.NextFrame(() =>
            {
                isShowing = false;
                options?.resultCallback?.Invoke(result);
            });
        }
    }
}
