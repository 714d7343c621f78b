/*
 * Wires a button that hides the top WidgetManager widget if one is open, and otherwise only logs.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class MainBackButton : MonoBehaviour
{

    public Button backButton;
    public string backSceneName = "Cover";
    void Start()
    {
        backButton.onClick.AddListener(OnBackClick);
    }

    /// <summary>
    /// Fills backButton from this object when the component is reset in the editor.
    /// </summary>
    private void Reset()
    {
        backButton = GetComponent<Button>();
    }




    void OnDestroy()
    {
        backButton.onClick.RemoveListener(OnBackClick);
    }



    public void OnBackClick()
    {
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.HideLastOne(true);
        }
        else
        {
            Debug.Log("Back To Cover!!");
        }
    }
}
