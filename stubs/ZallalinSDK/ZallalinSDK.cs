// Stand-in for ZallalinSDK, the ads and billing service: ads are ready and complete at once with no video; billing always answers unpaid.
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance;

    public bool isAdmobInterstitialOpen = true;

    /// <summary>Whether a rewarded video is ready; only a test's own call changes it.</summary>
    public bool rewardVideoReady = true;

    public static ZallalinSDK Instance()
    {
        if (instance == null) instance = new ZallalinSDK();
        return instance;
    }

    internal static void Clear() { instance = null; }

    public bool IsRewardUnityVideoAdReady() { return rewardVideoReady; }

    public void WatchRewardUnityVideoAd(ZallalinComponent target)
    {
        Debug.Log("Rewarded video watched");
        target.OnUnityVideoAdCompleted();
    }

    /// <summary>Unpaid: BuySucceeded is never called from here.</summary>
    public void BillItem(ZallalinComponent target, string paykey)
    {
        Debug.Log("Billing " + paykey + ": not paid");
    }

    public void CloseAdMobeInterstitialAllTheTime() { isAdmobInterstitialOpen = false; }

    public void ShowInterstisialAdmob(string id)
    {
        if (isAdmobInterstitialOpen) Debug.Log("Interstitial ad " + id);
    }
}

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }

    public virtual void OnUnityVideoAdCompleted() { }
}
