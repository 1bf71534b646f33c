/*
 * While enabled, it listens for the back button event and shows a localized two-button exit
 * dialog. The first button quits the application and the second only dismisses the dialog.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class CloseAppButton : MonoBehaviour
    {
        void OnEnable()
        {
            // Paired with the removal in OnDisable, so a disabled or destroyed object stops
            // reacting and the static event keeps no stale handler.
            AndroidBackButton.OnClick += ButtonAction;
        }

        void OnDisable()
        {
            AndroidBackButton.OnClick -= ButtonAction;
        }

        private void ButtonAction()
        {
            var dialog = new MobileSystemDialog(
                LanguageManager.Instance.GetTextValue("ExitDialog.Title"),
                LanguageManager.Instance.GetTextValue("ExitDialog.Body"),
                new List<MobileSystemDialogButton>()
                {
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("ExitDialog.Yes"), CloseApp),
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("ExitDialog.No"))
                });
            dialog.Show();
        }

        void CloseApp()
        {
            Application.Quit();
        }
    }
}
