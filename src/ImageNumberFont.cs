/*
 * Draws a number string as a row of sprite images, one child slot per character position. GetItems
 * must run first to gather the slots, their Images and their LayoutElements. SetText stores the
 * text and calls FillInfo, which gets sprites from fontData, places them, and hides empty or
 * leading-zero slots. When limitWidth is above zero, FillInfo then shrinks the whole object to fit
 * that width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ImageNumberFont : MonoBehaviour
{
    //main element get data number
    public ImageNumberFontData fontData;
    [SerializeField]
    private string _text;

    //limit character to show
    public float limitWidth = 0;
    public float CurrentWidth = 0;
    public Vector3 targetScale;
    public GameObject[] elements;
    public LayoutElement[] layoutElements;
    public Image[] elementImages;
    public List<Sprite> elementImageTargetSprites = new List<Sprite>();

    //trim number head hide
    public bool trimHead = true;
    public bool fillinfoFromRight = true;
    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        elementImageTargetSprites = fontData.GetSourceSprite(_text);

        // Every slot is reset first, so sprites and hidden states left from the previous text do
        // not linger.
        for (int i = 0; i < elementImages.Length; i++)
        {
            elementImages[i].sprite = null;
            elements[i].SetActive(true);
        }

        if (fillinfoFromRight)
        {
            // Right alignment: with 5 slots and 3 sprites, the sprites land in slots 2, 3 and 4,
            // and slots 0 and 1 stay empty.
            for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
            {
                elementImages[i + (elementImages.Length - elementImageTargetSprites.Count)].sprite
                    = elementImageTargetSprites[i];
                //fill size
                elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();
            }
        }
        else
        {
            for (int i = 0; i < elementImageTargetSprites.Count; i++)
            {
                elementImages[i].sprite = elementImageTargetSprites[i];
                //fill size
                elementImages[i].SetNativeSize();
            }
        }



        //need deactive remaining unused
        for (int i = 0; i < elementImages.Length; i++)
        {
            // Slots that got no sprite are hidden, so only filled slots count toward GetWidth.
            if (elementImages[i].sprite == null)
                elements[i].SetActive(false);
        }


        if (trimHead)
        {
            // Hides the slots that hold leading '0' characters but always keeps the last character,
            // so "000" still shows its last zero. Filled from the right, text index i sits in slot
            // i plus the unused slot count.
            int offset = fillinfoFromRight ? elementImages.Length - elementImageTargetSprites.Count : 0;
            for (int i = 0; i < _text.Length; i++)
            {
                if (_text[i] == '0' && i != _text.Length - 1)
                    elements[i + offset].SetActive(false);
                else
                    break;
            }
        }

       
        // With limitWidth 100 and an active width of 125, the scale becomes 100 / 125 = 0.8. Any
        // width that fits resets the scale to 1.
        if (limitWidth > 0)
        {
            GetWidth();
            if (CurrentWidth > limitWidth)
                targetScale = Vector3.one * limitWidth / GetWidth();
            else
                targetScale = Vector3.one;
            transform.localScale = targetScale;
        }
    }
    [ContextMenu("GetLayoutElement")]
    public void GetLayoutElement()
    {
        // Index-aligned with elements, so GetWidth can pair each slot with its own layout entry.
        layoutElements = new LayoutElement[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            layoutElements[i] = elements[i].GetComponent<LayoutElement>();
        }
    }
    public float GetWidth()
    {
        CurrentWidth = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            // Hidden slots add nothing, so trimmed zeros and unused slots take no width.
            if (elements[i].activeSelf)
                CurrentWidth += layoutElements[i].minWidth;
        }
        return CurrentWidth;
    }
    [ContextMenu("GetItems")]//auto folder inside order
    public void GetItems()
    {
        // Each child becomes one slot in hierarchy order and is renamed Element1, Element2 and so
        // on. The slot's Image is read from that child's first child.
        elements = new GameObject[transform.childCount];
        elementImages = new Image[transform.childCount];
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = transform.GetChild(i).gameObject;
            elements[i].name = "Element" + (i + 1);
            elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();
        }
        GetLayoutElement();
    }
    public void SetText(string str)
    {
        _text = str;
        FillInfo();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Serializable pair of a sprite and its minimum width and height in whole units.
/// </summary>
[Serializable]
public class ImageNumberFontChar
{
    public Sprite source;
    public int minWidth;
    public int minHeight;
}
