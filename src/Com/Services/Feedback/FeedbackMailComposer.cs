using System;
using UnityEngine;

namespace Assets.Scripts.Com.Services.Feedback
{
    public static class FeedbackMailComposer
    {
        /// <summary>
        /// Placeholder address for the game's feedback mail.
        /// </summary>
        private const string FeedbackMail = "feedback@example.com";
        private const string Subject = "Feedback";

        /// <summary>
        /// Opens the device's mail app with the feedback address, the subject and the body.
        /// </summary>
        public static void Open(string body)
        {
            Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", FeedbackMail,
                Uri.EscapeDataString(Subject), Uri.EscapeDataString(body ?? string.Empty)));
        }
    }
}
