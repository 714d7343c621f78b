using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A paged view: maxPage pages, nowPage the one shown.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public List<GameObject> pages = new List<GameObject>();
    public int maxPage;
    public int nowPage;

    void Start()
    {
        maxPage = pages.Count;
    }
}
