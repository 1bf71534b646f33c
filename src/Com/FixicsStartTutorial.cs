using UnityEngine;

namespace Assets.Scripts.Com
{
	/// <summary>
	/// The start tutorial of the rooms. Phase one lasts until the first repair; the Game level then
	/// moves it to phase two, which completes it and frees the room camera's swipe.
	/// </summary>
	public class FixicsStartTutorial
	{
		public enum TutorialPhase
		{
			one,
			two
		}

		private const string CurrentPhasePrefs = "START_TUTORIAL_PHASE";

		/// <summary>
		/// Stored in PlayerPrefs as the phase's number, so it survives restarts. A missing key
		/// reads as phase one.
		/// </summary>
		public static TutorialPhase CurrentPhase
		{
			get { return (TutorialPhase)PlayerPrefs.GetInt(CurrentPhasePrefs, (int)TutorialPhase.one); }
			set { PlayerPrefs.SetInt(CurrentPhasePrefs, (int)value); }
		}

		public static bool IsComplete
		{
			get { return CurrentPhase == TutorialPhase.two; }
		}
	}
}
