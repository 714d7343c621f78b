/*
 * Widget with an empty Awake override that forwards tween ids to UITween show and hide.
 */
using UnityEngine;
using milaTor.Widget;

public class popShopInGame_W : Widget
{

    protected override void Awake()
    {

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
