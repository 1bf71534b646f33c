using System;
using UnityEngine;

namespace Assets.Scripts.Com.Game.BrokenPart
{
    /// <summary>
    /// Dirt that a shading tool rubs away: each FadeStep call, one per frame under the tool, takes
    /// off a step of its sprites' alpha, and after _shadingTime seconds of rubbing it is clean.
    /// </summary>
    public class BrokenPart_SimpleShading : AbstractBrokenPart
    {
        #region Data
        [SerializeField]
        private Enums.Instruments _instrument;

        [SerializeField]
        private float _shadingTime = 1f;

        private float _alpha = 1f;
        private bool _isShaded;
        #endregion

        /// <summary>
        /// When clean it is repaired (battery, one use of the tool less, phase list) and then
        /// onShaded is called.
        /// </summary>
        public void FadeStep(Action onShaded)
        {
            if (_isShaded)
            {
                return;
            }
            _alpha = Mathf.Max(_alpha - Time.deltaTime / _shadingTime, 0f);
            _TweenAlphaSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, _alpha));
            if (_alpha > 0f)
            {
                return;
            }
            _isShaded = true;
            Deactivate();
            _gameController.InstrumentAction(this);
            _gameController.PartRepaired(this);
            onShaded();
        }

        #region Overrides
        protected override void SetPartType()
        {
            _partType = Enums.BrokenPartType.ShadingPart;
        }

        protected override bool Compare(Enums.Instruments instrument)
        {
            return !_isShaded && instrument != Enums.Instruments.none && instrument == _instrument;
        }

        protected override Enums.Instruments RequestInstrument()
        {
            return _instrument;
        }

        protected override GameObject GetHelpInstrumentPrefab()
        {
            return FindObjectOfType<InstrumentController>().GetInstrumentPrefab(_instrument);
        }
        #endregion
    }
}
