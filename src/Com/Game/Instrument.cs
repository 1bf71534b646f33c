/*
 * Standard tool instrument. While dragged, a child object follows the touch point, and broken
 * parts that accept this instrument type are timed while they stay under it. A part that stays hit
 * for 1.5 seconds, or that is under the instrument on release, starts the InstrumentAction
 * coroutine. That coroutine tweens the child onto the part, calls the part's Action, plays the
 * action animation and sound, then returns everything via EndAction. Releasing over no matching
 * part snaps the child back and plays the wrong-answer sound. InstrumentFocusTimeData holds each
 * part's accumulated hover time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
	public class Instrument : AbstractInstrument
    {

        /// <summary>
        /// Seconds of hover needed before a part is acted on automatically. At 60 frames per second
        /// this is about 90 frames after the part is first seen.
        /// </summary>
        private const float FocusTargetTime = 1.5f;

	    #region Instrument variables

        [SerializeField] 
		protected Enums.Instruments				_instrument;

        /// <summary>
        /// Helper child created on the first drag and reused to turn the touch point into local
        /// coordinates.
        /// </summary>
        private Transform				_touchWP;
        private GameObject				_tweenObj;

        [SerializeField]
        private Vector2                 _tweenObjDragOffset = new Vector2(0, 0);

        [SerializeField]
        private Vector2                 _brokentPartOffset = new Vector2(0, 0);

        [SerializeField]
		private bool                    _isHardOffset;

        private float                   _timeActionAnim = .8f;
        private float                   _tweenObjMoveTime = .2f;

        /// <summary>
        /// Per-part hover timers. The second list buffers entries to drop so the first list is not
        /// modified while it is being enumerated.
        /// </summary>
        private List<InstrumentFocusTimeData> _brokenPartsFocusTime = new List<InstrumentFocusTimeData>();
        private List<InstrumentFocusTimeData> _brokenPartsFocusTimeForDelete = new List<InstrumentFocusTimeData>();
	    private bool _isFirstDrag = true;
        #endregion

        public Enums.Instruments InstrumentId
	    {
            get
            {
                return _instrument;
            }
	    }

		#region Base class overrided methods

	    protected override void Start()
	    {
	        base.Start();
			// The first child is the object that gets tweened, so the prefab needs at least one
			// child.
			_tweenObj = this.transform.GetChild(0).gameObject;
	    }

        protected override void OnDragInstrumentAction(List<AbstractBrokenPart> brokenParts)
        {
            // Only parts whose CompareInstrument accepts this instrument count.
            var needBrokenParts = brokenParts.Where(a => a.CompareInstrument(this._instrument)).ToList();

            if (needBrokenParts.Count > 0)
            {
                // Timers are pruned only on frames where some matching part is hit. On frames with
                // no match they are kept, so time from an earlier hover survives a short gap.
                foreach (var focusData in this._brokenPartsFocusTime)
                {
                    if (needBrokenParts.FirstOrDefault(a => a == focusData.BrokenPart) == null)
                    {
                        this._brokenPartsFocusTimeForDelete.Add(focusData);
                    }
                }

                _brokenPartsFocusTimeForDelete.ForEach(a => this._brokenPartsFocusTime.Remove(a));

                this._brokenPartsFocusTimeForDelete.Clear();

                foreach (var brokenPart in needBrokenParts)
                {
                    var focusData = _brokenPartsFocusTime.FirstOrDefault(a =>  a.BrokenPart == brokenPart);
                    
                    // A newly seen part starts at 0, and time is added only from its second
                    // consecutive frame.
                    if (focusData == null)
                    {
                        _brokenPartsFocusTime.Add(new InstrumentFocusTimeData(brokenPart));
                    }
                    else
                    {
                        focusData.FocusTime += Time.deltaTime;
                    }
                }

                // The first part to reach 1.5 s is acted on. All timers are then cleared so the
                // same hover does not fire again on the next frame.
                var focusedBrokenPart = _brokenPartsFocusTime.FirstOrDefault(a => a.FocusTime >= FocusTargetTime);

                if (focusedBrokenPart != null)
                {
                    StartCoroutine(InstrumentAction(focusedBrokenPart.BrokenPart));
                    _brokenPartsFocusTime.Clear();
                }

                SetAnimatorState(ActionState);
                // The sound is requested on every frame the instrument is over a matching part.
                SceneSoundManager.SoundPlayWithID("Instruments", InstrumentsSoundDictionary.GetSoundIdByInstrument(this._instrument));
            }
            else
            {
                SetAnimatorState(DragState);
                SceneSoundManager.SoundStop("Instruments");
            }
        }

        protected override void OnDragInstrumentNoAction()
        {
            SetAnimatorState(DragState);
            SceneSoundManager.SoundStop("Instruments");
        }

        /// <summary>
        /// Timeline: drag and collider are turned off, the child moves onto the part over 0.2 s,
        /// Action is called, the action animation runs for 0.8 s, the child tweens back to its
        /// local origin, then EndAction runs.
        /// </summary>
        protected IEnumerator InstrumentAction(AbstractBrokenPart brokenPart)
        {
			TutorialController.SetTutorialComplete();
            base.SetDragEnable(false);
            base.collider.enabled = false;

            if (!this._isHardOffset)
            {
                // Places the child so that the check point lands on the part. Example: child at
                // (2, 3) and check point at (2.5, 2) give offset (-0.5, 1), so for a part at (0,
                // 0) the child moves to (-0.5, 1).
                var brokentPartOffset = this._tweenObj.transform.position - this._checkTargetPoint.position;
                this._brokentPartOffset = new Vector2(brokentPartOffset.x, brokentPartOffset.y);
            }
            else
            {
                // With a fixed offset, the serialized value is used as is and the Action trigger
                // fires instead.
                _animator.SetTrigger(AnimatorAction2TriggerName);
            }

            this.MoveTweenObjToPos(new Vector2(brokenPart.transform.position.x , brokenPart.transform.position.y ) + this._brokentPartOffset, false);

            yield return new WaitForSeconds(this._tweenObjMoveTime);

            brokenPart.Action(this._tweenObj);

            SetAnimatorState(ActionState);
            SceneSoundManager.SoundPlayWithID("Instruments", InstrumentsSoundDictionary.GetSoundIdByInstrument(this._instrument));

            yield return new WaitForSeconds(this._timeActionAnim);

            this.MoveTweenObjToPos(Vector2.zero, true);
            // EndAction, called right after this, sets the state to IdleState.
            SetAnimatorState(DragState);
            SceneSoundManager.SoundStop("Instruments");

            base.EndAction();
        }

        protected override void StartDrag()
        {
            base.StartDrag();
            
			// The localized instrument sound plays only on the first drag of this instance.
			if (_isFirstDrag)
			{
				_isFirstDrag = false;
				SceneSoundManager.PlayLocalizableSound(_instrumentController.GetSoundKey(this._instrument));
			}
            
            if (_touchWP == null)
            {
                GameObject go = new GameObject();
                go.transform.parent = this.transform;
                _touchWP = go.transform;
            }

            _touchWP.localPosition = Vector3.zero;
            // The helper is reset and then placed at the touch point, and GetTouchPos keeps the
            // helper's own z. Example: a touch 0.4 units right of the instrument with offset (0,
            // 0.5) sends the child to local (0.4, 0.5) in 0.2 s.
            _touchWP.position = GetTouchPos();

            MoveTweenObjToPos(new Vector2(_touchWP.localPosition.x , _touchWP.localPosition.y ) + this._tweenObjDragOffset, true);
        }

        protected override void EndDrag()
        {
            // Skipped unless GetDragAvalibal is true. InstrumentAction calls SetDragEnable(false)
            // before its first yield.
            if (base.GetDragAvalibal())
            {
                var brokenPart = GetAllHitBrokenPart().FirstOrDefault(a => a.CompareInstrument(this._instrument));

                if (brokenPart != null)
                {
                    StartCoroutine(this.InstrumentAction(brokenPart));
                }
                else
                {
                    this.MoveTweenObjToPos(Vector2.zero, true);
                    EndAction();
					SceneSoundManager.PlayLocalizableGameWrong();
                }
            }
        }

        private Vector3 GetTouchPos()
        {
            var touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            return new Vector3(touchPos.x, touchPos.y, _touchWP.position.z);
        }

        protected void MoveTweenObjToPos(Vector2 newPos, bool isLocal)
        {
            // An iTween already on the child is destroyed first so an earlier move does not run
            // alongside this one.
            iTween tween = this._tweenObj.GetComponent<iTween>();

            if (tween != null)
            {
                Destroy(tween);
            }

			iTween.MoveTo(this._tweenObj,
				iTween.Hash("x", newPos.x, "y", newPos.y, "time", this._tweenObjMoveTime, "islocal", isLocal, "easetype", tweenEaseTypeOld.linear));
        }

        protected override void SetItemPosition()
        {
            // Reports the animator object's position, not the instrument root's, to the game
            // controller.
            _gameController.SetNewPos(new Vector2(this._animator.transform.position.x, _animator.transform.position.y));
        }

        protected override void InstrumentScaleTo(float scale)
        {
            // Scale is tweened on the animator object over 0.3 s, with z kept at 1.
            iTween.ScaleTo(_animator.gameObject, iTween.Hash("scale", new Vector3(scale, scale, 1), "time", .3f, "easetype", tweenEaseTypeOld.linear));
        }

        #endregion

    }

    /// <summary>
    /// Hover timer for one broken part, with FocusTime in seconds starting at 0.
    /// </summary>
    public class InstrumentFocusTimeData
    {
        public AbstractBrokenPart BrokenPart;
        public float FocusTime;

        public InstrumentFocusTimeData(AbstractBrokenPart brokenPart)
        {
            this.BrokenPart = brokenPart;
            this.FocusTime = 0;
        }
    }
}
