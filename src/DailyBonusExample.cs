using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusExample : MonoBehaviour
{
    public int d;
    public void OnOpen()
    {
        Instantiate(Resources.Load("DailyBonusCanvas"));
    }

    public void OneDayLater()
    {
        System.DateTime newD;
        // Each call moves the stored day one further back, since d grows by one every time, so a
        // new-day check finds a changed date.
        newD = System.DateTime.Now.AddDays(-d++);
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", newD.DayOfYear);
        Debug.Log("OneDayLater");
    }
}
