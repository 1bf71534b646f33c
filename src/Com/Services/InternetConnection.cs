/*
 * Runs onConnected when the device reports any network reachability. Otherwise it shows a
 * localized one-button dialog whose text follows the message kind, then runs onFailed.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com.Services
{
    public static class InternetConnection
    {
        /// <summary>
        /// The kind of message shown when there is no connection; its localization key is
        /// "InternetConnection." plus the name.
        /// </summary>
        public enum ConnectionLostMessage
        {
            transition
        }

        public static void CheckConnection(Action onConnected, Action onFailed, ConnectionLostMessage message)
        {
            // Reachability only says a network is available, not that any server answers.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                onConnected();
                return;
            }

            // The key uses the enum name, so transition reads InternetConnection.transition.
            new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InternetConnection.Title"),
                LanguageManager.Instance.GetTextValue("InternetConnection." + message),
                new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok")) }).Show();

            // onFailed may be null, but onConnected is called without a check and must be given.
            if (onFailed != null)
                onFailed();
        }
    }
}
