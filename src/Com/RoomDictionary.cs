/*
 * Loads the room config list once, on first use, from a JSON text resource, falling back to an
 * empty list if the resource is missing or blank.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class RoomDictionary
	{
		private const string RoomsDataPath = "Configs/RoomsConfigs";

		public static List<RoomData> RoomsConfig = LoadRoomsConfig();

		private static List<RoomData> LoadRoomsConfig()
		{
			var text = Resources.Load(RoomsDataPath) as TextAsset;
			if (text != null && !string.IsNullOrEmpty(text.text))
				return JsonConvert.DeserializeObject<List<RoomData>>(text.text);

			return new List<RoomData>();
		}

		public static RoomData GetRoomData(RoomId roomId)
		{
			// Returns null when no room matches.
			return RoomsConfig.Find(a => a.Room == roomId);
		}
	}
}
