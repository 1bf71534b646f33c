using UnityEngine;

namespace Assets.Scripts.Com.Rooms
{
    /// <summary>
    /// A room object that reacts to a tap on its collider with StartAnim. By default that plays
    /// the object's Animator.
    /// </summary>
    public class InteractiveObject : MonoBehaviour
    {
        /// <summary>
        /// The Animator trigger that AnimatorPlay sets.
        /// </summary>
        private const string ActionTrigger = "Action";

        private Animator _animator;

        #region MONO

        protected virtual void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        protected virtual void OnMouseUpAsButton()
        {
            StartAnim();
        }

        #endregion

        #region METHOD

        protected virtual void StartAnim()
        {
            AnimatorPlay();
        }

        /// <summary>
        /// Does nothing on an object without an Animator.
        /// </summary>
        protected void AnimatorPlay()
        {
            if (_animator != null)
            {
                _animator.SetTrigger(ActionTrigger);
            }
        }

        #endregion
    }
}
