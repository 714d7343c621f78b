using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene once the fade-out time is over and removes itself after the fade-in time. One
/// change at a time: calls made while one is under way are ignored.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    static FadeEffect changing;

    string sceneName;
    float fadeOut;
    float fadeIn;
    float timer;

    public static void DoChangeScene(string sceneName, float fadeOut, float fadeIn)
    {
        if (changing != null)
        {
            return;
        }
        GameObject obj = new GameObject("FadeEffect");
        DontDestroyOnLoad(obj);
        changing = obj.AddComponent<FadeEffect>();
        changing.sceneName = sceneName;
        changing.fadeOut = fadeOut;
        changing.fadeIn = fadeIn;
    }

    void Update()
    {
        // Unscaled time, so a paused game still changes scene.
        timer += Time.unscaledDeltaTime;
        if (sceneName != null && timer >= fadeOut)
        {
            SceneManager.LoadScene(sceneName);
            sceneName = null;
            timer = 0;
        }
        else if (sceneName == null && timer >= fadeIn)
        {
            Destroy(gameObject);
        }
    }
}
