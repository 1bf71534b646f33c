using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// A part made of pieces. Phase one: a tool works on it. Phase two: it is dragged out to the
    /// trash basket and its new part from the panel takes its place. Phase three: the tool works
    /// on it again. Without a tool it only goes through phase two.
    /// </summary>
    public class BrokenPart_Composite : AbstractBrokenPart
    {
        private const float ExtractFadeTime = .3f;

        #region Data
        [SerializeField]
        private Enums.Instruments _instrument;

        /// <summary>
        /// The new part (an Instrument_NewPart prefab) the panel offers in phase two.
        /// </summary>
        [SerializeField]
        private GameObject _panelPart;

        /// <summary>
        /// Hidden until a consumable new part is applied.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _showedSprites = new List<tk2dSprite>();

        private int _phaseTwoInstrumentId;
        private bool _isInstrumentDone;
        private bool _isExtracted;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            // Only the broken piece fades when it goes to the basket.
            _TweenAlphaSprites = _TweenAlphaSprites.Except(_showedSprites).ToList();
            _showedSprites.ForEach(a => a.renderer.enabled = false);
            SetStartPos(transform.localPosition);
        }

        #region Phase two
        public void SetStateTwo()
        {
            _isInstrumentDone = false;
            collider.enabled = true;
            SetDragEnable(true);
            StartCoroutine(ShowTrashBasketHelp());
        }

        /// <summary>
        /// If the part is still in place after a while, a hand shows the way to the basket.
        /// </summary>
        private IEnumerator ShowTrashBasketHelp()
        {
            yield return new WaitForSeconds(HelpTrashBasket._showTimeDelay);
            if (!_isExtracted && _gameController.CommonDragEnable && HelpButton._touchHelpPrefab != null)
            {
                var help = Instantiate(HelpButton._touchHelpPrefab) as GameObject;
                help.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
            }
        }

        public void ShowShowedSprites()
        {
            _showedSprites.ForEach(a => a.renderer.enabled = true);
        }

        protected override void StartDrag()
        {
            _gameController.ExtractPartEvent(this);
        }

        /// <summary>
        /// Released anywhere but in the basket: the part goes back.
        /// </summary>
        protected override void EndDrag()
        {
            GoToStartPos();
        }

        /// <summary>
        /// The part is back in place, taken out or not: the drag out is over.
        /// </summary>
        protected override void OnStartPos()
        {
            _gameController.RemovePartEvent(this);
        }

        /// <summary>
        /// In the basket the broken piece fades out; the part itself goes back, empty, as the
        /// place of the new part.
        /// </summary>
        protected override void DestroyInstrument()
        {
            _isExtracted = true;
            SetDragEnable(false);
            StartCoroutine(Extract());
        }

        private IEnumerator Extract()
        {
            _TweenAlphaSprites.ForEach(a => a.SetAlpha(ExtractFadeTime, 0f));
            yield return new WaitForSeconds(ExtractFadeTime);
            GoToStartPos();
        }
        #endregion

        #region Overrides
        protected override void SetPartType()
        {
            _partType = Enums.BrokenPartType.CompositePart;
        }

        /// <summary>
        /// A tool in phase one or three; in phase two the new part placed on it.
        /// </summary>
        protected override void InstrumentAction(GameObject instrument)
        {
            var phase = _gameController.GetCurrentGamePhase();
            if (phase != Enums.GamePhase.one && phase != Enums.GamePhase.three)
            {
                return;
            }
            _isInstrumentDone = true;
            _gameController.InstrumentAction(this);
            // The battery comes when the part is done: after phase three.
            if (phase == Enums.GamePhase.three)
            {
                Deactivate();
            }
            else
            {
                collider.enabled = false;
            }
            _gameController.PartRepaired(this);
        }

        /// <summary>
        /// The new part is in place. A part without a tool is done now and earns its battery.
        /// </summary>
        public override void CheckEnergyAccruement()
        {
            if (_instrument == Enums.Instruments.none)
            {
                Deactivate();
            }
        }

        protected override bool Compare(Enums.Instruments instrument)
        {
            var phase = _gameController.GetCurrentGamePhase();
            return instrument != Enums.Instruments.none && instrument == _instrument && !_isInstrumentDone &&
                   (phase == Enums.GamePhase.one || phase == Enums.GamePhase.three);
        }

        /// <summary>
        /// The new part fits only once the broken piece is in the basket.
        /// </summary>
        protected override bool Compare(int instrument)
        {
            return _isExtracted && instrument == _phaseTwoInstrumentId;
        }

        protected override Enums.Instruments RequestInstrument()
        {
            return _instrument;
        }

        protected override GameObject PanelPart()
        {
            return _panelPart;
        }

        protected override void SetPhaseTwoInstrumentID(int id)
        {
            _phaseTwoInstrumentId = id;
        }

        protected override int GetPhaseTwoInstrumentID()
        {
            return _phaseTwoInstrumentId;
        }

        /// <summary>
        /// The hint shows the new part in phase two and the tool otherwise.
        /// </summary>
        protected override GameObject GetHelpInstrumentPrefab()
        {
            if (_gameController.GetCurrentGamePhase() == Enums.GamePhase.two)
            {
                return _panelPart;
            }
            return FindObjectOfType<InstrumentController>().GetInstrumentPrefab(_instrument);
        }
        #endregion
    }
}
