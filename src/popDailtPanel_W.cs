/*
 * Widget with an empty Awake override that passes string ids to the UITween show and hide calls.
 */
using UnityEngine;
using milaTor.Widget;

public class popDailtPanel_W : Widget
{
    protected override void Awake()
    {

    }

    public void _onDailyShow(string str)
    {
        UITween.ShowTween(str);
    }
    public void _onDailyHide(string str)
    {
        UITween.HideTween(str);
    }
}
