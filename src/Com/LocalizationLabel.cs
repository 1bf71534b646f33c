/*
 * Writes one localized string, looked up by _key, into every text mesh in _labels; in this class
 * only Start calls SetLabel, and subclasses override it to change the text or the layout around
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Localization label.
    /// </summary>
    public class LocalizationLabel : MonoBehaviour
    {
        [SerializeField]
        protected string _key;
        [SerializeField]
        protected List<tk2dTextMesh> _labels = new List<tk2dTextMesh>();

        #region Unity Methods
        void Start()
        {
            SetLabel();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the label.
        /// </summary>
        protected virtual void SetLabel()
        {
            var text = LanguageManager.Instance.GetTextValue(_key);
            _labels.ForEach(a =>
            {
                a.text = text;
            });
        }
        #endregion

    }
}
