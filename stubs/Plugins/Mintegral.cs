// Stand-in for the Mintegral ad SDK (Mintegral, MintegralManager): no ad network and no video. A
// requested rewarded video becomes ready; showing a ready one raises the shown event, then the
// closed event; showing one that is not ready raises the shown-failed event.
using System;
using System.Collections.Generic;

public static class Mintegral {
    private static readonly HashSet<string> sReady = new HashSet<string>();

    public static void setConsentStatusInfoType(int type) {
    }

    public static void initMTGSDK(string appId, string appKey) {
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds) {
    }

    public static void requestRewardedVideo(string adUnitId) {
        sReady.Add(adUnitId);
        MintegralManager.Raise(MintegralManager.onRewardedVideoLoadSuccessEvent, adUnitId);
    }

    public static bool isVideoReadyToPlay(string adUnitId) {
        return sReady.Contains(adUnitId);
    }

    public static void showRewardedVideo(string adUnitId, string rewardId, string userId) {
        if (!sReady.Remove(adUnitId)) {
            MintegralManager.Raise(MintegralManager.onRewardedVideoShownFailedEvent, "video not ready: " + adUnitId);
            return;
        }
        if (MintegralManager.onRewardedVideoShownEvent != null) {
            MintegralManager.onRewardedVideoShownEvent();
        }
        if (MintegralManager.onRewardedVideoClosedEvent != null) {
            MintegralManager.onRewardedVideoClosedEvent(new MintegralManager.MTGRewardData());
        }
    }
}

public static class MintegralManager {
    public class MTGRewardData {
    }

    public static Action<string> onRewardedVideoLoadSuccessEvent;
    public static Action<string> onRewardedVideoFailedEvent;
    public static Action<string> onRewardedVideoShownFailedEvent;
    public static Action onRewardedVideoShownEvent;
    public static Action<MTGRewardData> onRewardedVideoClosedEvent;

    internal static void Raise(Action<string> e, string arg) {
        if (e != null) {
            e(arg);
        }
    }
}
