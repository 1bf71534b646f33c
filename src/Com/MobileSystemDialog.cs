/*
 * Wraps native Android popups. Show picks a one-button message or a two-button dialog by the
 * number of buttons, and when the popup closes the matching button's action runs. On any other
 * platform Show does nothing after the empty check, and more than two buttons only logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class MobileSystemDialog
    {
        private string _titleText;
        private string _bodyText;
        private AndroidMessage _message;
        private AndroidDialog _dialog;
        private List<MobileSystemDialogButton> _buttons = new List<MobileSystemDialogButton>();

        public MobileSystemDialog(string titleText, string bodyText, List<MobileSystemDialogButton> buttons)
        {
            _titleText = titleText;
            _bodyText = bodyText;
            _buttons = buttons;
        }

        public void Show()
        {
            if (_buttons.IsNullOrEmpty())
            {
                Debug.LogError("MobileSystemDialog _buttons.Count = 0");
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                switch (_buttons.Count)
                {
                    case 1:
                        _message = AndroidMessage.Create(_titleText, _bodyText, _buttons[0].ButtonLabel);
                        // OnMessageClose removes this handler, so the action runs once for each
                        // Show.
                        _message.ActionComplete += OnMessageClose;
                        break;
                    case 2:
                        // Label order matters: OnDialogClose maps button 0 to the YES result and
                        // button 1 to NO.
                        _dialog = AndroidDialog.Create(_titleText, _bodyText, _buttons[0].ButtonLabel,
                            _buttons[1].ButtonLabel);
                        _dialog.ActionComplete += OnDialogClose;
                        break;
                    default:
                        Debug.LogError("Android MobileSystemDialog does not support _buttons.Count>2");
                        return;
                }
            }
        }

        private void OnMessageClose(AndroidDialogResult result)
        {
            _message.ActionComplete -= OnMessageClose;
            // Any result of the one-button message runs button 0's action.
            if (_buttons[0] != null)
                _buttons[0].Action();
        }

        private void OnDialogClose(AndroidDialogResult result)
        {
            _dialog.ActionComplete -= OnDialogClose;
            // Results other than YES and NO run no action.
            switch (result)
            {
                case AndroidDialogResult.YES:
                    if (_buttons[0] != null)
                        _buttons[0].Action();
                    break;
                case AndroidDialogResult.NO:
                    if (_buttons[1] != null)
                        _buttons[1].Action();
                    break;
            }
        }
    }
}
