// Stand-in for the Standard Assets' CrossPlatformInput (UnityStandardAssets.CrossPlatformInput): virtual axes by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        /// <summary>0 for an axis nobody registered.</summary>
        public static float GetAxis(string name)
        {
            VirtualAxis axis;
            return axes.TryGetValue(name, out axis) ? axis.GetValue : 0;
        }

        public static bool AxisExists(string name) { return axes.ContainsKey(name); }

        /// <summary>
        /// Repeated names throw here; Standard Assets log an error instead.
        /// </summary>
        public static void RegisterVirtualAxis(VirtualAxis axis) { axes.Add(axis.name, axis); }

        /// <summary>
        /// Unknown names throw here; Standard Assets return null.
        /// </summary>
        public static VirtualAxis VirtualAxisReference(string name) { return axes[name]; }

        internal static void Clear() { axes.Clear(); }

        public class VirtualAxis
        {
            public string name { get; private set; }

            public float GetValue { get; private set; }

            public VirtualAxis(string name) { this.name = name; }

            public void Update(float value) { GetValue = value; }
        }
    }
}
