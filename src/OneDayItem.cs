/*
 * Base for one day in the daily bonus list. It holds the UnityEvents for the normal and ad rewards
 * and gives overridable hooks for the display states and the claims. The base claim methods run
 * their callback at once. A subclass can delay the callback until its animation ends.
 */
using UnityEngine;
using UnityEngine.Events;

public class OneDayItem : MonoBehaviour
{
    [Header("一般奖励内容")]
    public UnityEvent todayReward;

    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;


    public virtual void Init()
    {

    }
    /// <summary>
    /// 获取一般奖励
    /// </summary>
    /// <param name="callBack">结束后做什么</param>
    public virtual void GetNomalReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            // The callback runs synchronously here. Setting it to null only clears the local
            // parameter.
            callBack();
            callBack = null;
        }
    }

    /// <summary>
    /// 获取广告奖励
    /// </summary>
    /// <param name="callBack">结束后做什么</param>
    public virtual void GetADsReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    /// <summary>
    /// 设置此天可看广告（以获取额外奖励）
    /// </summary>
    public virtual void SetWatchAds()
    {

    }

    /// <summary>
    /// 设置为已领取
    /// </summary>
    public virtual void SetToHasGet()
    {

    }

    /// <summary>
    /// 设置成当前天
    /// </summary>
    public virtual void SetTodayChoosed()
    {

    }

    /// <summary>
    /// 领取奖励时被调用的事件
    /// </summary>
    /// <param name="nomalReward">领取了普通奖励</param>
    /// <param name="watchAdsReward">领取了广告奖励</param>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        // The two flags are checked separately, so passing both true fires the normal event first
        // and then the ad event.
        if (nomalReward)
        {
            if (todayReward != null)
            { todayReward.Invoke(); }
        }

        if (watchAdsReward)
        {
            if (watchADsReward != null)
            {
                watchADsReward.Invoke();
            }
        }
    }
}
