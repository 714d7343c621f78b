/*
 * Holds one level's saved record: the scene it belongs to, its stars and its lock state, loaded by
 * key in LoadFromDict.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A level: the scene it belongs to, the stars earned, unlocked or not.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        public string Key { get; private set; }

        string _belongscene;
        public string belongscene
        {
            get { return _belongscene; }
            set { _belongscene = value; }
        }

        int _nowStars;
        public int nowStars
        {
            get { return _nowStars; }
            set { _nowStars = value; }
        }

        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // The three fields are each assigned through out, so a reload leaves no old value
            // behind.
            Key = key;
            dict.TryGetString("belongscene", out _belongscene);
            dict.TryGetInt("nowStars", out _nowStars);
            dict.TryGetBool("isunlcok", out _isunlcok);
        }
    }
}
