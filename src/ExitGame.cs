using UnityEngine;

/// <summary>
/// The quit prompt's answers, called by its Yes and No buttons.
/// </summary>
public class ExitGame : MonoBehaviour
{
    public void OnYes()
    {
        Application.Quit();
    }

    /// <summary>
    /// The prompt is destroyed, so Escape can open it again.
    /// </summary>
    public void OnNo()
    {
        Destroy(gameObject);
    }
}
