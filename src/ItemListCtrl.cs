/*
 * Lays out one ItemBuyButton per item record under plane. When copyobj is set, it is a hidden
 * template: old clones are destroyed and a fresh clone is made for each record. Without a
 * template, the children of plane found in Start are reused as the slots. After all slots are
 * bound, every button receives the whole group as its siblings.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour
{
    public RectTransform plane;

    public GameObject copyobj;

    public List<GameObject> list = new List<GameObject>();
    List<ItemBuyButton> buttons = new List<ItemBuyButton>();

    void Start()
    {
        if (copyobj != null)
        {
            // Hides the template so it never shows as an item itself.
            copyobj.SetActive(false);
        }
        else
        {
            list.Clear();
            for (int i = 0; i < plane.childCount; i++)
            {
                list.Add(plane.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Binds record i to slot i through LoadData, in list order.
    /// </summary>
    public void CreatList(List<GDEItemData> datas)
    {
        buttons.Clear();
        if (copyobj != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();
        }


        for (int i = 0; i < datas.Count; i++)
        { 
            // New objects are only made when there are fewer slots than items; every slot's button,
            // reused or cloned, goes into the sibling list that is shared below.
            if (list.Count <= i)
            {
                GameObject newobj = Instantiate(copyobj);
                newobj.transform.SetParent(plane);
                newobj.transform.localScale = Vector3.one;
                newobj.SetActive(true);
                list.Add(newobj);
            }

            ItemBuyButton button = list[i].GetComponent<ItemBuyButton>();
            buttons.Add(button);
            button.LoadData(datas[i]);

        }
        // A second pass runs after all buttons are collected, so each one gets the full group and
        // not only the buttons before it.
        for (int i = 0; i < datas.Count; i++)
        {
            ItemBuyButton button = list[i].GetComponent<ItemBuyButton>();
            button.thisTypeButtons.AddRange(buttons);
        }
    }
}
