using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// An int kept in PlayerPrefs under a key. Read on every access, so a reloaded store is seen
    /// at once.
    /// </summary>
    public class SerializedPrefsInt
    {
        private readonly string _key;
        private readonly int _defaultValue;

        public SerializedPrefsInt(string key, int defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        public int Value
        {
            get { return PlayerPrefs.GetInt(_key, _defaultValue); }
            set { PlayerPrefs.SetInt(_key, value); }
        }
    }
}
