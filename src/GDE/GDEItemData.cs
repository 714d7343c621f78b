/*
 * Holds one garage item's saved record, covering lock state, selection, price, paint colour and
 * two name strings. Its properties pass values straight to their backing fields, and LoadFromDict
 * fills all six of them, each under a key spelled like its property.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A garage item (paint, tyre or side rail): unlocked, selected, price, paint colour, icon and resource names.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        public string Key { get; private set; }

        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; }
        }

        bool _isSelected;
        public bool isSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        int _money;
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        Color _paintcolor;
        public Color paintcolor
        {
            get { return _paintcolor; }
            set { _paintcolor = value; }
        }

        string _icon;
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        string _resouce;
        public string resouce
        {
            get { return _resouce; }
            set { _resouce = value; }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // Each TryGet call assigns its field through out, so reloading a record overwrites
            // every value, and paintcolor is read as a Color, not as text.
            Key = key;
            dict.TryGetBool("isunlcok", out _isunlcok);
            dict.TryGetBool("isSelected", out _isSelected);
            dict.TryGetInt("money", out _money);
            dict.TryGetColor("paintcolor", out _paintcolor);
            dict.TryGetString("icon", out _icon);
            dict.TryGetString("resouce", out _resouce);
        }
    }
}
