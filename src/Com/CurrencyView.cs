using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// A button that shows the battery count and follows its changes.
    /// </summary>
    public class CurrencyView : AbstractButton
    {
        [SerializeField]
        private tk2dTextMesh _currencyLabel;

        #region MONO

        protected override void OnEnable()
        {
            base.OnEnable();
            CurrencyController.OnCurrencyChanged += ShowCount;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            CurrencyController.OnCurrencyChanged -= ShowCount;
        }

        protected virtual void Start()
        {
            ShowCount(CurrencyController.CurrencyCount);
        }

        #endregion

        #region METHOD

        /// <summary>
        /// A view left without a label (e.g. a hint button that only spends) shows nothing.
        /// </summary>
        private void ShowCount(int count)
        {
            if (_currencyLabel != null)
            {
                _currencyLabel.text = count.ToString();
            }
        }

        #endregion
    }
}
