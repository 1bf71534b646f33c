using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Base of the game's buttons: a tap on the button's collider calls ButtonPressed, which by
    /// default runs ButtonAction. Turning the collider off blocks presses, since the engine sends
    /// mouse messages only to enabled colliders.
    /// </summary>
    public abstract class AbstractButton : MonoBehaviour
    {
        #region MONO

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>
        /// A press counts once the finger is lifted over the same collider it went down on.
        /// </summary>
        private void OnMouseUpAsButton()
        {
            ButtonPressed();
        }

        #endregion

        #region METHOD

        protected virtual void ButtonPressed()
        {
            ButtonAction();
        }

        protected virtual void ButtonAction()
        {
        }

        #endregion
    }
}
