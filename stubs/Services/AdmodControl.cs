// Stand-in for the ad network (not rebuilt): loads succeed, an interstitial shows nothing, and a
// rewarded video completes at once and hands its reward to ControlCreate.getAdsRewardVideo_SaveMe,
// the game's only reward callback.
using UnityEngine;

public class AdmodControl
{
    static readonly AdmodControl instance = new AdmodControl();
    public static AdmodControl Instance { get { return instance; } }

    public bool IsVideoAdReady { get; private set; }

    public void LoadInterstitialAd() { }
    public void LoadRewardedVideoAd() { IsVideoAdReady = true; }
    public void ShowInterstitialAd() { Debug.Log("Ad: interstitial shown"); }

    public void ShowRewardedVideoAd()
    {
        if (!IsVideoAdReady) return;
        IsVideoAdReady = false;
        Debug.Log("Ad: rewarded video watched");
        ControlCreate.Instance.getAdsRewardVideo_SaveMe();
    }
}
