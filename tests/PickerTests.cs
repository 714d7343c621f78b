/*
 * Tests the scene picker and the loading scene through the test host, checking the picker's
 * fields, the saved user data, money and the log. Picker hooks Scenes.Build to Host.SceneBuilt
 * before building, and the tests that wait for loadedLevelName to change depend on that hook.
 * Frames advances the game loop, so each assertion checks state at a known frame count. Call order
 * matters: OnLeft and OnRight move nowIndex, and OnBuy and the other buy calls act on whichever
 * scene is then shown.
 */
using System.Collections.Generic;
using System.Linq;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickerTests : GameTest
{
    /// <summary>The picker as the start builds it; scene loads build the loading scene the same way.</summary>
    static _SceneSelect Picker()
    {
        // Each call adds another subscription, so calling Picker twice in one test would attach
        // Scenes.Build twice.
        Host.SceneBuilt += Scenes.Build;
        _SceneSelect select = Scenes.BuildPicker();
        // The one frame before returning is needed for the start-up state the tests read, such as
        // nowButton and the button positions.
        Frames(1);
        return select;
    }

    /// <summary>
    /// Reads the saved current scene, which the picker updates as the selection moves and scenes
    /// unlock.
    /// </summary>
    static string NowScene { get { return Main.Sington().GetUserData().nowScene; } }

    /// <summary>
    /// Icons come back in hierarchy order, and the tests compare that order to level numbers.
    /// </summary>
    static LevelIcon[] Icons(_SceneSelect select) { return select.levelSelect.maker.panel.GetComponentsInChildren<LevelIcon>(); }

    [Fact]
    public void StartChoosesAnUnlockedSceneAndShowsItsLevels()
    {
        _SceneSelect s = Picker();
        // Each sample is taken before its frame advances, so the first value is the scale right
        // after Picker returns. The expected 0, 0, 0.33, 0.67, 1, 1 means two frames at zero, a
        // three-frame grow, then holding at 1. Values are rounded to two places to absorb float
        // steps.
        float[] scales = Enumerable.Range(0, 6).Select(i => { float x = s.levels.transform.localScale.x; Frames(1); return x; }).ToArray();
        Assert.Equal(new[] { 0, 0, 0.33, 0.67, 1, 1 }, scales.Select(x => System.Math.Round(x, 2)));
        Assert.Equal("scene1", s.nowButton.data.Key);
        Assert.Equal("scene1", NowScene);
        // Only the first button's outline is on, marking the selected scene.
        Assert.Equal(new[] { true, false, false }, s.sceneList.Select(b => b.GetComponent<_SceneButton>().outLine.enabled));
        Near(s.FrontPosition, s.sceneList[0].transform.localPosition);
        Near(s.RightPosition, s.sceneList[1].transform.localPosition);
        Near(s.LeftPosition, s.sceneList[2].transform.localPosition);
        Assert.True(s.levels.activeSelf);
        Assert.False(s.buyUnlock.activeSelf);
    }

    [Fact]
    public void LeftAndRightWrapAndShowALockedScenesPrices()
    {
        _SceneSelect s = Picker();
        // OnLeft from index 0 wraps to the last index, 2 (scene3). That scene is locked, so its
        // levels hide and the buy panel shows the coin price and the watch-ad button.
        s.OnLeft();
        Assert.Equal(2, s.nowIndex);
        Assert.Equal("scene3", NowScene);
        Assert.False(s.levels.activeSelf);
        Assert.True(s.buyUnlock.activeSelf);
        Assert.Equal("2000", s.needCoin.text);
        Assert.True(s.WatchADsReward.gameObject.activeSelf);
        // OnRight from 2 wraps back to 0. A second OnRight reaches index 1 (scene2), which offers
        // coin and real-money prices but no ad option.
        s.OnRight();
        Assert.Equal(0, s.nowIndex);
        s.OnRight();
        Assert.Equal("300", s.needCoin.text);
        Assert.Equal("$0.99", s.needMoney.text);
        Assert.False(s.WatchADsReward.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingWithEnoughCashUnlocksAndShowsTheLevels()
    {
        _SceneSelect s = Picker();
        s.OnRight();
        s.OnBuy();
        Frames(1);
        // Money starts at 500, as the failed buy below shows, and scene2 costs 300, so 500 - 300 =
        // 200.
        Assert.Equal(200, Money);
        Assert.True(s.nowButton.data.isunlcok);
        Assert.True(s.levels.activeSelf);
        // Scene2's levels continue the numbering after scene1's 1 to 3.
        Assert.Equal(new[] { 4, 5 }, Icons(s).Select(i => i.level));
        Assert.Contains("Sound: Buy", log.ToString());
    }

    [Fact]
    public void BuyingWithTooLittleCashOffersTheShop()
    {
        _SceneSelect s = Picker();
        s.OnLeft();
        // Scene3 costs 2000, more than the 500 held, so money stays and a prompt offers the shop
        // instead.
        s.OnBuy();
        Assert.Equal(500, Money);
        Assert.False(s.nowButton.data.isunlcok);
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Object.FindObjectOfType<InfoWindowsCtrl>().infoText.text);
        Press("Yes");
        Assert.Same(WidgetManager.Instance.GetWidget(WidgetName.popShopInMenu), WidgetManager.Instance.topofStack);
    }

    [Fact]
    public void RealMoneyIsBilledUnpaidAndOnlyThePaidCallbackUnlocks()
    {
        _SceneSelect s = Picker();
        s.OnRight();
        s.OnBuyByRealMoney();
        Frames(1);
        // The billing request alone is logged as not paid and leaves the scene locked.
        Assert.Contains("Billing unlock_scene2: not paid", log.ToString());
        Assert.False(s.nowButton.data.isunlcok);
        // Calling the paid callback directly is what unlocks the scene, shows its levels and saves
        // scene2 as current.
        s.BuySucceeded();
        Assert.True(s.nowButton.data.isunlcok);
        Assert.True(s.levels.activeSelf);
        Assert.Equal("scene2", NowScene);
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
    }

    [Fact]
    public void WatchingAnAdUnlocksAWatchAdScene()
    {
        _SceneSelect s = Picker();
        s.OnLeft();
        Frames(1);
        // The ad button belongs to scene3's buy panel, which OnLeft shows. A finished watch
        // unlocks the scene the same way a purchase does.
        s.WatchADsReward.OnClickWatchVideo();
        Assert.True(s.nowButton.data.isunlcok);
        Assert.True(s.levels.activeSelf);
        Assert.Equal("scene3", NowScene);
    }

    [Fact]
    public void LevelListShowsTheScenesLevelsStarsAndLocks()
    {
        _SceneSelect s = Picker();
        Frames(1);
        LevelIcon[] icons = Icons(s);
        Assert.Equal(new[] { 1, 2, 3 }, icons.Select(i => i.level));
        Assert.Equal("2", icons[1].levelText.text);
        // Level 3 is locked, while levels 1 and 2 are open.
        Assert.Equal(new[] { false, false, true }, icons.Select(i => i.islock));
        Sprite light = icons[0].lightStar, dark = icons[0].darkStar;
        // Level 2 has one star, so the first star is light and the rest dark. The light and dark
        // sprites are taken from level 1's icon.
        Assert.Equal(new[] { light, dark, dark }, icons[1].stars.Select(star => star.sprite));
        // In the debug version, refreshing rebuilds the same three icons with none locked.
        s.levelSelect.isDebugVersion = true;
        s.levelSelect.freshLevels();
        Frames(1);
        icons = Icons(s);
        Assert.Equal(3, icons.Length);
        Assert.All(icons, i => Assert.False(i.islock));
    }

    [Fact]
    public void PageDotsAreBuiltAfterTheDelayAndLightTheNowPage()
    {
        // Builds a two-page selector set to page 1, and a dot row bound to it with star sprites as
        // the chosen and unchosen images.
        SelectType1 pages = Make("Pages").AddComponent<SelectType1>();
        pages.pages.Add(Make("Page1"));
        pages.pages.Add(Make("Page2"));
        pages.nowPage = 1;
        PagePoint1 dots = Make("Dots").AddComponent<PagePoint1>();
        dots.selector = pages;
        dots.choosePoint = Resources.Load<Sprite>("Icon/star_light");
        dots.noChoosePoint = Resources.Load<Sprite>("Icon/star_dark");
        // At 0.05 s per frame, 0.05 s in there are still no dots, and by 0.2 s they exist.
        Frames(1, 0.05f);
        Assert.Empty(dots.points);
        Frames(3, 0.05f);
        Assert.Equal(new[] { dots.noChoosePoint, dots.choosePoint }, dots.points.Select(p => p.sprite));
        // The second dot sits 10 units along x.
        Assert.Equal(10, dots.points[1].rectTransform.anchoredPosition.x);
        // Calling Creat again leaves the count at two rather than adding dots.
        dots.Creat();
        Assert.Equal(2, dots.points.Count);
    }

    [Fact]
    public void AnUnlockedLevelIsPlayedThroughTheLoadingScene()
    {
        _SceneSelect s = Picker();
        LevelIcon[] icons = Icons(s);
        // Icon 3 is locked, so the click only plays the click sound, and no scene loads even after
        // 20 frames.
        icons[2].OnClick();
        Frames(20);
        Assert.Equal("", Application.loadedLevelName);
        Assert.Contains("Sound: Menu_Click01", log.ToString());
        // An open level saves nowlevel and logs the play event before the Loading scene appears 12
        // frames later.
        icons[1].OnClick();
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Assert.Contains("Analytics: PlayLevel Level2 money 0", log.ToString());
        Frames(12);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void AsyncLoadingShowsTheInterstitialAndTheFillFollowsProgress()
    {
        Host.SceneBuilt += Scenes.Build;
        // The slowed time scale is set before loading so the test can see it restored to 1.
        TimeManager.scale = 0.5f;
        Loading.LoadScene("ingame", "Loading", true);
        Frames(12);
        Image fill = Object.FindObjectOfType<Loading>()._fillImage;
        Frames(1);
        Assert.Equal(1f, TimeManager.scale);
        Frames(5);
        Assert.Contains("Interstitial ad", log.ToString());
        // Waits at most 40 frames for the switch to ingame. The fill then stands at 0.9.
        for (int i = 0; i < 40 && Application.loadedLevelName == "Loading"; i++) Frames(1);
        Assert.Equal(0.9f, fill.fillAmount);
        Assert.Equal("ingame", Application.loadedLevelName);
    }

    [Fact]
    public void TimedLoadingSpendsTheDelaysThenKeepTimeThenChangesSceneOnce()
    {
        List<string> loads = new List<string>();
        // Records built scene names instead of building scenes, so the test can count how many
        // loads happen.
        Host.SceneBuilt += loads.Add;
        // The object is created inactive so fields and statics are set before activation starts
        // the component.
        GameObject g = Make("Loading", null, false);
        Loading loading = g.AddComponent<Loading>();
        loading.isAsync = false;
        loading.keepTime = 1;
        Loading.loadName = "Garage";
        Loading.isShowAds = true;
        g.SetActive(true);
        // After 9 frames the ad has shown and value is still 0. Six frames later value is partway,
        // and after 20 more exactly one Garage load has happened.
        Frames(9);
        Assert.Contains("Interstitial ad", log.ToString());
        Assert.Equal(0, loading.value);
        Frames(6);
        Assert.InRange(loading.value, 0.2f, 0.8f);
        Frames(20);
        Assert.Equal(new[] { "Garage" }, loads);
    }

    [Fact]
    public void BackGoesToTheGarageThroughLoading()
    {
        _SceneSelect s = Picker();
        s.OnBack();
        Assert.Equal("Garage", Loading.loadName);
        // Clearing loadName between the calls proves that levelSelect.Back sets it by itself.
        Loading.loadName = null;
        s.levelSelect.Back();
        Assert.Equal("Garage", Loading.loadName);
        Frames(12);
        Assert.Equal("Loading", Application.loadedLevelName);
        Frames(30);
        Assert.Equal("Garage", Application.loadedLevelName);
    }
}
