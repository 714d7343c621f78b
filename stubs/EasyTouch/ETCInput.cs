// Stand-in for EasyTouch Controls' ETCInput: touch axes by name, set by the host in place of a touch screen.
using System.Collections.Generic;

public static class ETCInput
{
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float value;
        return axes.TryGetValue(axisName, out value) ? value : 0;
    }

    /// <summary>The host's entry: what a finger on the screen would set.</summary>
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

    internal static void Clear() { axes.Clear(); }
}
