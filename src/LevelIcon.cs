/*
 * A level button on the select screen. SetLock and SetUnLock switch the lock image, the star
 * group's scale and whichever level label is assigned (Text or ImageNumberFont). SetUnLock also
 * lights the first starCount stars, so level and starCount must be set before it is called, as
 * LevelSelect does. OnClick stores the level in the user record and loads the in-game scene.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour
{
    public Text levelText;
    public ImageNumberFont levelNumberText;
    public Image lockimage;
    public Image[] stars;
    public Image star;
    public Sprite lightStar;
    public Sprite darkStar;

    public int level;
    public int starCount = 0;
    public bool islock = false;


    void Start()
    {
    }

    void Update()
    {

    }

    public void SetLock()
    {

        islock = true;
        lockimage.enabled = true;
        // A zero scale hides the stars without deactivating their objects.
        star.transform.localScale = Vector3.zero;
        if (levelText != null)
        {
            levelText.enabled = false;
        }
        if (levelNumberText != null)
        {
            levelNumberText.gameObject.SetActive(false);
        }
    }

    public void SetUnLock()
    {
        islock = false;
        lockimage.enabled = false;
        star.transform.localScale = Vector3.one;
        if (levelText != null)
        {
            levelText.enabled = true;
            levelText.text = "" + level;
        }
        if (levelNumberText != null)
        {
            levelNumberText.gameObject.SetActive(true);
            levelNumberText.SetText("" + level);
        }

        // With starCount 2 and three star images, the result is light, light, dark.
        for (int i = 0; i < stars.Length; i++)
        {

            if (i < starCount)
            {
                stars[i].sprite = lightStar;
            }
            else
            {
                stars[i].sprite = darkStar;
            }

        }
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");

        // A locked icon only plays the click sound.
        if (!islock)
        {
            // Written before the scene load so the in-game scene can read which level to start.
            Main.Sington().GetUserData().nowlevel = level;
            Loading.LoadScene("ingame", "Loading", true);
            GoogleAnalyticsV4.instance.LogEvent("PlayLevel", "Level" + level, "money", 0);
        }
    }

}
