/*
 * Tests the widget stack, the pop and back buttons, panel pooling, tween triggers, notifications
 * and the two prompt windows. Manager builds the manager inactive, registers four panels by prefab
 * path, pools only the settings panel, and then activates it so the registrations exist before its
 * start-up. Click calls a Button's pointer-click handler directly with no event data. Tween checks
 * read localScale four frames later: 1 after a show and 0 after a hide.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest
{
    /// <summary>
    /// Matched by index with the prefab paths in Manager, so the two arrays must stay in the same
    /// order.
    /// </summary>
    static readonly WidgetName[] Panels = { WidgetName.DailyPanel_W, WidgetName.SettingPanel_W, WidgetName.popShopInGame, WidgetName.popShopInMenu };

    static WidgetManager Manager()
    {
        // The manager is created inactive so widgetDatas is filled before the component starts.
        GameObject g = Make("WidgetManager", null, false);
        WidgetManager m = g.AddComponent<WidgetManager>();
        string[] prefabs = { "popDailtPanel_W", "popSettingPanel_W", "popShopInGame_W", "popShopInMenu_W" };
        for (int i = 0; i < Panels.Length; i++)
            m.widgetDatas.Add(new WidgetData { Id = Panels[i], perfabPath = prefabs[i], PoolOnLoad = Panels[i] == WidgetName.SettingPanel_W });
        g.SetActive(true);
        return m;
    }

    static popButton PopButton(WidgetName target)
    {
        GameObject g = Make("Pop");
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        popButton pop = g.AddComponent<popButton>();
        pop._tWidgetType = target;
        return pop;
    }

    static void Click(Component c) { c.GetComponent<Button>().OnPointerClick(null); }

    [Fact]
    public void PopButtonPushesItsWidgetAndHidesItWhenOnTop()
    {
        WidgetManager m = Manager();
        popButton pop = PopButton(WidgetName.popShopInMenu);
        // Counts how often the button raises its show and normal events.
        int shown = 0, normal = 0;
        pop.btnShow.AddListener(() => shown++);
        pop.btnNormal.AddListener(() => normal++);
        Frames(1);
        // The first click pushes the shop on top. The second, with the shop on top, pops it,
        // leaving the stack empty with one show and one normal event.
        Click(pop);
        Widget shop = m.GetWidget(WidgetName.popShopInMenu);
        Assert.Same(shop, m.topofStack);
        Assert.True(shop.gameObject.activeSelf);
        Click(pop);
        Assert.Equal(0, m.nowStackSize);
        Assert.Equal(1, shown);
        Assert.Equal(1, normal);
        // Four frames let the hide finish before the panel is found inactive.
        Frames(4);
        Assert.False(shop.gameObject.activeSelf);

        popButton remove = PopButton(WidgetName.popShopInGame);
        // The remove button stays white until the always-close call runs, and the next frame greys
        // it to 0.5.
        remove.isRemoveButton = true;
        Frames(1);
        Assert.Equal(Color.white, remove.GetComponent<Image>().color);
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        Frames(1);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), remove.GetComponent<Image>().color);
        // Pushing the shop again and then clicking remove twice leaves the stack empty.
        Click(pop);
        Click(remove);
        Click(remove);
        Assert.Equal(0, m.nowStackSize);
    }

    [Fact]
    public void BackButtonsCloseTheTopOrGoBackOnAnEmptyStack()
    {
        WidgetManager m = Manager();
        Button mainBack = Make("MainBack").AddComponent<Button>();
        mainBack.gameObject.AddComponent<MainBackButton>().backButton = mainBack;
        Button newBack = Make("NewBack").AddComponent<Button>();
        int back = 0;
        newBack.gameObject.AddComponent<newBackButton>().backNormalEvent.AddListener(() => back++);
        Frames(1);
        // With two panels pushed, the main back button closes the top one (2 to 1) and the new
        // back button closes the other (1 to 0).
        m.Push(WidgetName.DailyPanel_W, true, false, false, false);
        m.Push(WidgetName.popShopInMenu, true, false, false, false);
        Click(mainBack);
        Assert.Equal(1, m.nowStackSize);
        Click(newBack);
        Assert.Equal(0, m.nowStackSize);
        // On an empty stack the main back button logs its return message, and the new back button
        // raises backNormalEvent once.
        Click(mainBack);
        Assert.Contains("Back To Cover!!", log.ToString());
        Click(newBack);
        Assert.Equal(1, back);
    }

    [Fact]
    public void PanelsArePooledOrPushedFromTheirPrefabsAndPlayNamedTweens()
    {
        // The button is made before the manager, and the last assertion expects the in-menu shop
        // to hold it as settingButton.
        popButton settings = PopButton(WidgetName.SettingPanel_W);
        WidgetManager m = Manager();
        // The pooled settings panel is the manager's first child and starts inactive.
        GameObject pooled = m.transform.GetChild(0).gameObject;
        Assert.False(pooled.activeSelf);
        Assert.Same(pooled.GetComponent<popSettingPanel_W>(), m.GetWidget(WidgetName.SettingPanel_W));
        UITween coins = Make("Coins").AddComponent<UITween>();
        coins.tweenName = "coins";
        foreach (WidgetName id in Panels)
        {
            m.Push(id, true, false, false, false);
            Assert.Same(m.transform, m.topofStack.transform.parent);
            // The daily panel answers to the _onDaily prefix and the others to within. Each runs
            // Hide and then Show on the coins tween.
            string prefix = id == WidgetName.DailyPanel_W ? "_onDaily" : "within";
            foreach (string verb in new[] { "Hide", "Show" })
            {
                m.topofStack.SendMessage(prefix + verb, "coins");
                Frames(4);
                Assert.Equal(verb == "Show" ? 1 : 0, coins.transform.localScale.x);
            }
        }
        // All four pushes stay on the stack, so its size is 4.
        Assert.Equal(4, m.nowStackSize);
        Assert.Same(settings, ((popShopInMenu_W)m.topofStack).settingButton);
    }

    [Fact]
    public void TriggerPlaysTweensOnTheEventItsTypeNames()
    {
        UITween tween = Make("Tween").AddComponent<UITween>();
        tween.tweenName = "a";
        UITBtnTrigger trigger = Make("Trigger").AddComponent<UITBtnTrigger>();
        // With type OnDown and useShow false, click and up leave the scale at 1. Down then hides
        // the tween to 0, and once useShow is true, down shows it again.
        trigger.type = UITBtnTrigger.UITweenButtonEventType.OnDown;
        trigger.ids = new[] { "a" };
        trigger.useShow = false;
        trigger.OnPointerClick(null);
        trigger.OnPointerUp(null);
        Frames(4);
        Assert.Equal(Vector3.one, tween.transform.localScale);
        trigger.OnPointerDown(null);
        Frames(4);
        Assert.Equal(Vector3.zero, tween.transform.localScale);
        trigger.useShow = true;
        trigger.OnPointerDown(null);
        Frames(4);
        Assert.Equal(Vector3.one, tween.transform.localScale);
    }

    [Fact]
    public void StackMovesARepeatToTheTopAndIgnoresAnEmptyHide()
    {
        WidgetManager m = Manager();
        // Hiding on an empty stack does nothing.
        m.HideLastOne(true);
        Assert.Equal(0, m.nowStackSize);
        m.Push(WidgetName.DailyPanel_W, false, false, false, false);
        m.Push(WidgetName.popShopInMenu, false, false, false, false);
        // Pushing the daily panel again moves it to the top instead of adding it, so the size
        // stays 2.
        m.Push(WidgetName.DailyPanel_W, false, false, false, false);
        Assert.Equal(2, m.nowStackSize);
        // Hiding the top deactivates the daily panel and leaves the shop on top.
        m.HideLastOne(false);
        Assert.False(m.GetWidget(WidgetName.DailyPanel_W).gameObject.activeSelf);
        Assert.Same(m.GetWidget(WidgetName.popShopInMenu), m.topofStack);
    }

    [Fact]
    public void NotificationsReachLiveObserversWithTheNote()
    {
        Recorder live = Recorder.Observe("ParkComplete");
        Recorder dead = Recorder.Observe("ParkComplete");
        // The second observer is destroyed before the post, so only the live one records the note
        // with its sender and name.
        Object.DestroyImmediate(dead.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(live, "ParkComplete");
        NotificationCenter.Notification note = (NotificationCenter.Notification)live.heard[0];
        Assert.Same(live, note.sender);
        Assert.Equal("ParkComplete", note.name);
        Assert.Empty(dead.heard);
    }

    [Fact]
    public void InfoWindowAnswersSendTheirMethodsAndClose()
    {
        Recorder target = Make("Target").AddComponent<Recorder>();
        InfoWindowsCtrl.AddInfo(target.gameObject, "Sure?", "Yes", false, "No");
        InfoWindowsCtrl info = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("Sure?", info.infoText.text);
        // The No answer sends its method name to the target and closes the window.
        Click(info.noButton.transform);
        Frames(1);
        Assert.Null(Object.FindObjectOfType<InfoWindowsCtrl>());
        // With the flag true the No button is hidden, and the Yes answer has an empty method, so
        // the target ends up having heard only No.
        InfoWindowsCtrl.AddInfo(target.gameObject, "Ok", string.Empty, true, string.Empty);
        Assert.False(Object.FindObjectOfType<InfoWindowsCtrl>().noButton.activeSelf);
        Click(GameObject.Find("Yes").transform);
        Frames(1);
        Assert.Null(Object.FindObjectOfType<InfoWindowsCtrl>());
        Assert.Equal(new object[] { "No" }, target.heard);
    }

    [Fact]
    public void UnlockPromptIsOneAtATimeAndAnswersBuyOrWatch()
    {
        Recorder target = Make("Target").AddComponent<Recorder>();
        WatchAdToUnlockItem.AddInfo(target.gameObject, "Unlock?", "200", "Yes", "No");
        // The second prompt replaces the first, so exactly one remains, showing the second
        // prompt's text and price.
        WatchAdToUnlockItem.AddInfo(target.gameObject, "Unlock this?", "300", "Yes", "No");
        Frames(1);
        WatchAdToUnlockItem prompt = Assert.Single(Object.FindObjectsOfType<WatchAdToUnlockItem>());
        Assert.Equal("Unlock this?", prompt.infoText.text);
        Assert.Equal("300", prompt.priceText.text);
        Click(GameObject.Find("Buy").transform);
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<WatchAdToUnlockItem>());
        WatchAdToUnlockItem.AddInfo(target.gameObject, "Unlock?", "200", "Yes", "No");
        Frames(1);
        Click(Object.FindObjectOfType<RewardWatchAdButton>());
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<WatchAdToUnlockItem>());
        // Buy sent the yes method and the watch-ad button sent the no method, each closing its
        // prompt.
        Assert.Equal(new object[] { "Yes", "No" }, target.heard);
    }
}
