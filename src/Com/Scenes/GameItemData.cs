/*
 * One item's entry in the items config, holding its room, resource path, active flag and
 * achievement from JSON. Its broken flag and breakage chance are not part of the entry: they live
 * in PlayerPrefs under keys built from the item id.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Scenes
{
	public class GameItemData
	{
		/// <summary>
		/// The {0} takes the enum name of Item, so each item gets its own pair of keys.
		/// </summary>
		private const string IsBrokenPrefs = "{0}_IS_BROKEN";
		private const string ChanceOfBreakagePrefs = "{0}_CHANCE_OF_BREAKAGE";

		public GameItemId Item;
		public RoomId Room;
		public string ResourcesPath;
		public bool IsActive;
		public AchievementId Achievement;

		/// <summary>
		/// Kept in PlayerPrefs, so a broken item stays broken across scene loads and restarts.
		/// </summary>
		public bool IsBroken
		{
			get
			{
				return PlayerPrefs.GetInt(string.Format(IsBrokenPrefs, Item), 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(string.Format(IsBrokenPrefs, Item), value ? 1 : 0);
			}
		}

		public int ChanceOfBreakage
		{
			get
			{
				// Reads 0 until a chance has been stored for this item.
				return PlayerPrefs.GetInt(string.Format(ChanceOfBreakagePrefs, Item), 0);
			}
			set
			{
				PlayerPrefs.SetInt(string.Format(ChanceOfBreakagePrefs, Item), value);
			}
		}
	}
}
