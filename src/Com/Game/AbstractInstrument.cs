/*
 * Base behaviour for draggable repair instruments. While a drag is active, Update moves the item
 * via SetItemPosition, sweeps a sphere from a check point to collect AbstractBrokenPart objects
 * under it, and passes them to OnDragInstrumentAction, or calls OnDragInstrumentNoAction when
 * nothing is hit. Subclasses fill in those hooks and InstrumentScaleTo. This class keeps the
 * animator State parameter and the panel slot the instrument sits in. EndAction is the shared
 * return path, resetting scale, animator state and position. Start looks up the animator and the
 * game and instrument controllers that the hooks rely on.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;
using Assets.Scripts.Com.PlatformController;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
    public abstract class AbstractInstrument : AbstractDragItem
    {
        /// <summary>
        /// Values written to the animator integer "State" by SetAnimatorState: 0 at rest, 1 while
        /// dragging, 2 while acting on a part.
        /// </summary>
        protected const int IdleState = 0;
        protected const int DragState = 1;
        protected const int ActionState = 2;

	    /// <summary>
	    /// Sprites carrying this tag are left out of the alpha list built in Start.
	    /// </summary>
	    protected const string PanelDragObjTag = "PanelDragObject";

	    protected const string StateAnimatorParamName = "State";
        protected const string AnimatorAction2TriggerName = "Action";

        #region Instrument variables

	    private bool _isOnTop;
        
        [SerializeField] 
        protected string		_instrumentSoundName;

        [SerializeField] 
        protected Transform 	_checkTargetPoint;

        [SerializeField]
        private float			_checkTargetRadius = .5f;

        /// <summary>
        /// When set, GetAllHitBrokenPart also casts from the instrument's own transform and merges
        /// those hits into the result.
        /// </summary>
        [SerializeField]
        private bool			_isSelfTransformCast;

        /// <summary>
        /// Panel slot that currently holds this instrument. GoToNewPanelPW empties it before
        /// switching, and DestroyInstrument hands it to the instrument controller.
        /// </summary>
        protected InstrumentWp 		    _currentPanelWP;
        protected Animator 	            _animator;
        protected GameController 	    _gameController;
        protected InstrumentController 	_instrumentController;

        /// <summary>
        /// While false, GoToNewPanelPW ignores requests to move to another slot.
        /// </summary>
        [HideInInspector]
        public bool                     _isStarted = false;

        #endregion
	    #region Virtual/override methods

	    protected virtual void Start()
	    {
	        // Panel-drag sprites are excluded, and the remaining ones get alpha 1 on the next line
	        // so they start fully opaque.
	        _TweenAlphaSprites = GetComponentsInChildren<tk2dSprite>()
	            .Where(a => a.tag != PanelDragObjTag)
	            .ToList();

			_TweenAlphaSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, 1));

	        // GetComponentsInChildren includes this object itself, so an animator on the root
	        // comes first. The result may be null, which SetAnimatorState tolerates.
	        _animator = GetComponentsInChildren<Animator>().FirstOrDefault();

	        _gameController = FindObjectOfType<GameController>();
	        _instrumentController = FindObjectOfType<InstrumentController>();
	    }

        public void SetInstrumentEnable()
        {
            this.SetDragEnable(true);
            this.SetStartPos(this.transform.localPosition);
        }

        public void SetStartPanelWp(InstrumentWp wp)
        {
            this._currentPanelWP = wp;
        }

        /// <summary>
        /// The new slot takes the object and becomes its parent before the old slot is emptied and
        /// replaced. EndAction then sends the instrument back to its start position.
        /// </summary>
        public void GoToNewPanelPW(InstrumentWp wp)
        {
            if (this._isStarted)
            {
                wp.Item = this.gameObject;
                this.transform.parent = wp.Wp;

                this._currentPanelWP.Item = null;
                this._currentPanelWP = wp;

                this.EndAction();
            }
        }

	    protected void SetAnimatorState(int state)
	    {
	        if (_animator != null)
	        {
	            _animator.SetInteger(StateAnimatorParamName, state);
	        }
	    }

        #endregion
        #region Base methods

	    /// <summary>
	    /// Entering a drag sets DragState and scales the instrument to the platform-specific drag
	    /// scale.
	    /// </summary>
	    protected override void StartDrag()
	    {
	        SetAnimatorState(DragState);
			InstrumentScaleTo(GamePlatformController.GetInstrumentIPhoneScaleKoef());
	    }

	    protected override void EndDrag()
	    {
	        
	    }

        /// <summary>
        /// Undoes a drag in three steps: scale back to 1, switch the animator to IdleState, then
        /// call GoToStartPos.
        /// </summary>
        protected void EndAction()
        {
            InstrumentScaleTo(1);
            SetAnimatorState(IdleState);
            GoToStartPos();
        }

        protected virtual void InstrumentScaleTo(float scale)
        {

        }

        /// <summary>
        /// If no check point is assigned, the own transform is stored as the check point for all
        /// later calls.
        /// </summary>
        protected List<AbstractBrokenPart> GetAllHitBrokenPart()
        {
            if (_checkTargetPoint == null)
            {
                _checkTargetPoint = this.transform;
            }

            var parts = GetHitBrokenPartPerTransform(_checkTargetPoint);

            // Self-cast hits are appended only if not already in the list, compared by reference,
            // so a part under both points appears once.
            if (_isSelfTransformCast)
            {
                var selfParts = GetHitBrokenPartPerTransform(this.transform);

                foreach (var part in selfParts)
                {
                    if (parts.Find(a => a == part) == null)
                    {
                        parts.Add(part);
                    }
                }
            }

            return parts;
        }

        private List<AbstractBrokenPart> GetHitBrokenPartPerTransform(Transform checkTargetPoint)
        {
            // The cast starts at z = -100 at the point's x and y and sweeps 300 units along its
            // forward axis. With forward = +z, that covers z from -100 to 200. Start and end are
            // equal, so the capsule acts as a sphere of _checkTargetRadius.
            var p = new Vector3(checkTargetPoint.position.x, checkTargetPoint.position.y, -100);

            var hits = Physics.CapsuleCastAll(
                p,
                p,
                _checkTargetRadius,  
                checkTargetPoint.forward,
                300)
                .ToList();

            // Keeps only hits whose own transform carries an AbstractBrokenPart. Duplicates within
            // one cast are not removed here.
            return hits.Select(a => a.transform.GetComponent<AbstractBrokenPart>()).Where(a => a != null).ToList();
        }

        /// <summary>
        /// Does work only while _isDrag is set: first the position update, then the hit test, then
        /// exactly one of the two hooks.
        /// </summary>
        void Update()
        {
            if (this._isDrag)
            {
                SetItemPosition();
                var brokenParts = GetAllHitBrokenPart();
	            
                if (brokenParts.Count > 0)
                {
                    OnDragInstrumentAction(brokenParts);
                }
                else
                {
                    OnDragInstrumentNoAction();
                }
            }
        }

	    protected virtual void SetItemPosition()
	    {
	        
	    }

	    protected override void DestroyInstrument()
	    {
	        // Frees the panel slot through the instrument controller before the object is
	        // destroyed.
	        _instrumentController.RemoveInstrumentFromPanel(_currentPanelWP);
	        Destroy(this.gameObject);
	    }

	    protected virtual void OnDragInstrumentAction(List<AbstractBrokenPart> brokenParts)
	    {
	        
	    }

	    protected virtual void OnDragInstrumentNoAction()
	    {
	        
	    }

        #endregion

    }
}
