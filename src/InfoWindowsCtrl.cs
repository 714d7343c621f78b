using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The InfoWindows prompt: a text with Yes and No buttons. Each answer closes it and sends its
/// method, when it has one, to the target.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public GameObject noButton;

    GameObject target;
    string yesMethod;
    string noMethod;

    /// <summary>
    /// onlyOk leaves the prompt without its No button.
    /// </summary>
    public static void AddInfo(GameObject target, string text, string yesMethod, bool onlyOk, string noMethod)
    {
        InfoWindowsCtrl info = ((GameObject)Instantiate(Resources.Load("InfoWindows"))).GetComponent<InfoWindowsCtrl>();
        info.target = target;
        info.yesMethod = yesMethod;
        info.noMethod = noMethod;
        info.infoText.text = text;
        info.noButton.SetActive(!onlyOk);
    }

    public void OnYes()
    {
        Answer(yesMethod);
    }

    public void OnNo()
    {
        Answer(noMethod);
    }

    void Answer(string method)
    {
        Destroy(gameObject);
        if (!string.IsNullOrEmpty(method))
        {
            target.SendMessage(method);
        }
    }
}
