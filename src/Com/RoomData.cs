/*
 * Holds one room's config, read from JSON, and keeps per-room flags in PlayerPrefs under the room
 * id plus a suffix. Unlocked is stored as 0 and locked as 1; with no stored key, DefaultIsUnlocked
 * decides.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class RoomData 
	{
		private const string IsUnlockedPrefs = "_IS_UNLOCKED";
		private const string IsFirstStartPrefs = "_IS_FIRST_START";
		private const int UnlockedState = 0;
		private const int LockedState = 1;
		public RoomId Room;
		public LevelId Level;
		public bool DefaultIsUnlocked;
		public int PriceToUnlock;
		public string LocalizationKey;
		public int CountAvailibaleBroking = -1;

		private string IsUnlockedPrefsName
		{
			get
			{
				return string.Format("{0}{1}", Room, IsUnlockedPrefs);
			}
		}

		public bool IsUnlocked
		{
			get
			{ 
				return PlayerPrefs.GetInt(IsUnlockedPrefsName, DefaultIsUnlocked ? UnlockedState : LockedState) == UnlockedState;
			}
			set
			{
				PlayerPrefs.SetInt(IsUnlockedPrefsName, value ? UnlockedState : LockedState);
			}
		}

		private string IsFirstStartPrefsName
		{
			get
			{
				return string.Format("{0}{1}", Room, IsFirstStartPrefs);
			}
		}

		public bool IsFirstStart
		{
			get
			{
				// Reading has a side effect: the first read stores 1 and returns true, and every
				// later read returns false.
				if (PlayerPrefs.GetInt(IsFirstStartPrefsName, 0) == 0)
				{
					PlayerPrefs.SetInt(IsFirstStartPrefsName, 1);
					return true;
				}
				return false;
			}
		}
	}
}
