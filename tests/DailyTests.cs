/*
 * Drives the daily bonus through its opener and through direct calls. It checks which days show as
 * claimed or as Today, how the stored day counter moves between sessions, when coins are paid and
 * how the claim and ad buttons swap. Two more tests build a coin reward panel and an ad button by
 * hand, setting their fields before activation. Day progress lives in the PlayerPrefs keys
 * DayNumber, NowDay and HasGotReward, and money is read from the shared user data, which starts at
 * 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

public class DailyTests : GameTest
{
    /// <summary>
    /// The control is looked up by type after one frame, so this returns whatever control the
    /// opener produced; the day and button tests all start from it.
    /// </summary>
    static DailyBonusControl Open()
    {
        Make("Example").AddComponent<DailyBonusExample>().OnOpen();
        Frames(1);
        return Object.FindObjectOfType<DailyBonusControl>();
    }

    /// <summary>
    /// The cast throws if that entry is not a CoinItem.
    /// </summary>
    static CoinItem Day(DailyBonusControl c, int i) { return (CoinItem)c.dayList[i]; }

    [Fact]
    public void OpeningShowsTodayJoinsTheClaimButtonAndSearchFindsTheDays()
    {
        // Day 0 was claimed yesterday, so opening today should move on to day 1 and leave it
        // unclaimed; claiming it then pays 200, taking 500 to 700.
        PlayerPrefs.SetInt("DayNumber", 0);
        PlayerPrefs.SetInt("NowDay", DateTime.Now.AddDays(-1).DayOfYear);
        PlayerPrefs.SetInt("HasGotReward", 1);
        DailyBonusControl c = Open();
        Assert.True(Day(c, 0).hasGotRewardShow.activeSelf);
        Assert.False(Day(c, 1).hasGotRewardShow.activeSelf);
        Assert.Equal("Today", Day(c, 1).dayText.text);
        Assert.Equal(Vector3.one, c.getRewardButton.transform.localScale);
        Assert.Equal(Vector3.zero, c.watchAdToGetMoreReward.transform.localScale);
        c.getRewardButton.OnPointerClick(null);
        Frames(10);
        Assert.Equal(700, Money);
        // Emptying the list first shows that SearchDays refills it from the scene, in Day1, Day2,
        // Day3 order.
        c.dayList.Clear();
        c.SearchDays();
        Assert.Equal(new[] { "Day1", "Day2", "Day3" }, c.dayList.Select(d => d.name));
    }

    [Fact]
    public void DayRules()
    {
        DailyBonusControl c = Open();
        int today = DateTime.Now.DayOfYear;
        // Each case writes the three keys, runs the new-day check twice and returns the stored
        // day; the second run shows that a check on the same day does not advance again.
        Func<int, int, DailyBonusControl.loopType, int> check = (day, last, loop) =>
        {
            PlayerPrefs.SetInt("DayNumber", day);
            PlayerPrefs.SetInt("NowDay", last);
            PlayerPrefs.SetInt("HasGotReward", 1);
            c.dayLoop = loop;
            c.CheckIsNewDay();
            c.CheckIsNewDay();
            return PlayerPrefs.GetInt("DayNumber");
        };
        int yesterday = DateTime.Now.AddDays(-1).DayOfYear;
        // Expected results: yesterday moves day 0 to 1; a three-day gap resets day 1 to 0;
        // yesterday after day 2 wraps to 0 with restart but stays at 2 with continueLastDay; today
        // leaves day 1 unchanged.
        Assert.Equal(1, check(0, yesterday, DailyBonusControl.loopType.restart));
        Assert.Equal(0, check(1, DateTime.Now.AddDays(-3).DayOfYear, DailyBonusControl.loopType.restart));
        Assert.Equal(0, check(2, yesterday, DailyBonusControl.loopType.restart));
        Assert.Equal(2, check(2, yesterday, DailyBonusControl.loopType.continueLastDay));
        Assert.Equal(1, check(1, today, DailyBonusControl.loopType.restart));
        // The last case kept HasGotReward at 1 on the same day, so today's reward counts as taken.
        Assert.True(c.HasGot_NomalReward());
        DailyBonusExample example = Make("Example").AddComponent<DailyBonusExample>();
        // Two calls move NowDay from today back to yesterday, so the next check advances day 1 to
        // 2.
        example.OneDayLater();
        example.OneDayLater();
        Assert.Equal(yesterday, PlayerPrefs.GetInt("NowDay"));
        c.CheckIsNewDay();
        Assert.Equal(2, PlayerPrefs.GetInt("DayNumber"));
    }

    [Fact]
    public void ClaimingPaysAfterTheTweenOnceADay()
    {
        DailyBonusControl c = Open();
        Recorder fresh = Recorder.Observe("FreshCheckState");
        // The second delayed call must not pay again: after 0.5 s nothing is paid, and after 0.8 s
        // exactly 100 is paid, once.
        c.OnClickGetRewards_Delay(0.2f);
        c.OnClickGetRewards_Delay(0.2f);
        Frames(5);
        Assert.Equal(500, Money);
        Frames(3);
        Assert.Equal(600, Money);
        Assert.Contains("Sound: Buy", log.ToString());
        Assert.True(c.HasGot_NomalReward());
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("NowDay"));
        Assert.Equal(Vector3.one, c.watchAdToGetMoreReward.transform.localScale);
        Assert.Equal(Vector3.zero, c.getRewardButton.transform.localScale);
        // FreshCheckState is posted exactly once for the claim.
        Assert.Equal(new object[] { "FreshCheckState" }, fresh.heard);
        // Once the reward is claimed, neither the direct nor the delayed claim pays anything more
        // that day.
        c.OnClickGetRewards();
        c.OnClickGetRewards_Delay(0.1f);
        Frames(10);
        Assert.Equal(600, Money);
    }

    [Fact]
    public void TheAdButtonGivesTheExtraRewardThenBothAreTaken()
    {
        DailyBonusControl c = Open();
        // The plain claim pays 100; the ad click then adds 200 more, reaching 800, because the ad
        // completes at once.
        c.OnClickGetRewards();
        Frames(6);
        c.watchAdToGetMoreReward.GetComponent<Button>().OnPointerClick(null);
        Frames(6);
        Assert.Equal(800, Money);
        Assert.True(c.HasGot_ADsReward());
        // Both scales are expected to be zero, so neither button remains on screen.
        Assert.Equal(Vector3.zero, c.watchAdToGetMoreReward.transform.localScale + c.getRewardButton.transform.localScale);
        Assert.True(Day(c, 0).hasGotRewardShow.activeSelf);
    }

    [Fact]
    public void CoinRewardAddsTheListedAmountsCountingUpOrTheArgument()
    {
        // Built inactive so every field is set before the component first runs.
        GameObject g = Make("Reward", null, false);
        RewardResponses r = g.AddComponent<RewardResponses>();
        foreach (string amount in new[] { "100", "50" })
        {
            Text text = Make("Amount").AddComponent<Text>();
            text.text = amount;
            r.DesiredMoneyList.Add(text);
        }
        // With a multiple of 2 each listed amount gains twice itself, so 100 shows 300 and 50
        // shows 150. The money gains 150 × 2 = 300, going from 500 to 800.
        r.rewardMultiple = 2;
        r.needAnimate = true;
        r.isCompleteDisactived = true;
        r.TargetText = Make("Target").AddComponent<Text>();
        r.TargetText.text = "0";
        r.MoneyImage = Make("Coin");
        g.SetActive(true);
        Frames(1);
        r.CoinReward(0);
        Assert.Equal(800, Money);
        Assert.True(r.MoneyImage.activeSelf);
        // After 1.3 s the count-up has finished and the coin image is hidden. Because
        // isCompleteDisactived is set, the panel's object is also deactivated.
        Frames(13);
        Assert.Equal(new[] { "300", "150" }, r.DesiredMoneyList.Select(t => t.text));
        Assert.Equal("300", r.TargetText.text);
        Assert.False(r.MoneyImage.activeSelf);
        Assert.False(g.activeSelf);
        r.needAnimate = false;
        // With 0.25 and no animation, 150 becomes 150 + 37.5, shown as 187. The money gains 112,
        // that is 450 × 0.25 with the fraction dropped. The later 40 then brings it to 952, so
        // with an empty list the argument is added as given.
        r.rewardMultiple = 0.25f;
        r.CoinReward(0);
        Assert.Equal("187", r.DesiredMoneyList[1].text);
        r.DesiredMoneyList.Clear();
        r.CoinReward(40);
        Assert.Equal(952, Money);
    }

    [Fact]
    public void AdButtonFollowsReadinessAndRunsItsCallbacks()
    {
        // Inactive until its text, image, sprites and callbacks are assigned.
        GameObject g = Make("Ad", null, false);
        RewardWatchAdButton b = g.AddComponent<RewardWatchAdButton>();
        b.adStateAvailableText = Make("Available").AddComponent<Text>();
        b.adStateImage = g.AddComponent<Image>();
        b.availableSprite = Resources.Load<Sprite>("Icon/star_light");
        b.noAvailableSprite = Resources.Load<Sprite>("Icon/star_dark");
        List<string> calls = new List<string>();
        b.availableActionButton = button => calls.Add("available");
        b.noAvailableAction = () => calls.Add("none");
        b.finishWatchAdAction = () => calls.Add("finish");
        g.SetActive(true);
        Frames(1);
        Assert.True(b.adStateAvailableText.gameObject.activeSelf);
        Assert.Same(b.availableSprite, b.adStateImage.sprite);
        // While the video is ready, the click runs only the available action.
        b.OnClickWatchVideo();
        // This flag lives on the shared SDK instance; the next frame switches the text and sprite
        // to the unavailable state.
        ZallalinSDK.Instance().rewardVideoReady = false;
        Frames(1);
        Assert.False(b.adStateAvailableText.gameObject.activeSelf);
        Assert.Same(b.noAvailableSprite, b.adStateImage.sprite);
        // Now the click runs the no-available action and shows a connection message in an info
        // window.
        b.OnClickWatchVideo();
        Assert.Equal("Please check your internet connection", Object.FindObjectOfType<InfoWindowsCtrl>().infoText.text);
        b.OnUnityVideoAdCompleted();
        // finish comes only from the completion call the test makes directly.
        Assert.Equal(new[] { "available", "none", "finish" }, calls);
    }
}
