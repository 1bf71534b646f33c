using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// A bool kept in PlayerPrefs under a key, stored as 1 or 0. Read on every access, so a
    /// reloaded store is seen at once.
    /// </summary>
    public class SerializedPrefsBool
    {
        private readonly string _key;
        private readonly bool _defaultValue;

        public SerializedPrefsBool(string key, bool defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        public bool Value
        {
            get { return PlayerPrefs.GetInt(_key, _defaultValue ? 1 : 0) == 1; }
            set { PlayerPrefs.SetInt(_key, value ? 1 : 0); }
        }
    }
}
