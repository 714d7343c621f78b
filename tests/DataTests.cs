/*
 * Checks the persistent Main object: one instance that survives scene loads and looks up user,
 * level and item records in the shared data dictionary. It also checks Escape handling, which
 * offers one exit prompt except in the Loading and ingame scenes.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void MainIsOneKeptObjectThatLooksUpTheData()
    {
        Main main = Main.Sington();
        Assert.Same(main, Main.Sington());
        Assert.Equal("Main", main.name);
        SceneManager.LoadScene("Garage");
        Frames(1);
        // Unity's bool conversion is false for a destroyed object, so this shows Main outlived the
        // scene change.
        Assert.True(main);
        Assert.Equal(500, main.GetUserData().money);
        Assert.Equal("level3", main.GetNowLevelData(3).Key);
        // Level keys come back in this order, and GetAnyData returns the same record objects, so
        // index 2 is level3.
        Assert.Equal(new[] { "level1", "level2", "level3", "level4", "level5", "level6", "level7" }, main.GetKeysBySchema("LevelData"));
        List<GDELevelDataData> levels = main.GetAnyData<GDELevelDataData>("LevelData");
        Assert.Same(main.GetNowLevelData(3), levels[2]);
        Assert.Same(GDEDataManager.DataDictionary, main.GetGameData());
    }

    [Fact]
    public void EscapeOpensOneExitPromptOutsideLoadingAndPlayThatClosesOrQuits()
    {
        Main.Sington();
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        // A second Escape while the prompt is open must not add another prompt.
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "ExitGame");
        Press("No");
        Frames(1);
        Assert.Null(GameObject.Find("ExitGame"));
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Press("Yes");
        Assert.Contains("the game quits", log.ToString());
        foreach (string scene in new[] { "Loading", "ingame" })
        {
            SceneManager.LoadScene(scene);
            Frames(1);
            Host.PressKey(KeyCode.Escape);
            Frames(1);
            Assert.Null(GameObject.Find("ExitGame"));
        }
    }

    [Fact]
    public void RecordsAreSharedAndUnknownKeysGiveNothing()
    {
        Dictionary<string, object> data = Main.Sington().GetGameData();
        GDEItemData paint;
        // TryGetCustom hands back the shared record, so the flag set here is seen through car2's
        // nowpaint.
        Assert.True(data.TryGetCustom("paint2", out paint));
        paint.isunlcok = true;
        GDECarData car;
        data.TryGetCustom("car2", out car);
        Assert.Same(paint, car.nowpaint);
        Assert.True(car.nowpaint.isunlcok);
        Assert.Equal(new Color(0.2f, 0.6f, 1, 1), paint.paintcolor);
        GDEItemData missing;
        // An unknown key returns false and sets the out value to null.
        Assert.False(data.TryGetCustom("nothing", out missing));
        Assert.Null(missing);
    }
}
