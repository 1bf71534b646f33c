/*
 * Instrument that is itself a replacement part, identified by an integer id set through
 * SetInstumentID. Dropping it on a broken part that accepts that id removes it from its panel
 * slot, attaches it to the part with a tween and reports the repair to the game controller. Any
 * other drop sends it back with the wrong-answer sound. Drag start and the return to the start
 * position are forwarded to hooks that subclasses use for visual changes.
 */
using System.Linq;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_NewPart : AbstractInstrument
    {
        protected int _instrument;

        [SerializeField]
        private float _goToPosTime = .5f;

        public int InstrumentId
        {
            get
            {
                return _instrument;
            }
        }

        public void SetInstumentID(int id)
        {
            this._instrument = id;
        }

        protected override void Start()
        {
            base.Start();
            SetDragEnable(true);
        }

        protected override void StartDrag()
        {
            // Does not call the base method, so no DragState or drag scaling is applied.
            NewPartStartDragEvent();
        }

        protected override void OnStartPos()
        {
            // Only a return that happens while not dragging counts as the end-of-drag event.
            if (!_isDrag)
            {
                NewPartEndDragEvent();
            }
        }

        protected override void EndDrag()
        {
            // If several accepting parts are hit, the first one is used.
            var brokenPart = GetAllHitBrokenPart().FirstOrDefault(a => a.CompareInstrument(this._instrument));

            if (brokenPart != null)
            {
                InstrumentAction(brokenPart);
            }
            else
            {
                this.EndAction();
				SceneSoundManager.PlayLocalizableGameWrong();
            }
        }

        private void InstrumentAction(AbstractBrokenPart brokenPart)
        {
            this.SetDragEnable(false);
            base.collider.enabled = false;
            this._instrumentController.RemoveInstrumentFromPanel(this._currentPanelWP);
            SceneSoundManager.PlayLocalizableGamePrise();
            NewPartAction(brokenPart);

            // The broken part's collider is disabled so later hit tests no longer find it.
            brokenPart.collider.enabled = false;

            this._gameController.PartRepaired(brokenPart);
        }

        protected virtual void NewPartAction(AbstractBrokenPart brokenPart)
        {
			TutorialController.SetTutorialComplete();
            brokenPart.Action(this.gameObject);
            // Reparenting before the tween makes the local target zero equal to the part's own
            // position. The move takes _goToPosTime, 0.5 s by default.
            this.transform.parent = brokenPart.transform;

            iTween.MoveTo(
                this.gameObject, 
                iTween.Hash(
                "position", Vector3.zero, 
                "time", _goToPosTime, 
                "islocal", true, 
                "easetype", tweenEaseTypeOld.linear,
                "oncomplete", "CompletePartAction",
                "oncompleteparams", brokenPart));
                
            SceneSoundManager.SoundPlay("ItemPartPlaced");
        }

        /// <summary>
        /// Invoked by name from the iTween oncomplete in NewPartAction, so renaming it stops the
        /// energy check from running.
        /// </summary>
        protected void CompletePartAction(AbstractBrokenPart brokenPart)
        {
            brokenPart.CheckEnergyAccruement();       
        }

        protected virtual void NewPartStartDragEvent()
        {

        }

        protected virtual void NewPartEndDragEvent()
        {

        }

        protected override void SetItemPosition()
        {
            _gameController.SetNewPos(new Vector2(this.transform.position.x, this.transform.position.y));
        }
    }
}
