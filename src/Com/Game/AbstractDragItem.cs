using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// An item the finger drags: a press starts the drag while drag is enabled for the item and
    /// GameController's CommonDragEnable allows it, the item follows the finger, and a release ends
    /// the drag. A release over the open trash basket destroys the item instead.
    /// </summary>
    public abstract class AbstractDragItem : MonoBehaviour
    {
        private const float GoToStartPosTime = .3f;
        private const float DestroyFadeTime = .3f;

        #region Data
        protected bool _isDrag;
        protected List<tk2dSprite> _TweenAlphaSprites = new List<tk2dSprite>();

        private bool _isDragEnable;
        private Vector3 _startPos;
        #endregion

        #region Virtual methods

        /// <summary>
        /// By default every sprite of the item fades when it is destroyed in the basket.
        /// </summary>
        protected virtual void Awake()
        {
            _TweenAlphaSprites = GetComponentsInChildren<tk2dSprite>().ToList();
        }

        protected virtual void StartDrag()
        {

        }

        protected virtual void EndDrag()
        {

        }

        /// <summary>
        /// Dropped on the open trash basket: the item fades out and is destroyed.
        /// </summary>
        protected virtual void DestroyInstrument()
        {
            SetDragEnable(false);
            collider.enabled = false;
            _TweenAlphaSprites.ForEach(a => a.SetAlpha(DestroyFadeTime, 0f));
            Destroy(gameObject, DestroyFadeTime);
        }

        protected virtual void OnStartPos()
        {

        }
        #endregion

        #region Drag state
        protected void SetDragEnable(bool enable)
        {
            _isDragEnable = enable;
        }

        public void SetDragEnablePublic(bool enable)
        {
            SetDragEnable(enable);
        }

        public bool GetDragAvalibal()
        {
            return _isDragEnable;
        }

        /// <summary>
        /// The start position is local to the item's parent.
        /// </summary>
        protected void SetStartPos(Vector3 localPosition)
        {
            _startPos = localPosition;
        }

        protected void GoToStartPos()
        {
            LeanTween.cancel(gameObject);
            LeanTween.moveLocal(gameObject, _startPos, GoToStartPosTime).setOnComplete(OnStartPos);
        }

        protected void SetColliderEnabledDelay(float delay)
        {
            collider.enabled = false;
            StartCoroutine(EnableCollider(delay));
        }

        private IEnumerator EnableCollider(float delay)
        {
            yield return new WaitForSeconds(delay);
            // A hint copy has its colliders removed, so there may be none any more.
            if (collider != null)
            {
                collider.enabled = true;
            }
        }
        #endregion

        #region Mouse
        private void OnMouseDown()
        {
            var gameController = SceneManager<GameController>.Instance;
            if (!_isDragEnable || (gameController != null && !gameController.CommonDragEnable))
            {
                return;
            }
            // A press stops the way back to the start position.
            LeanTween.cancel(gameObject);
            HelpButton.HideActiveHelp();
            _isDrag = true;
            StartDrag();
        }

        private void OnMouseDrag()
        {
            // An item whose drag was switched off while held stays where it is.
            if (!_isDrag || !_isDragEnable)
            {
                return;
            }
            Vector3 pointer = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
            var position = Camera.main.ScreenToWorldPoint(pointer);
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }

        private void OnMouseUp()
        {
            if (!_isDrag)
            {
                return;
            }
            _isDrag = false;

            var trashBasket = FindObjectOfType<TrashBasket_controller>();
            if (_isDragEnable && trashBasket != null && trashBasket.IsItemInside(transform.position))
            {
                DestroyInstrument();
            }
            else
            {
                EndDrag();
            }
        }
        #endregion
    }
}
