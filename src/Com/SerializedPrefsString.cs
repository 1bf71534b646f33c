using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// A string kept in PlayerPrefs under a key. Read on every access, so a reloaded store is
    /// seen at once.
    /// </summary>
    public class SerializedPrefsString
    {
        private readonly string _key;
        private readonly string _defaultValue;

        public SerializedPrefsString(string key, string defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        public string Value
        {
            get { return PlayerPrefs.GetString(_key, _defaultValue); }
            set { PlayerPrefs.SetString(_key, value); }
        }
    }
}
