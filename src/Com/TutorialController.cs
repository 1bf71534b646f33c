/*
 * Stores tutorial completion as a PlayerPrefs integer, 1 or 0. SetTutorialComplete saves it and
 * raises OnTutorialComplete only on the call that changes it from incomplete, so repeat calls
 * raise nothing.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class TutorialController
    {
        public static event Action OnTutorialComplete;

        private const string IsCompletePrefs = "TUTORIAL_IS_COMPLETE";

        public static bool IsComplete
        {
            get { return PlayerPrefs.GetInt(IsCompletePrefs, 0) != 0; }
            private set { PlayerPrefs.SetInt(IsCompletePrefs, value ? 1 : 0); }
        }

        public static void SetTutorialComplete()
        {
            if (!IsComplete)
            {
                IsComplete = true;
                if (OnTutorialComplete != null)
                    OnTutorialComplete();
            }
        }
    }
}
