/*
 * Hides the top widget when the WidgetManager stack holds any, otherwise invokes backNormalEvent.
 */
using UnityEngine;
using milaTor.Widget;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class newBackButton : MonoBehaviour
{
    Button tButton;
    [System.Serializable]
    public class backEnvet : UnityEvent
    {
    }
    public backEnvet backNormalEvent = new backEnvet();

    private void Start()
    {
        // Needs a Button on the same object, and the listener is added once at Start.
        tButton = GetComponent<Button>();
        tButton.onClick.AddListener(onClick);
    }
    void onClick()
    {
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.HideLastOne(true);
        }
        else
        {
            backNormalEvent.Invoke();
        }
    }
}
