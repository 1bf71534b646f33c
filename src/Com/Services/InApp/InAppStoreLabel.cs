/*
 * At Start, writes the localized store-connection text into the label, formatted with the fixed
 * store name Google Play.
 */
using UnityEngine;
using SmartLocalization;

namespace Assets.Scripts.Com.Services.InApp
{
    public class InAppStoreLabel : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh _label;

        private string StoreName
        {
            get
            {
                return "Google Play";
            }
        }

        private void Start()
        {
            _label.text = string.Format(LanguageManager.Instance.GetTextValue("Store.ConnectionToStore"), StoreName);
        }
    }
}
