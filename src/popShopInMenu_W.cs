/*
 * On Awake, scans the scene for popButton components and keeps the one targeting SettingPanel_W in
 * settingButton.
 */
using UnityEngine;
using milaTor.Widget;
using UnityEngine.UI;

public class popShopInMenu_W : Widget
{
    popButton[] popButtons;
    public popButton settingButton;

    protected override void Awake()
    {
        popButtons = FindObjectsOfType<popButton>();
        for(int i = 0;i<popButtons.Length;i++)
        {
            // If several buttons match, the last one found wins; if none match, settingButton
            // keeps its Inspector value.
            if(popButtons[i]._tWidgetType == WidgetName.SettingPanel_W)
            {
                settingButton = popButtons[i];
            }
        }
    }

    public void withinShow(string str)
    {
        UITween.ShowTween(str);
    }
    public void withinHide(string str)
    {
        UITween.HideTween(str);
    }
}
