// The host's part of the start: builds the objects that the scene picker's and the loading scene would hold (scenes are not written).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public static class Scenes
{
    /// <summary>Joined to Host.SceneBuilt: builds the named scene's objects.</summary>
    public static void Build(string scene)
    {
        // Any other scene name builds nothing.
        if (scene == "SceneSelect") BuildPicker();
        if (scene == "Loading") BuildLoading();
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>The objects are made inactive and woken once their fields are set, as a scene load does.</summary>
    public static _SceneSelect BuildPicker()
    {
        Main.Sington();
        GameObject root = new GameObject("SceneSelect");
        // The root starts inactive, so the components added under it do not wake until every field
        // below has been set.
        root.SetActive(false);

        // Both widget records are in the list before the manager wakes: SettingPanel_W is loaded
        // at wake because it is marked PoolOnLoad, and popShopInMenu waits for its first
        // GetWidget.
        WidgetManager widgets = Make("WidgetManager", root).AddComponent<WidgetManager>();
        widgets.widgetDatas.Add(new WidgetData { Id = WidgetName.popShopInMenu, perfabPath = "popShopInMenu_W" });
        widgets.widgetDatas.Add(new WidgetData { Id = WidgetName.SettingPanel_W, perfabPath = "popSettingPanel_W", PoolOnLoad = true });

        _SceneSelect select = root.AddComponent<_SceneSelect>();
        select.sceneList = new List<GameObject>();
        // Three scene buttons, Scene1 to Scene3, are made, each with an Outline child whose Image
        // becomes the button's highlight.
        for (int i = 1; i <= 3; i++)
        {
            GameObject button = Make("Scene" + i, root);
            button.AddComponent<_SceneButton>().outLine = Make("Outline", button).AddComponent<Image>();
            select.sceneList.Add(button);
        }
        // The front slot sits at the origin at full size, the side slots sit 300 units left and
        // right at 0.7, and the back slot sits 100 units up at 0.5.
        select.FrontPosition = new Vector3(0, 0, 0);
        select.FrontScale = Vector3.one;
        select.LeftPosition = new Vector3(-300, 0, 0);
        select.LeftScale = Vector3.one * 0.7f;
        select.RightPosition = new Vector3(300, 0, 0);
        select.RightScale = Vector3.one * 0.7f;
        select.BackPosition = new Vector3(0, 100, 0);
        select.BackScale = Vector3.one * 0.5f;

        select.levels = Make("Levels", root);
        // The tween takes the name of WidgetName.levelSelect, so ShowTween and HideTween called
        // with that name reach the level list.
        select.levels.AddComponent<SpecialTween>().tweenName = WidgetName.levelSelect.ToString();
        select.levelSelect = select.levels.AddComponent<LevelSelect>();
        select.levelSelect.maker = select.levels.AddComponent<LevelListMaker>();
        select.levelSelect.maker.panel = Make("Icons", select.levels).transform;
        // The template is built once under Levels, and MakeList deactivates it and clones it once
        // per level under Icons.
        select.levelSelect.maker.iconTemplate = BuildLevelIcon(select.levels);
        select.levelSelect.pageSelect = Make("Pages", select.levels).AddComponent<SelectType1>();

        select.buyUnlock = Make("UnlockPanel", root);
        // The unlock panel's tween is named UnlockBuy, which lets it be shown and hidden by that
        // name.
        select.buyUnlock.AddComponent<UITween>().tweenName = WidgetName.UnlockBuy.ToString();
        select.needCoin = Make("NeedCoin", select.buyUnlock).AddComponent<Text>();
        select.needMoney = Make("NeedMoney", select.buyUnlock).AddComponent<Text>();
        // The price texts and the ad button sit under the unlock panel, so they hide with it; this
        // is why the watch press checks activeInHierarchy.
        select.WatchADsReward = Make("WatchAd", select.buyUnlock).AddComponent<RewardWatchAdButton>();

        // Activating the root wakes every component built above, with its fields already set.
        root.SetActive(true);
        return select;
    }

    static GameObject BuildLevelIcon(GameObject parent)
    {
        GameObject g = Make("LevelIcon", parent);
        LevelIcon icon = g.AddComponent<LevelIcon>();
        icon.levelText = Make("Text", g).AddComponent<Text>();
        icon.lockimage = Make("Lock", g).AddComponent<Image>();
        GameObject stars = Make("Stars", g);
        icon.star = stars.AddComponent<Image>();
        icon.stars = new Image[3];
        // Star0 to Star2 are the three star images; the Stars object carries one more Image, which
        // becomes icon.star.
        for (int i = 0; i < 3; i++) icon.stars[i] = Make("Star" + i, stars).AddComponent<Image>();
        icon.lightStar = Resources.Load<Sprite>("Icon/star_light");
        icon.darkStar = Resources.Load<Sprite>("Icon/star_dark");
        return g;
    }

    public static Loading BuildLoading()
    {
        GameObject root = new GameObject("Loading");
        // The loading scene follows the same order as the picker: it is built inactive, filled in,
        // and then woken.
        root.SetActive(false);
        Loading loading = root.AddComponent<Loading>();
        loading._fillImage = Make("Fill", root).AddComponent<Image>();
        root.SetActive(true);
        return loading;
    }
}
