/*
 * A garage shop button for one wheel, paint, side-rail (board) or car record. LoadData binds a
 * record and draws it as locked or unlocked. OnClick marks this record selected across its sibling
 * buttons and refreshes every highlight. If the record is unlocked, ChangeData posts a change
 * notification; if it is locked, an unlock prompt opens that names BuyYes and WatchBuyOk as its
 * answers. The siblings share state only through the isSelected and isunlcok flags on their
 * GDEItemData records.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine.UI;
using System.Collections.Generic;
using milaTor.Widget;

public class ItemBuyButton : MonoBehaviour
{
    /// <summary>
    /// The swatch or icon image; it is tinted and, for wheels, resized to fit its parent panel.
    /// </summary>
    public Image paintColor;
    public Image button;
    public Image carlock;
    /// <summary>
    /// Shown only while this button's record has isSelected set, as applied by freshSelected.
    /// </summary>
    public Image imgSelected;
    /// <summary>
    /// Used by every non-car path; car buttons work from carData instead.
    /// </summary>
    public GDEItemData data;
    public GDECarData carData;

    [System.Serializable]
    public class dataCommon
    {
        public bool isUnclok;
        public bool isSelected;
        public ItemType _itemType;
    }

    public dataCommon _dataCommon;

    /// <summary>
    /// Chooses the branch taken in OnClick, SetLock, SetUnLock and ChangeData.
    /// </summary>
    public ItemType type = ItemType.wheel;

    public enum ItemType
    {
        wheel,
        paint,
        board,
        car
    }

    public int nowLevel = 0;
    /// <summary>
    /// Filled by ItemListCtrl.CreatList with every button of the list, this one included.
    /// </summary>
    public List<ItemBuyButton> thisTypeButtons = new List<ItemBuyButton>();

    void Start()
    {

    }

    /// <summary>
    /// Picks the locked or unlocked look from the record's isunlcok flag.
    /// </summary>
    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();

        }
        else
        {
            SetLock();
        }
    }
    public void LoadData(GDECarData ndata)
    {
        carData = ndata;
        if (carData.isunlcok)
        {
            setCarUnlock();
        }
        else
        {
            setCarLock();
        }
    }
    /// <summary>
    /// Each sibling's highlight follows its own record's isSelected flag, so one call redraws the
    /// whole group.
    /// </summary>
    public void freshSelected()
    {
        foreach (var item in thisTypeButtons)
        {
            item.imgSelected.enabled = item.data.isSelected;
        }
    }
    void setCarUnlock()
    {
        UITween.ShowTween(string.Empty);
    }
    void setCarLock()
    {
        UITween.HideTween(string.Empty);
    }

    /// <summary>
    /// With isClick false, the selection and sound are skipped; only highlights and the lock or
    /// prompt state are refreshed.
    /// </summary>
    public void OnClick(bool isClick = true)
    {
        Debug.LogError("onclickenter,isClick______" + isClick);
        // A car button holds carData only, so it has no item selection to change.
        if (isClick && type != ItemType.car)
        {

            // Clearing every sibling first leaves this record as the only selected one in the
            // group.
            foreach (var item in thisTypeButtons)
            {
                item.data.isSelected = false;
            }
            data.isSelected = true;
            MasterAudio.PlaySound("Menu_Click01");
            // A locked item can be selected, but it is only applied to the car once unlocked.
            if (data.isunlcok)
            {
                ChangeData();
            }
        }
        freshSelected();

        if (type != ItemType.car)
        {
            if (data.isunlcok)
            {
                // An unlocked item needs no prompt, so any open unlock prompt is removed.
                WatchAdToUnlockItem.RemoveSinggleton();
            }
            else
            {
                if (type == ItemType.paint)
                {
                    WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", data.money.ToString(), "BuyYes", "WatchBuyOk");
                }
                if (type == ItemType.wheel)
                {
                    WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), "BuyYes", "WatchBuyOk");
                }
                if (type == ItemType.board)
                {
                    WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this side rail?", data.money.ToString(), "BuyYes", "WatchBuyOk");
                }
            }
        }
        else//car
        {
            if (carData.isunlcok)
            {
                setCarUnlock();
            }
            else
            {
                setCarLock();
            }
        }
    }

    /// <summary>
    /// Unlocks without charging money, then applies the item and plays the purchase sound.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Posts with this button as sender; PartyBus casts the sender back to ItemBuyButton to read
    /// its data. Car buttons post nothing.
    /// </summary>
    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }



        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        if (type == ItemType.board)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
        }
    }

    /// <summary>
    /// Compares the user's money with the price before subtracting; with 500 and a price of 300,
    /// 200 remains and the item unlocks, while with 200 a not-enough-cash window offers GoShop or
    /// OnClick.
    /// </summary>
    void BuyYes()
    {
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            SetUnLock();
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick");
        }
    }

    /// <summary>
    /// Opens the in-menu shop widget.
    /// </summary>
    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.popShopInMenu,true,false,false,false);
    }

    /// <summary>
    /// Draws the item at half brightness with full alpha and shows the lock overlay.
    /// </summary>
    void SetLock()
    {
        Transform parent = paintColor.transform.parent;
        float PanelWidth = parent.GetComponent<RectTransform>().sizeDelta.x;
        float PanelHeight = parent.GetComponent<RectTransform>().sizeDelta.y;
        float realRate = 1;
        // Multiplying a Color scales alpha too, so each branch sets alpha back to 1.
        Color color = data.paintcolor * 0.5f;

        if (type == ItemType.paint)
        {
            color.a = 1;
            paintColor.color = color;
        }

        if (type == ItemType.wheel)
        {
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
            // The wheel icon is loaded from Resources under "Icon/" and first takes its native
            // size.
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();

            float width = paintColor.GetComponent<RectTransform>().sizeDelta.x;
            float height = paintColor.GetComponent<RectTransform>().sizeDelta.y;

            // Scales by the larger of the two ratios so the icon fits the panel at 80%: a 200x100
            // icon in a 100x100 panel gives max(2, 1) = 2 and a size of (80, 40).
            realRate = Mathf.Max(width / PanelWidth, height / PanelHeight);
            paintColor.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height) * 0.8f / realRate;
        }
        if (type == ItemType.board)
        {
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
        }
        color = Color.white * 0.5f;
        color.a = 1;
        carlock.gameObject.SetActive(true);
    }

    void SetUnLock()
    {
        Transform parent = paintColor.transform.parent;
        float PanelWidth = parent.GetComponent<RectTransform>().sizeDelta.x;
        float PanelHeight = parent.GetComponent<RectTransform>().sizeDelta.y;
        float realRate = 1;

        // Paint keeps its full record colour; wheel and board overwrite it with white so their
        // sprites show unaltered.
        paintColor.color = data.paintcolor;

        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();

            float width = paintColor.GetComponent<RectTransform>().sizeDelta.x;
            float height = paintColor.GetComponent<RectTransform>().sizeDelta.y;

            realRate = Mathf.Max(width / PanelWidth, height / PanelHeight);
            paintColor.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height) * 0.8f / realRate;
            paintColor.color = Color.white;
        }

        if (type == ItemType.board)
        {
            // An unlocked rail shows the "Installed" icon instead of a swatch.
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + "Installed");
            paintColor.color = Color.white;
        }
        carlock.gameObject.SetActive(false);
    }
}
