/*
 * Button that closes the parental check window as a failed check, so the window's success callback
 * is not run.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services
{
    public class ParentControlCloseButton : AbstractButton
    {
        [SerializeField]
        private ParentalControlWindow _window;

        protected override void ButtonAction()
        {
            _window.ParentControlComplite(state: false);
        }
    }
}
