/*
 * Holds the player's saved record: cash as an int, and the chosen level, car and scene. The car
 * and scene are kept as strings, and all of them are loaded by key in LoadFromDict.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The player's record: cash, chosen level, car and scene.
    /// </summary>
    public class GDEUserDataData : IGDEData
    {
        public string Key { get; private set; }

        int _money;
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        int _nowlevel;
        public int nowlevel
        {
            get { return _nowlevel; }
            set { _nowlevel = value; }
        }

        string _nowcar;
        public string nowcar
        {
            get { return _nowcar; }
            set { _nowcar = value; }
        }

        string _nowScene;
        public string nowScene
        {
            get { return _nowScene; }
            set { _nowScene = value; }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // nowcar and nowScene are kept as text here and are not resolved to records, unlike a
            // car's paint and tyre.
            Key = key;
            dict.TryGetInt("money", out _money);
            dict.TryGetInt("nowlevel", out _nowlevel);
            dict.TryGetString("nowcar", out _nowcar);
            dict.TryGetString("nowScene", out _nowScene);
        }
    }
}
