/*
 * At Start, keeps the language manager alive across scene loads and switches it to the device
 * culture when the manager reports that culture as supported; otherwise it only logs.
 */
using UnityEngine;
using SmartLocalization;

namespace Assets.Scripts.Com
{
    public class LocalizationController : SingletonMonoBehaviour<LocalizationController>
    {
        [SerializeField]
        private bool _useForceLang;
        [SerializeField]
        private string _localeID;

        #region Private Methods
        private void Start()
        {
            LanguageManager.SetDontDestroyOnLoad();


            var lang = LanguageManager.Instance.GetDeviceCultureIfSupported();
            // A null result leaves the language untouched here.
            if (lang != null)
            {
                Debug.Log(lang.languageCode);
                LanguageManager.Instance.ChangeLanguage(lang);
            }
            else
            {
                Debug.Log("Supported Lang is null");
            }
        }
        #endregion
    }
}
