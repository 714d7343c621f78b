/*
 * Fills the level grid for the user's current scene. It scans every LevelData record, keeps those
 * whose belongscene matches the user's nowScene, and asks the list maker for that many icons. Each
 * icon then gets its level number and stars and is locked or unlocked; isDebugVersion unlocks all.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour
{
    public LevelListMaker maker;

    public SelectType1 pageSelect;

    public bool isDebugVersion=false;
    void Start()
    {
        freshLevels();
    }

    public void freshLevels()
    {
        List<string> key_list = new List<string>();
        List<string> all_key_list = Main.Sington().GetKeysBySchema("LevelData");
        foreach(string key in all_key_list)
        {
            GDELevelDataData data;
            Main.Sington().GetGameData().TryGetCustom(key, out data);
            // Keeps only the levels that belong to the scene the user is in.
            if(data.belongscene == Main.Sington().GetUserData().nowScene)
            {
                key_list.Add(key);
            }
        }

        List<GameObject> objs = maker.MakeList(key_list.Count);

        for (int i = 0; i < objs.Count; i++)
        {
            GDELevelDataData data;
            Main.Sington().GetGameData().TryGetCustom(key_list[i], out data);
            // Drops the first five characters of the key, so "level12" becomes 12, matching
            // Main.GetNowLevelData's "level" + index.
            objs[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            objs[i].GetComponent<LevelIcon>().starCount = data.nowStars;
            if (!data.isunlcok&&!isDebugVersion)
            {
                objs[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                objs[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }

    }

    public void Back()
    {
        // Returns to the Garage scene through the loading screen.
        Loading.LoadScene("Garage", "Loading", false);
    }
}
