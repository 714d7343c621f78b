// Stand-in for Master Audio (DarkTonic.MasterAudio): there is no sound device, so playing a sound logs its name.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            Debug.Log("Sound: " + sType);
        }
    }
}
