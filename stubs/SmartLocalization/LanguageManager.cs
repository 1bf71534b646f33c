// Stands in for SmartLocalization's language manager. A language ships when its file exists:
// Resources "Localization/Language.<code>" (a TextAsset holding a JSON object, key -> text).
// English is loaded first. GetTextValue returns null for a missing key (as the add-on does).
// Audio keys hold the Resources path of their AudioClip.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        private const string LanguageFilePath = "Localization/Language.";
        private const string DefaultLanguage = "en";

        private static LanguageManager _instance;
        private Dictionary<string, string> _texts;

        /// <summary>
        /// The manager in the scene; made (with English loaded) on first use.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<LanguageManager>();
                    if (_instance == null)
                    {
                        _instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    }
                }
                if (_instance._texts == null)
                {
                    _instance.ChangeLanguage(new SmartCultureInfo(DefaultLanguage));
                }
                return _instance;
            }
        }

        public static void SetDontDestroyOnLoad()
        {
            DontDestroyOnLoad(Instance.gameObject);
        }

        public string GetTextValue(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : null;
        }

        public bool HasKey(string key)
        {
            return _texts.ContainsKey(key);
        }

        public AudioClip GetAudioClip(string key)
        {
            var path = GetTextValue(key);
            return path == null ? null : Resources.Load(path) as AudioClip;
        }

        /// <summary>
        /// The system's UI language if a file ships for it, else null.
        /// </summary>
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            var code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return LoadFile(code) != null ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo culture)
        {
            var file = LoadFile(culture.languageCode);
            if (file == null)
            {
                Debug.LogError("LanguageManager: no language file for " + culture.languageCode);
                if (_texts == null)
                {
                    _texts = new Dictionary<string, string>();
                }
                return;
            }
            _texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text);
        }

        private static TextAsset LoadFile(string languageCode)
        {
            return Resources.Load(LanguageFilePath + languageCode) as TextAsset;
        }
    }
}
