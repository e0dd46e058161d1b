/*
 * Wraps the Mintegral rewarded-video SDK in a lazily created singleton, and its private
 * constructor runs Init once. Init starts the SDK, subscribes to its load, show and failure
 * events, and requests the first video. ShowAds stores the caller's callback and plays an ad only
 * when one is loaded. A failure reports Fail, while a shown video reports Success and requests the
 * next ad straight away, so a video is usually loaded before the next ShowAds call.
 */
using UnityEngine;

public class AdsManager {
    private static AdsManager mManager;

    /// <summary>
    /// Holds the last callback given to ShowAds and is never cleared after a result, so a load
    /// failure during a later preload also reports Fail to that callback.
    /// </summary>
    public OnAdsResult onAdsPlay;
    public delegate void OnAdsResult(ResultType type);

    public enum ResultType {
        Start,Success,Fail
    }

    private readonly string rewardedVideoUnitId = "YOUR_AD_UNIT_ID";
    private AdsManager() {
        Init();
    }

    public static AdsManager GetInstance() {
        if (mManager == null) {
            mManager = new AdsManager();
        }
        return mManager;
    }

    public void Init() {
        Mintegral.setConsentStatusInfoType(1);

        Mintegral.initMTGSDK("YOUR_APP_ID", "YOUR_APP_KEY");
        Mintegral.loadRewardedVideoPluginsForAdUnits(new string[] { rewardedVideoUnitId });

        MintegralManager.onRewardedVideoLoadSuccessEvent += (string adUnitId) => {
        };

         MintegralManager.onRewardedVideoClosedEvent += (MintegralManager.MTGRewardData rewardData) => {
         };

        MintegralManager.onRewardedVideoFailedEvent += (string errorMsg) => {
            // 奖励视频加载失败监听:错误信息
            if (onAdsPlay != null) {
                onAdsPlay(ResultType.Fail);
            }
        };

        MintegralManager.onRewardedVideoShownFailedEvent += (string errorMsg) => {
            // 奖励视频播放失败监听:错误信息
            if (onAdsPlay != null) {
                onAdsPlay(ResultType.Fail);
            }
        };

        // Success is sent when the video is shown, not when it is closed; the closed handler above
        // does nothing.
        MintegralManager.onRewardedVideoShownEvent += () => {
            if (onAdsPlay != null) {
                onAdsPlay(ResultType.Success);
            }
            PreloadAd(); //再次加载视频广告
        };
        PreloadAd();
    }

    public void PreloadAd() {
       Mintegral.requestRewardedVideo(rewardedVideoUnitId);
    }

    public void ShowAds(OnAdsResult onAds) {
        this.onAdsPlay = onAds;
        if (Mintegral.isVideoReadyToPlay(rewardedVideoUnitId)) {
            Mintegral.showRewardedVideo(rewardedVideoUnitId, "rewardid", "userId");
        } else {
            onAdsPlay(ResultType.Fail);
        }
    }

    public void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
        }
    }
}
