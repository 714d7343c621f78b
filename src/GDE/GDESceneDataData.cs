/*
 * Holds one picker scene's saved record. The coin price money is an int, while usd and paykey are
 * strings, and all four values are loaded by key in LoadFromDict.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A scene of the picker: unlocked or not, its cash price, its real-money text and pay key.
    /// </summary>
    public class GDESceneDataData : IGDEData
    {
        public string Key { get; private set; }

        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; }
        }

        string _usd;
        public string usd
        {
            get { return _usd; }
            set { _usd = value; }
        }

        int _money;
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        string _paykey;
        public string paykey
        {
            get { return _paykey; }
            set { _paykey = value; }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // Each field is assigned through out under the key that matches its name, so every
            // call overwrites all four.
            Key = key;
            dict.TryGetBool("isunlcok", out _isunlcok);
            dict.TryGetString("usd", out _usd);
            dict.TryGetInt("money", out _money);
            dict.TryGetString("paykey", out _paykey);
        }
    }
}
