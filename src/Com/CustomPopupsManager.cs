/*
 * Decides whether the rate and push prompts may appear for a room, keeping its counters and flags
 * in SerializedPrefs values keyed by the constants below, with {0} filled by the room id.
 * AddRepairing feeds the counts. Each Check method returns true at most once per room and marks
 * that room as shown. RateComplete or PushComplete turns its prompt off for every room.
 */
using Assets.Scripts.Com.Scenes;

namespace Assets.Scripts.Com
{
	public class CustomPopupsManager
	{
		private const string TotalRepairingCount = "TOTAL_REPAIRING_COUNT";
		private const string RoomRepairingCount = "{0}_REPAIRING_COUNT";

		private const string RatePrefs = "IS_RATE_COMPLETE";
		private const string PushPrefs = "IS_PUSH_COMPLETE";

		private const string RateIsShowed = "{0}_RATE_IS_SHOWED";
		private const string PushIsShowed = "{0}_Push_IS_SHOWED";

		private static SerializedPrefsBool _isRateComplete = new SerializedPrefsBool(RatePrefs, false);
		private static SerializedPrefsBool _isPushComplete = new SerializedPrefsBool(PushPrefs, false);

		private static SerializedPrefsInt _totalRepairingCount = new SerializedPrefsInt(TotalRepairingCount, 0);

		public static bool CheckRatePopup(RoomId roomId)
		{
			var isShowed = new SerializedPrefsBool(string.Format(RateIsShowed, roomId.ToString()), false);
			var roomRepairingcount = new SerializedPrefsInt(string.Format(RoomRepairingCount, roomId.ToString()), 0);
			// Rate needs at least 3 repairs overall and 1 in this room: after 3 repairs in one
			// room, that room gets true once, while a room with none gets false.
			if (_isRateComplete.Value || isShowed.Value || _totalRepairingCount.Value < 3 || roomRepairingcount.Value < 1)
			{
				return false;
			}
			isShowed.Value = true;
			return true;
		}

		public static bool CheckPushPopup(RoomId roomId)
		{
			var isShowed = new SerializedPrefsBool(string.Format(PushIsShowed, roomId.ToString()), false);
			// Asked at most once per room, and never after pushes were enabled.
			if (_isPushComplete.Value || isShowed.Value)
			{
				return false;
			}
			isShowed.Value = true;
			return true;
		}

		public static void AddRepairing(GameItemData itemObj)
		{
			var roomRepairingcount = new SerializedPrefsInt(string.Format(RoomRepairingCount, itemObj.Room.ToString()), 0);
			roomRepairingcount.Value++;
			_totalRepairingCount.Value++;
		}

		public static void RateComplete()
		{
			_isRateComplete.Value = true;
		}
		public static void PushComplete()
		{
			_isPushComplete.Value = true;
		}
	}
}
