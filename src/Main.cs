/*
 * A persistent singleton around GDEDataManager. Sington() creates a "Main" object that survives
 * scene loads, and Awake loads the "gde_data" set. The accessors return the whole data dictionary,
 * the keys of a schema, a level record "level" + index and the "UserData" record. Update opens an
 * ExitGame prefab on Escape, except in the Loading and in-game scenes.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    public int nowCoins = 0;
    public GDEUserDataData data;
    public int nowLevel = 1;

    void Awake()
    {
        // AddComponent runs Awake at once on an active object, so the data is loaded before
        // Sington first returns.
        GDEDataManager.Init("gde_data");
    }

    /// <summary>
    ///Don't use this method to get any data ! It is only the backup.
    /// 不要用此方法获取本项目中的任何类型的数据，这只是备用而已 
    /// </summary>
    public List<T> GetAnyData<T>(string name) where T : IGDEData, new()
    {
        // Collects one entry per key of the named schema, in key order.
        List<T> ReturnDatas = new List<T>();
        List<string> keys = Sington().GetKeysBySchema(name);
        for (int i = 0; i < keys.Count; i++)
        {
            T data;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            ReturnDatas.Add(data);
        }
        return ReturnDatas;
    }

    public Dictionary<string, object> GetGameData()
    {
        return GDEDataManager.DataDictionary;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out keys);
        return keys;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData data;
        GetGameData().TryGetCustom("level" + levelIndex, out data);
        return data;
    }

    public GDEUserDataData GetUserData()
    {
        // Fetched again on each call and cached in the data field, which SaveUserData then works
        // on.
        GetGameData().TryGetCustom("UserData", out data);

        return data;
    }

    [ContextMenu("SaveUserData")]
    public void SaveUserData()
    {
        data.money = data.money;
        data.nowlevel = data.nowlevel;
        data.nowcar = data.nowcar;
        data.nowScene = data.nowScene;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "Loading"||
                Application.loadedLevelName == "ingame") return;

            // The lookup by name stops a second dialog from opening; the clone is renamed because
            // Instantiate adds "(Clone)" to the name.
            if (GameObject.Find ("ExitGame") == null) {
                (Instantiate (Resources.Load ("ExitGame")) as GameObject).name = "ExitGame";
			}
        }
    }



    /// <summary>
    /// Set by the first Sington call and reused afterwards.
    /// </summary>
    static Main mainSington;

    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject NewObject = new GameObject();
            NewObject.name = "Main";
            DontDestroyOnLoad(NewObject);
            mainSington = NewObject.AddComponent<Main>();
            return mainSington;
        }
        else
        {
            return mainSington;
        }
    }
}
