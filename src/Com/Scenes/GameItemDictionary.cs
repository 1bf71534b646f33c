/*
 * Loads the items config once, on the class's first use, from a JSON text asset in Resources, and
 * looks entries up by item id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Com.Scenes
{
	public class GameItemDictionary
	{
		private const string GameItemsDataPath = "Configs/GameItemsConfigs";

		public static List<GameItemData> GameItemsConfig = LoadConfig();

		private static List<GameItemData> LoadConfig()
		{
			var text = Resources.Load(GameItemsDataPath) as TextAsset;
			// A missing or empty asset gives an empty list, so every lookup returns null.
			if (text != null && !string.IsNullOrEmpty(text.text))
				return JsonConvert.DeserializeObject<List<GameItemData>>(text.text);

			return new List<GameItemData>();
		}

		/// <summary>
		/// Returns null for an item that is not in the config.
		/// </summary>
		public static GameItemData GatGameItemData(GameItemId itemId)
		{
			// Linear search; the first match wins if an id appears twice.
			return GameItemsConfig.Find(a => a.Item == itemId);
		}
	}
}
