/*
 * Holds one car's saved record as plain fields and fills them from a dictionary in LoadFromDict,
 * reading each value under a key spelled the same as its property. The properties only pass values
 * to and from their backing fields, with no checks or limits, so callers may set anything. Paint
 * and tyre are saved as item keys and replaced by the GDEItemData records found under those keys
 * in GDEDataManager.DataDictionary, while the side-rail list is read from the car's own
 * dictionary.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A car: unlocked, its paint, tyre and side rails (Item records by key), its level and handling.
    /// </summary>
    public class GDECarData : IGDEData
    {
        /// <summary>
        /// Only LoadFromDict sets Key.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// The backing fields are passed as out arguments, so LoadFromDict writes them without
        /// going through the setters.
        /// </summary>
        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; }
        }

        GDEItemData _nowpaint;
        public GDEItemData nowpaint
        {
            get { return _nowpaint; }
            set { _nowpaint = value; }
        }

        GDEItemData _nowwheel;
        public GDEItemData nowwheel
        {
            get { return _nowwheel; }
            set { _nowwheel = value; }
        }

        List<GDEItemData> _borad_list;
        public List<GDEItemData> borad_list
        {
            get { return _borad_list; }
            set { _borad_list = value; }
        }

        float _handl;
        public float handl
        {
            get { return _handl; }
            set { _handl = value; }
        }

        int _nowLevel;
        public int nowLevel
        {
            get { return _nowLevel; }
            set { _nowLevel = value; }
        }

        float _handlAdd;
        public float handlAdd
        {
            get { return _handlAdd; }
            set { _handlAdd = value; }
        }

        float _SteerAngle;
        public float SteerAngle
        {
            get { return _SteerAngle; }
            set { _SteerAngle = value; }
        }

        float _highSpeed;
        public float highSpeed
        {
            get { return _highSpeed; }
            set { _highSpeed = value; }
        }

        float _speed;
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        float _speedAdd;
        public float speedAdd
        {
            get { return _speedAdd; }
            set { _speedAdd = value; }
        }

        float _EngineTorque;
        public float EngineTorque
        {
            get { return _EngineTorque; }
            set { _EngineTorque = value; }
        }

        float _fullStateSpeed;
        public float fullStateSpeed
        {
            get { return _fullStateSpeed; }
            set { _fullStateSpeed = value; }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // Every read goes through an out parameter, which the language requires the callee to
            // assign, so each call overwrites every field, even when its key is absent from dict.
            Key = key;
            dict.TryGetBool("isunlcok", out _isunlcok);
            string nowpaintKey;
            // The record stores only the item's key; the car keeps the record that the shared data
            // dictionary holds under that key, not the key string itself.
            dict.TryGetString("nowpaint", out nowpaintKey);
            GDEDataManager.DataDictionary.TryGetCustom(nowpaintKey, out _nowpaint);
            string nowwheelKey;
            dict.TryGetString("nowwheel", out nowwheelKey);
            GDEDataManager.DataDictionary.TryGetCustom(nowwheelKey, out _nowwheel);
            // Unlike paint and tyre, the side-rail list is read from this car's own dictionary.
            dict.TryGetCustomList("borad_list", out _borad_list);
            dict.TryGetFloat("handl", out _handl);
            dict.TryGetInt("nowLevel", out _nowLevel);
            dict.TryGetFloat("handlAdd", out _handlAdd);
            dict.TryGetFloat("SteerAngle", out _SteerAngle);
            dict.TryGetFloat("highSpeed", out _highSpeed);
            dict.TryGetFloat("speed", out _speed);
            dict.TryGetFloat("speedAdd", out _speedAdd);
            dict.TryGetFloat("EngineTorque", out _EngineTorque);
            dict.TryGetFloat("fullStateSpeed", out _fullStateSpeed);
        }
    }
}
