/*
 * Pairs a dialog button label with an optional callback. Action runs the callback if one was given
 * and otherwise does nothing, so a label-only button just closes the dialog.
 */
using System;

namespace Assets.Scripts.Com
{
    public class MobileSystemDialogButton
    {
        public string ButtonLabel;
        private Action _buttonAction;

        public MobileSystemDialogButton(string buttonLabel, Action buttonAction = null)
        {
            ButtonLabel = buttonLabel;
            _buttonAction = buttonAction;
        }

        public void Action()
        {
            if (_buttonAction != null)
                _buttonAction();
        }
    }
}
