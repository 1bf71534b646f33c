/*
 * Answer button that hands itself to the window, which looks up its number in the button list.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services
{
    public class ParentControlCompareButton : AbstractButton
    {
        [SerializeField]
        private ParentalControlWindow _window;

        protected override void ButtonAction()
        {
            _window.InputNumber(this);
        }
    }
}
