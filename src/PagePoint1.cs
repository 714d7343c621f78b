/*
 * Draws page-indicator dots for a PageSelect. Start clears the list and calls Creat after 0.1 s,
 * which rebuilds one Image per selector.maxPage and places them. Update marks the dot at
 * selector.nowPage with choosePoint and the rest with noChoosePoint every frame, and repositions
 * the dots when freashPositionInRuntime is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PagePoint1 : MonoBehaviour
{
    public Sprite choosePoint;
    public Sprite noChoosePoint;

    public float xDistance = 10;
    public float yDistance;

    public Vector2 positionOffset;

    public List<Image> points = new List<Image>();

    public PageSelect selector;

    public bool freashPositionInRuntime=false;
    void Start()
    {
        points.Clear();
        Invoke("Creat", 0.1f);

    }
    public void Creat()
    {

        // Destroys the old dots before rebuilding, so calling Creat again leaves no extras.
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }
        points.Clear();
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject newobj = new GameObject();
            // Starts at zero size; FreashPoint later sizes each dot to its sprite.
            newobj.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            newobj.name = "point" + i;
            newobj.transform.SetParent(transform);
            newobj.transform.localScale = Vector3.one;
            points.Add(newobj.GetComponent<Image>());
        }

        FreashPosition();
    }
    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Dot i sits at i steps of (xDistance, yDistance) plus the offset: with steps (10, 0)
            // and offset (-20, 0), dot 2 lands at (0, 0).
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    void FreashPoint()
    {
        // Skipped until Creat has built the dots.
        if (points.Count != 0)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }
            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }
    void Update()
    {
        if (freashPositionInRuntime)
        {
            FreashPosition();
        }

        FreashPoint();
    }
}
