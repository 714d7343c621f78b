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
        // Each call moves the stored day one further back, since d grows by one every time, and
        // marks it claimed, as a claim on that day would, so a new-day check counts a new day.
        newD = System.DateTime.Now.AddDays(-d++);
        PlayerPrefs.SetInt("HasGotReward", 1);
        PlayerPrefs.SetInt("NowDay", newD.DayOfYear);
        Debug.Log("OneDayLater");
    }
}
