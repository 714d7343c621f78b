/*
 * Exercises small visual components. These are a frame-by-frame image animation, an image-based
 * number display that fits a width limit, a lamp projector tied to visibility, a colour-cycling
 * light, a pulsing material, a click sound and a level builder that keeps a random subset of
 * pieces. Each test builds its objects, advances fixed-length frames and checks scales, enabled
 * flags, colours or which objects were destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests : GameTest
{
    [Fact]
    public void FramesShowOneAtATimeInSiblingOrderInUnscaledTime()
    {
        GameObject g = Make("Animation", null, false);
        FrameImageAnimation anim = g.AddComponent<FrameImageAnimation>();
        anim.framesParent = Make("Frames", g).transform;
        // Frames are children of framesParent, and GetFrames collects them in sibling order; a
        // shown frame has x scale 1 and a hidden one 0.
        for (int i = 0; i < 3; i++) Make("Frame" + i, anim.framesParent.gameObject);
        anim.GetFrames();
        anim.frameInterval = 0.2f;
        anim.ignoreTimeScale = true;
        g.SetActive(true);
        // With time scale 0, scaled time would not move, so steady advancing shows unscaled time
        // is used. The first 0.1 s step shows frame 0, and the next, completing the 0.2 s
        // interval, shows frame 1.
        Time.timeScale = 0;
        Frames(1);
        Assert.Equal(new[] { 1f, 0, 0 }, anim.frames.Select(f => f.localScale.x));
        Frames(1);
        Assert.Equal(new[] { 0f, 1, 0 }, anim.frames.Select(f => f.localScale.x));
        // With no frames, the animation disables itself within one frame.
        FrameImageAnimation empty = Make("Empty").AddComponent<FrameImageAnimation>();
        Frames(1);
        Assert.False(empty.enabled);
    }

    [Fact]
    public void NumberFontFillsFromTheRightScalesAndTrimsTheSlotsOfLeadingZeros()
    {
        ImageNumberFontData data = new ImageNumberFontData();
        string[] art = { "Icon/star_light", "Icon/star_dark", "Icon/wheel2" };
        // Digit sprites cycle through three icons so that neighbouring digits get different
        // sprites.
        for (int d = 0; d < 10; d++) data.chars[d] = new ImageNumberFontChar { source = Resources.Load<Sprite>(art[d % 3]) };
        GameObject g = Make("Number");
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Make("Slot", g);
            slot.AddComponent<LayoutElement>().minWidth = 50;
            Make("Image", slot).AddComponent<Image>();
        }
        ImageNumberFont font = g.AddComponent<ImageNumberFont>();
        font.fontData = data;
        font.GetItems();
        // Three shown slots of minimum width 50 need 150, which is over the 120 limit, so the
        // object scales by 120 / 150 = 0.8.
        font.limitWidth = 120;
        font.SetText("120");
        // Digits fill from the rightmost slot, so "120" leaves slot 0 off and slot 2 shows digit
        // 2.
        Assert.Equal(new[] { false, true, true, true }, font.elements.Select(e => e.activeSelf));
        Assert.Same(data.chars[2].source, font.elementImages[2].sprite);
        Assert.Equal(new Vector2(64, 64), font.elementImages[2].rectTransform.sizeDelta);
        Assert.Equal(0.8f, g.transform.localScale.x, 3);
        // Leading zeros are dropped, leaving one 50-wide slot; that fits under 120, so the scale
        // returns to 1 and is not enlarged.
        font.SetText("007");
        Assert.Equal(new[] { false, false, false, true }, font.elements.Select(e => e.activeSelf));
        Assert.Equal(1, g.transform.localScale.x);
    }

    [Fact]
    public void LampProjectorIsOnOnlyWhileVisible()
    {
        GameObject g = Make("Lamp", null, false);
        Projector projector = g.AddComponent<Projector>();
        g.AddComponent<LampCull>().light = projector;
        g.SetActive(true);
        Frames(1);
        // The projector stays off until the visibility message arrives.
        Assert.False(projector.enabled);
        g.SendMessage("OnBecameVisible");
        Assert.True(projector.enabled);
        g.SendMessage("OnBecameInvisible");
        Assert.False(projector.enabled);
    }

    [Fact]
    public void LightRunsRedGreenBlueAndBackForever()
    {
        Light light = Make("Light").AddComponent<Light>();
        light.gameObject.AddComponent<LightChange>();
        foreach (Color c in new[] { Color.red, Color.green, Color.blue, Color.green, Color.red })
        {
            // Each step is 0.5 s, made of two 0.25 s frames; only red, green and blue are
            // compared.
            Frames(2, 0.25f);
            Near(new Vector3(c.r, c.g, c.b), new Vector3(light.color.r, light.color.g, light.color.b));
        }
    }

    [Fact]
    public void PaiPulsesItsOwnMaterialToHalfWhiteAndBack()
    {
        GameObject g = Make("Pai");
        Renderer renderer = g.AddComponent<Renderer>();
        Pai pai = g.AddComponent<Pai>();
        // The component takes the renderer's material as its own. Alpha is expected at 0.5 after
        // 0.8 s and back at 1 after 1.6 s.
        Frames(1, 0.2f);
        Assert.Same(renderer.material, pai.mat);
        Assert.Equal(0.9268f, pai.mat.color.r, 3);
        Frames(3, 0.2f);
        Assert.Equal(0.5f, pai.mat.color.a, 3);
        Frames(4, 0.2f);
        Assert.Equal(1, pai.mat.color.a, 3);
    }

    [Fact]
    public void PointerDownPlaysTheClick()
    {
        ButtonSoundOnClick button = Make("Button").AddComponent<ButtonSoundOnClick>();
        Frames(1);
        Assert.False(button.GetComponent<AudioSource>().isPlaying);
        button.OnPointerDown(null);
        Assert.True(button.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LevelCreatorKeepsRandomMissionsAndAFinishAndRaisesTheStart()
    {
        LevelCreator creator = Make("Creator").AddComponent<LevelCreator>();
        // Five missions 10 units apart and turned 90° about z, plus three finishes; with number 2,
        // two missions and one finish should stay.
        creator.number = 2;
        List<GameObject> missions = Enumerable.Range(0, 5).Select(i => Make("Mission")).ToList();
        for (int i = 0; i < 5; i++)
        {
            missions[i].transform.position = new Vector3(0, 10 * i, 0);
            missions[i].transform.eulerAngles = new Vector3(0, 0, 90);
        }
        List<GameObject> finals = Enumerable.Range(0, 3).Select(i => Make("Final")).ToList();
        creator.missionlist = new List<GameObject>(missions);
        creator.finallist = new List<GameObject>(finals);
        creator.startpoint = Make("Start").transform;
        creator.SendMessage("CreartLevel");
        // Unity's bool conversion is false for destroyed objects, so these count the pieces that
        // were kept.
        Assert.Equal(2, missions.Count(m => m));
        Assert.Equal(1, finals.Count(f => f));
        // under is the start point plus 2.5 along x, and one removed mission is expected there.
        // The start point takes the missions' 90° z rotation.
        Vector3 under = creator.startpoint.position - new Vector3(-2.5f, 0, 0);
        Assert.Contains(missions.Where(m => !m), m => (m.transform.position - under).magnitude < 1e-3);
        Assert.Equal(90, creator.startpoint.eulerAngles.z, 3);
    }
}
