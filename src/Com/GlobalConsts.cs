using Assets.Scripts.Com.Enums;
using UnityEngine;

namespace Assets.Scripts.Com
{
	/// <summary>
	/// State handed from one level to the next, and the stored sound state.
	/// </summary>
	public static class GlobalConsts
	{
		private const string SoundIsOnPrefs = "SOUND_IS_ON";

		/// <summary>
		/// The item the Game level repairs; set before loading it.
		/// </summary>
		public static GameItemId ItemForGameLevel;

		/// <summary>
		/// The level the Game level's back button returns to.
		/// </summary>
		public static LevelId LevelForBackFromGame = LevelId.LivingRoom;

		/// <summary>
		/// The side a room slides in from when it starts.
		/// </summary>
		public static FromSide FromSide;

		/// <summary>
		/// Applies the stored sound state (on unless saved as 0) to the listener.
		/// </summary>
		public static void SoundStateUpdate()
		{
			AudioListener.volume = PlayerPrefs.GetInt(SoundIsOnPrefs, 1) == 1 ? 1f : 0f;
		}
	}
}
