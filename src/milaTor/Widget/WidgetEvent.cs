/*
 * Serializable parameterless UnityEvent, so widget callbacks can be set in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace milaTor.Widget
{
    [Serializable]
    public class WidgetEvent : UnityEvent
    {

    }
}
