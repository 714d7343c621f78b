/*
 * Runs a daily bonus calendar kept in PlayerPrefs. The stored values are the day of the year of
 * the last claim, the index of the current day in dayList, and flags for today's normal and ad
 * claims. Start first decides whether a new day has begun and moves the index, then wires the ad
 * button, draws the items and hooks up the claim button. A claim saves its flags, lets the day's
 * item animate, fires the reward events, redraws and posts "FreshCheckState". The ad reward is
 * offered only after the normal reward is taken.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    /// <summary>
    /// Chooses what happens after the last day in dayList is reached: start again at the first day,
    /// or keep landing on the last day.
    /// </summary>
    public enum loopType { continueLastDay, restart};
    public loopType dayLoop = loopType.restart;
    [HideInInspector]
    public string NowDay = "NowDay";//存储上次领奖的日期（一年中的第几天）
    [HideInInspector]
    public string DayNumber = "DayNumber";//存储当前领到第几天
    [HideInInspector]
    public string HasGotReward = "HasGotReward";//今天是否领过正常奖励
    [HideInInspector]
    public string HasGotADsReward = "HasGotADsReward";//今天是否领过广告奖励
    //在list中添加 OneDayItem 脚本
    public List<OneDayItem> dayList;
    //领取奖励后，出现立即看额外广告领取额外奖励
    //设置额外奖励
    public RewardWatchAdButton watchAdToGetMoreReward;

    public Button getRewardButton;
    private void Start()
    {
        // The new-day check must run before FreshDayState, because it resets the flags and the
        // index that the drawing reads.
        CheckIsNewDay();

        if (watchAdToGetMoreReward != null)
        {
            // The ad button's click and completion are routed back here, so a finished video
            // claims the ad reward through FinishWatchAd.
            watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;
            watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;
        }

        FreshDayState();

        getRewardButton.onClick.AddListener(OnClickGetRewards);
    }
    /// <summary>
    /// 检查是否第二天（根据当前日期是否改变来判定）
    /// </summary>
    public void CheckIsNewDay()
    {
        int old_day = PlayerPrefs.GetInt(NowDay, 0);
        // Only the day of the year is stored, so a claim on the same date a year later does not
        // count as a new day. The day after a claim is counted once: a later check that day finds
        // the claim flag already reset and changes nothing.
        if (DateTime.Now.DayOfYear != old_day && (HasGot_NomalReward() || DateTime.Now.AddDays(-1).DayOfYear != old_day))
        {
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);
            int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);
            // Here the index is at the last day. restart sets it to -1 so the step below makes it
            // 0. continueLastDay sets it to Count-2 so a consecutive day increments it back to the
            // last day. For example, with 7 days, 6 becomes 5 and then 6 again.
            if (dayNumber == dayList.Count - 1)
            {
                if (dayLoop == loopType.restart)
                {
                    dayNumber = -1;
                    PlayerPrefs.SetInt(DayNumber, dayNumber);
                }
                else if (dayLoop == loopType.continueLastDay)
                {
                    dayNumber = dayList.Count - 2;
                    PlayerPrefs.SetInt(DayNumber, dayNumber);
                }
            }

            // With no index stored, the first new day becomes day 0 whatever the date gap.
            if (dayNumber == -1)//还没有开始任何领奖记录
            {
                dayNumber = 0;
                PlayerPrefs.SetInt(DayNumber, dayNumber);
            }
            else if (DateTime.Now.AddDays(-1).DayOfYear == old_day)
            {
                dayNumber++;
                PlayerPrefs.SetInt(DayNumber, dayNumber);
            }
            else
            {
                dayNumber = 0;
                PlayerPrefs.SetInt(DayNumber, dayNumber);
            }
        }
    }

    /// <summary>
    /// 刷新天Item状态
    /// </summary>
    public void FreshDayState()
    {
        int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);
        Debug.Log("dayNumber_________________________" + dayNumber);
        // Not claimed yet: earlier days look claimed, today is marked, and the claim button shows
        // while the ad button is hidden by zero scale.
        if (!HasGot_NomalReward())
        {
            for (int a = 0; a < dayList.Count; a++)
            {
                if (a < dayNumber)
                {
                    dayList[a].SetToHasGet();
                }
            }
            // dayNumber must be a valid index into dayList, which CheckIsNewDay ensures whenever
            // it runs its new-day branch.
            dayList[dayNumber].SetTodayChoosed();
            watchAdToGetMoreReward.transform.localScale = Vector3.zero;
            getRewardButton.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            // Both rewards taken: today also looks claimed and both buttons are hidden.
            if (HasGot_ADsReward())
            {
                for (int a = 0; a < dayList.Count; a++)
                {
                    if (a <= dayNumber)
                    {
                        dayList[a].SetToHasGet();
                    }
                }
                dayList[dayNumber].SetTodayChoosed();

                watchAdToGetMoreReward.transform.localScale = Vector3.zero;

                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
            // Only the normal reward taken: today offers the ad reward and the ad button replaces
            // the claim button.
            if (!HasGot_ADsReward())
            {
                for (int a = 0; a < dayList.Count; a++)
                {
                    if (a < dayNumber)
                    {
                        dayList[a].SetToHasGet();
                    }
                }
                dayList[dayNumber].SetTodayChoosed();
                dayList[dayNumber].SetWatchAds();

                watchAdToGetMoreReward.transform.localScale = Vector3.one;

                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
        }
    }

    public void OnClickGetRewards()
    {
        // A second click after today's normal claim does nothing.
        if (!HasGot_NomalReward())
        {
            GetRewards();
        }
    }

    /// <summary>
    /// The claimed check happens now and again when the delay ends, so two calls within the delay
    /// claim once.
    /// </summary>
    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!HasGot_NomalReward())
        {
            // Invoke calls the method by name, so renaming DelayOnClickGetRewards breaks this
            // without any compile error.
            Invoke("DelayOnClickGetRewards" , delayTime);
        }
    }

    void DelayOnClickGetRewards()
    {
        OnClickGetRewards();
    }

    /// <summary>
    /// The normal claim's flag and date are saved before the item's animation, so a second click
    /// during it finds today claimed.
    /// </summary>
    public void GetRewards(bool nomalReward = true, bool watchAdsReward = false)
    {
        // The index is read once and captured by the callbacks, so they act on the same item even
        // if the index changes meanwhile.
        int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);
        if (nomalReward)
        {
            PlayerPrefs.SetInt(HasGotReward, 1);
            PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
            this.dayList[dayNumber].GetNomalReward(() =>
            {
                this.dayList[dayNumber].InvokeRewardEvent(nomalReward : true);
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification (this , "FreshCheckState");
            });
        }
        else
        {
            this.dayList[dayNumber].GetADsReward(() =>
            {
                // Only the ad events fire here, because nomalReward is false.
                this.dayList[dayNumber].InvokeRewardEvent(nomalReward : false , watchAdsReward : watchAdsReward);
                // Unlike the normal path, the ad claim's flag and date are saved only inside the
                // callback, after the item's animation.
                PlayerPrefs.SetInt(HasGotADsReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
            });
        }

        
    }

    /// <summary>
    /// 是否领过正常奖励
    /// </summary>
    /// <returns></returns>
    public bool HasGot_NomalReward()
    {
        if (PlayerPrefs.GetInt(HasGotReward) == 0)//PlayerPrefs没找到key则返回0
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// 是否领过广告奖励
    /// </summary>
    /// <returns></returns>
    public bool HasGot_ADsReward()
    {
        if (PlayerPrefs.GetInt(HasGotADsReward) == 0)//PlayerPrefs没找到key则返回0
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 根据当天奖励情况自动选择是否播放视频获取额外奖励
    /// </summary>
    /// <param name="target"></param>
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        // The SDK receives the button itself. Completion reaches FinishWatchAd through the
        // finishWatchAdAction that Start wires up.
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }

    public void FinishWatchAd()
    {
        GetRewards(nomalReward : false, watchAdsReward : true);
    }

    [ContextMenu("查找days")]
    public void SearchDays()
    {
        // Editor menu action that replaces the list with every OneDayItem under this object, in
        // hierarchy order, so the child order sets the day order.
        this.dayList.Clear();
        OneDayItem[] items = this.GetComponentsInChildren<OneDayItem>();
        for (int a = 0; a < items.Length; a++)
        {
            this.dayList.Add(items[a]);
        }
    }
}
