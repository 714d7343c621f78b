using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Clones the icon template under the panel, once per level; a new list replaces the last one.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject iconTemplate;
    public Transform panel;

    List<GameObject> icons = new List<GameObject>();

    public List<GameObject> MakeList(int count)
    {
        foreach (GameObject icon in icons)
        {
            Destroy(icon);
        }
        icons = new List<GameObject>();
        iconTemplate.SetActive(false);
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(iconTemplate);
            icon.transform.SetParent(panel);
            icon.SetActive(true);
            icons.Add(icon);
        }
        return icons;
    }
}
