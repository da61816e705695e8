// Stand-in for the MoPub and Heyzap ad SDKs: no network, nothing is bought. Banners, interstitials
// and reward videos keep their state; a shown video plays to the end at once and reports back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MoPubAds
{
    public static string _interstitialOnGpEndId = "interstitial-level-end";
    public static string _interstitialOnPause = "interstitial-pause";
    public static string _HeyZappVideoRewardId = "reward-video";
    public static string _RemoveAdPrefs = "removeads";
    internal static bool bannerShown;
    internal static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();

    public static void showBanner() => bannerShown = true;
    public static void hideBanner() => bannerShown = false;
    public static void destroyBanner() => bannerShown = false;
    public static void loadAd(string id) => interstitials.Add(id);

    public static void showAd(string id)
    {
        if (interstitials.Remove(id)) Debug.Log("interstitial shown: " + id);
    }

    /// <summary>Readies a video and, as the SDK's native side does, tells the scene it loaded.</summary>
    public static void requestRewardVideo(string id)
    {
        videos.Add(id);
        Broadcast("LoadRewardedVideo");
    }

    public static void showRewardVideo(string id)
    {
        if (!videos.Remove(id))
        {
            Debug.Log("no reward video ready: " + id);
            return;
        }
        Debug.Log("reward video played: " + id);
        Broadcast("completeRewardedVideo");
        Heyzap.HZIncentivizedAd.listener?.Invoke("incentivized_result_complete", id);
    }

    static void Broadcast(string message)
    {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            o.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }
}

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        internal static AdDisplayListener listener;

        /// <summary>One listener at a time: a new one replaces the old.</summary>
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
        public static bool IsAvailable() => MoPubAds.videos.Count > 0;
    }
}
