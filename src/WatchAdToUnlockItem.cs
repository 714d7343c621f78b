using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock prompt, one at a time: Buy sends buyMethod to the target, and its ad button sends
/// watchOkMethod once the ad is watched; either closes it.
/// </summary>
public class WatchAdToUnlockItem : MonoBehaviour
{
    public Text infoText;
    public Text priceText;
    public RewardWatchAdButton watchAdButton;

    static WatchAdToUnlockItem singleton;

    GameObject target;
    string buyMethod;
    string watchOkMethod;

    /// <summary>
    /// A prompt already open is replaced.
    /// </summary>
    public static void AddInfo(GameObject target, string text, string price, string buyMethod, string watchOkMethod)
    {
        RemoveSinggleton();
        singleton = ((GameObject)Instantiate(Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
        singleton.target = target;
        singleton.buyMethod = buyMethod;
        singleton.watchOkMethod = watchOkMethod;
        singleton.infoText.text = text;
        singleton.priceText.text = price;
        singleton.watchAdButton.availableActionButton = button => ZallalinSDK.Instance().WatchRewardUnityVideoAd(button);
        singleton.watchAdButton.finishWatchAdAction = singleton.OnWatchOk;
    }

    public static void RemoveSinggleton()
    {
        if (singleton != null)
        {
            Destroy(singleton.gameObject);
        }
        singleton = null;
    }

    public void OnBuy()
    {
        RemoveSinggleton();
        target.SendMessage(buyMethod);
    }

    void OnWatchOk()
    {
        RemoveSinggleton();
        target.SendMessage(watchOkMethod);
    }
}
