using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// On the item prefab: the item's end animation, played when the repair is complete.
    /// </summary>
    public class EndGameItemAnimation : MonoBehaviour
    {
        private const string EndTriggerName = "End";

        [SerializeField]
        private float _animationLength = 1f;

        /// <summary>
        /// Fires the "End" trigger of the Animator on this object and returns the animation's
        /// length in seconds.
        /// </summary>
        public float Animation()
        {
            var animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetTrigger(EndTriggerName);
            }
            return _animationLength;
        }
    }
}
