/*
 * Builds item lists for wheels, paints, boards and cars from the game data. The tests check how
 * slots are made, what they show, and how clicks select, offer, buy or unlock items. They also
 * check how a car assembled from many parts takes on its data and the chosen items. Lists are
 * created inactive, given a template or ready-made slots, activated and then filled by CreatList.
 * Item records are shared objects from the data dictionary, so an unlock here is seen everywhere.
 */
using System.Linq;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GarageTests : GameTest
{
    /// <summary>
    /// Each slot gets three child images: paintColor shows the item, carlock the locked state and
    /// imgSelected the selection.
    /// </summary>
    static GameObject Slot(GameObject parent, ItemBuyButton.ItemType type)
    {
        GameObject g = Make("Slot", parent);
        ((RectTransform)g.transform).sizeDelta = new Vector2(100, 100);
        ItemBuyButton b = g.AddComponent<ItemBuyButton>();
        b.type = type;
        b.paintColor = Make("Color", g).AddComponent<Image>();
        b.carlock = Make("Lock", g).AddComponent<Image>();
        b.imgSelected = Make("Selected", g).AddComponent<Image>();
        return g;
    }

    /// <summary>
    /// With template set, the list is expected to clone copyobj into plane; otherwise one slot per
    /// key is placed under plane beforehand to be reused.
    /// </summary>
    static ItemListCtrl List(ItemBuyButton.ItemType type, bool template, params string[] keys)
    {
        GameObject g = Make("List", null, false);
        ItemListCtrl list = g.AddComponent<ItemListCtrl>();
        list.plane = (RectTransform)Make("Panel", g).transform;
        if (template) list.copyobj = Slot(g, type);
        else foreach (string key in keys) Slot(list.plane.gameObject, type);
        g.SetActive(true);
        Frames(1);
        list.CreatList(keys.Select(Item).ToList());
        return list;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    static GDEItemData Item(string key)
    {
        GDEItemData item;
        Main.Sington().GetGameData().TryGetCustom(key, out item);
        return item;
    }

    static ItemBuyButton Button(ItemListCtrl list, int i) { return list.list[i].GetComponent<ItemBuyButton>(); }

    [Fact]
    public void ListsCloneOrReuseSlotsShowEachItemAndJoinEverySibling()
    {
        ItemListCtrl tyres = List(ItemBuyButton.ItemType.wheel, true, "wheel1", "wheel2");
        // Filling the list a second time with two items still leaves two children, so slots are
        // reused rather than added.
        tyres.CreatList(new[] { Item("wheel1"), Item("wheel2") }.ToList());
        Frames(1);
        Assert.Equal(2, tyres.plane.childCount);
        Assert.False(tyres.copyobj.activeSelf);
        Assert.Equal(new Vector2(80, 40), Button(tyres, 0).paintColor.rectTransform.sizeDelta);
        Assert.Equal(Color.white, Button(tyres, 0).paintColor.color);
        // wheel1 shows as unlocked and wheel2 as locked.
        Assert.Equal(new[] { false, true }, tyres.list.Select(s => s.GetComponent<ItemBuyButton>().carlock.gameObject.activeSelf));

        ItemListCtrl paints = List(ItemBuyButton.ItemType.paint, false, "paint1", "paint2");
        Assert.Equal(new Color(1, 0.4f, 0.2f, 1), Button(paints, 0).paintColor.color);
        Assert.Equal(new Color(0.1f, 0.3f, 0.5f, 1), Button(paints, 1).paintColor.color);
        // Every slot of a type holds the same list of its siblings, in order.
        Assert.Equal(new[] { Button(paints, 0), Button(paints, 1) }, Button(paints, 0).thisTypeButtons);

        ItemListCtrl rails = List(ItemBuyButton.ItemType.board, false, "board1");
        Assert.Same(Resources.Load<Sprite>("Icon/Installed"), Button(rails, 0).paintColor.sprite);
    }

    [Fact]
    public void ClickingSelectsTheItemAloneAndAppliesOrOffersIt()
    {
        Recorder changes = Recorder.Observe("ChangeColor");
        ItemListCtrl paints = List(ItemBuyButton.ItemType.paint, false, "paint1", "paint2");
        // paint2 is locked, so selecting it highlights only that slot and opens an unlock prompt
        // priced at 200, without posting ChangeColor.
        Button(paints, 1).OnClick();
        Assert.Equal(new[] { false, true }, paints.list.Select(s => s.GetComponent<ItemBuyButton>().imgSelected.enabled));
        WatchAdToUnlockItem prompt = Object.FindObjectOfType<WatchAdToUnlockItem>();
        Assert.Equal("Do you wanna unlock this paint?", prompt.infoText.text);
        Assert.Equal("200", prompt.priceText.text);
        Assert.Empty(changes.heard);
        // paint1 is unlocked, so clicking it selects the item and closes the prompt.
        Button(paints, 0).OnClick();
        Frames(1);
        Assert.True(Item("paint1").isSelected);
        Assert.Null(Object.FindObjectOfType<WatchAdToUnlockItem>());
    }

    [Fact]
    public void BuyingWithTooLittleCashAsksAgainOrGoesToTheShop()
    {
        WidgetManager widgets = Make("WidgetManager").AddComponent<WidgetManager>();
        // Registers the shop widget so that answering Yes to the cash question can open it.
        widgets.widgetDatas.Add(new WidgetData { Id = WidgetName.popShopInMenu, perfabPath = "popShopInMenu_W" });
        ItemListCtrl tyres = List(ItemBuyButton.ItemType.wheel, false, "wheel2");
        Button(tyres, 0).OnClick();
        // wheel2 costs more than the 500 held, so the purchase is refused and money stays at 500.
        Press("Buy");
        Frames(1);
        Assert.Equal(500, Money);
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Object.FindObjectOfType<InfoWindowsCtrl>().infoText.text);
        // No returns to the unlock prompt. Yes on the cash question instead puts the shop widget
        // on top of the stack and leaves the tyre locked.
        Press("No");
        Frames(1);
        Assert.Equal("Do you wanna unlock this tyre?", Object.FindObjectOfType<WatchAdToUnlockItem>().infoText.text);
        Press("Buy");
        Press("Yes");
        Assert.Same(widgets.GetWidget(WidgetName.popShopInMenu), widgets.topofStack);
        Assert.False(Item("wheel2").isunlcok);
    }

    [Fact]
    public void WatchingTheAdUnlocksWithoutCash()
    {
        Recorder changes = Recorder.Observe("ChangeColor");
        ItemListCtrl paints = List(ItemBuyButton.ItemType.paint, false, "paint2");
        Button(paints, 0).OnClick();
        Frames(1);
        // The ad completes at once, so paint2 unlocks, no money is spent and one ChangeColor is
        // posted.
        Press("WatchAd");
        Assert.True(Item("paint2").isunlcok);
        Assert.Equal(500, Money);
        Assert.Equal(new object[] { "ChangeColor" }, changes.heard);
    }

    [Fact]
    public void CarSlotsPlayTheUnlockOrLockTween()
    {
        UITween tween = Make("CarTween").AddComponent<UITween>();
        ItemBuyButton slot = Make("Car").AddComponent<ItemBuyButton>();
        slot.type = ItemBuyButton.ItemType.car;
        GDECarData car;
        Main.Sington().GetGameData().TryGetCustom("car2", out car);
        slot.LoadData(car);
        // A locked car shrinks the tween object to zero within 0.4 s; once the car is unlocked, a
        // click grows it back to full scale.
        Frames(4);
        Assert.Equal(Vector3.zero, tween.transform.localScale);
        car.isunlcok = true;
        slot.OnClick();
        Frames(4);
        Assert.Equal(Vector3.one, tween.transform.localScale);
    }

    [Fact]
    public void PartyBusDressesTheCarFromItsDataAndTheChosenItemsAndSwitchesToFirstPerson()
    {
        RMCSkidmarks skid = Make("Skidmarks").AddComponent<RMCSkidmarks>();
        // Created inactive so that wheels, rails, holders and view objects are set before the car
        // first runs.
        GameObject g = Make("car1", null, false);
        PartyBus bus = g.AddComponent<PartyBus>();
        RMCRealisticMotorcycleController motor = g.AddComponent<RMCRealisticMotorcycleController>();
        MotorDriverAnimator driver = g.AddComponent<MotorDriverAnimator>();
        bus.body = new Material();
        bus.wheel = new Material();
        GameObject oldWheel = Make("Wheel", g);
        oldWheel.transform.localPosition = new Vector3(1, 0, 2);
        bus.WheelOBJ = new[] { oldWheel };
        bus.borads = new[] { Make("Rail1", g), Make("Rail2", g) };
        bus.boradHolders = new[] { Make("Holder1", g), Make("Holder2", g) };
        bus.lan = Make("Lan", g).transform;
        bus.FirstViewHideOBJ = Make("Rider", g);
        SkinnedMeshRenderer rider = Make("Mesh", bus.FirstViewHideOBJ).AddComponent<SkinnedMeshRenderer>();
        SkinnedMeshRenderer passenger = Make("Passenger", g).AddComponent<SkinnedMeshRenderer>();
        driver.currentPassager = passenger.transform;
        bus.FirstViewShowOBJ = Make("FirstView", g, false);
        g.SetActive(true);
        Frames(1);
        // On start the body shows paint1's texture, and the old wheel is replaced by a wheel1
        // clone at the same local position.
        Assert.Same(Resources.Load("CarTex/paint1"), bus.body.GetTexture("_MainTex"));
        Assert.Equal("wheel1(Clone)", bus.WheelOBJ[0].name);
        Assert.Equal(new Vector3(1, 0, 2), bus.WheelOBJ[0].transform.localPosition);
        // The first rail and first holder are shown; the second of each is hidden.
        Assert.Equal(new[] { true, false, true, false }, bus.borads.Concat(bus.boradHolders).Select(b => b.activeSelf));
        Assert.Equal(0.2f, bus.lan.localScale.y, 3);
        Assert.Equal(new[] { 40f, 15, 60, 100, 500, 40 }, new[] { motor.SteerAngle, motor.highSpeedSteerAngle,
            motor.highSpeedSteerAngleAtSpeed, motor.maxSpeed, motor.EngineTorque, motor.fullStateSpeed });
        Assert.Equal(0.275f, skid.markWidth);

        Item("paint2").isunlcok = Item("wheel2").isunlcok = true;
        // Clicking an unlocked paint and wheel applies them to the car at once: the record becomes
        // nowpaint, the body texture changes and a new wheel is cloned.
        Button(List(ItemBuyButton.ItemType.paint, false, "paint2"), 0).OnClick();
        Button(List(ItemBuyButton.ItemType.wheel, false, "wheel2"), 0).OnClick();
        Assert.Same(Item("paint2"), bus.cardata.nowpaint);
        Assert.Same(Resources.Load("CarTex/paint2"), bus.body.GetTexture("_MainTex"));
        Assert.Equal("wheel2(Clone)", bus.WheelOBJ[0].name);
        Button(List(ItemBuyButton.ItemType.board, false, "board2"), 0).OnClick();
        // Buying board2 spends 400, taking 500 to 100; both rails then show, with only the second
        // holder.
        Press("Buy");
        Assert.Equal(100, Money);
        Assert.Equal(new[] { true, true, false, true }, bus.borads.Concat(bus.boradHolders).Select(b => b.activeSelf));
        // With no wheel objects, the refresh still sets the lan scale to 0.4 and the wheel texture
        // from wheel2.
        bus.WheelOBJ = new GameObject[0];
        bus.FreashPartyBusSurface();
        Assert.Equal(0.4f, bus.lan.localScale.y, 3);
        Assert.Same(Resources.Load("CarTex/wheel2"), bus.wheel.GetTexture("_MainTex"));

        // First person hides the rider and passenger meshes and shows FirstViewShowOBJ; turning it
        // off enables the rider again.
        bus.SetFirstState(true);
        Assert.False(rider.enabled);
        Assert.False(passenger.enabled);
        Assert.True(bus.FirstViewShowOBJ.activeSelf);
        bus.SetFirstState(false);
        Assert.True(rider.enabled);
    }
}
