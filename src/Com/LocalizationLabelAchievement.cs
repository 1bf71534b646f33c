/*
 * Works like the base label but strips every occurrence of the text found under the key
 * Achieve.TextToDelete from the looked-up string before writing it to all labels.
 */
using UnityEngine;
using SmartLocalization;

namespace Assets.Scripts.Com
{
    public class LocalizationLabelAchievement : LocalizationLabel
    {
        #region Private Methods
        protected override void SetLabel()
        {
            var text = LanguageManager.Instance.GetTextValue(_key);
            text = text.Replace(LanguageManager.Instance.GetTextValue("Achieve.TextToDelete"), string.Empty);
            _labels.ForEach(a =>
            {
                a.text = text;
            });
        }
        #endregion
    }
}
