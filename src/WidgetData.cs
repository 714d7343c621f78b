/*
 * Serializable entry pairing a widget name with a prefab path and a pool flag.
 */
using System;
using UnityEngine;

[Serializable]
public class WidgetData {

    public milaTor.Widget.WidgetName Id;
    public string perfabPath;
    public bool PoolOnLoad;
}
