/*
 * Toggles one widget from a button. If the widget named by _tWidgetType is on top of the
 * WidgetManager stack, it is hidden and btnNormal fires; otherwise it is pushed and btnShow fires.
 * When isRemoveButton is set and ZallalinSDK reports isAdmobInterstitialOpen false, the button is
 * greyed and a click only hides the top widget.
 */
using UnityEngine;
using milaTor.Widget;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class popButton : MonoBehaviour
{
    #region variable

    //bool for remove shop
    public bool isRemoveButton = false;
    //which target be trigger 
    public WidgetName _tWidgetType;

    //button for remvoBtn
    private Button thisBtn;

    [System.Serializable]
    public class popEvent : UnityEvent
    {
    }
    //method when button onclick
    public popEvent btnShow = new popEvent();
    public popEvent btnNormal = new popEvent();

    /// <summary>
    /// Lets Update apply the grey tint only once instead of every frame.
    /// </summary>
    bool isNeedFresh = true;
    #endregion

    //startMethod
    private void Start()
    {
        // Start covers the flag already being false at load, and Update covers it turning false
        // later.
        if (isRemoveButton && !ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
        //find target button component
        thisBtn = GetComponent<Button>();

        //place listener on button
        thisBtn.onClick.AddListener(OnClick);
    }

    private void Update()
    {
        if (isRemoveButton && !ZallalinSDK.Instance().isAdmobInterstitialOpen && isNeedFresh)
        {
            isNeedFresh = false;
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }

    public void OnClick()
    {
        //if remove button,need this code
        if (isRemoveButton && !ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            if(WidgetManager.Instance.nowStackSize >= 1)
            {
                WidgetManager.Instance.HideLastOne(true);
            }
            return;
        }

        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            // Compares the top of the stack with the instance GetWidget returns for _tWidgetType,
            // so a second click on the same button closes that widget.
            Widget targetWidget = WidgetManager.Instance.topofStack;
            if (targetWidget == WidgetManager.Instance.GetWidget(_tWidgetType))
            {
                WidgetManager.Instance.HideLastOne(true);
                btnNormal.Invoke();
            }
            else{
                WidgetManager.Instance.Push(_tWidgetType, true, false, false, false);
                btnShow.Invoke();
            }
        }
        else
        {
            WidgetManager.Instance.Push(_tWidgetType, true, false, false, false);
            btnShow.Invoke();
        }
    }
}
