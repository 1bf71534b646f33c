/*
 * Loads the level config list once, on first use, from a JSON text resource, or uses an empty list
 * if the resource is missing. It then looks up entries by id or by scene name. Each lookup returns
 * the first match. With no match it logs an exception, without throwing, and returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Com.Scenes
{
	public class LevelChangerDictionary
	{
		private const string LevelsDataPath = "Configs/LevelsConfigs";

		static private List<LevelData> _levelsConfig = LoadLevelsConfig();

		private static List<LevelData> LoadLevelsConfig()
		{
			var text = Resources.Load(LevelsDataPath) as TextAsset;
			if (text != null && !string.IsNullOrEmpty(text.text))
				return JsonConvert.DeserializeObject<List<LevelData>>(text.text);

			return new List<LevelData>();
		}

		public static LevelData GetLevelData(LevelId levelId)
		{
			LevelData levelData = _levelsConfig.FirstOrDefault(a => a.Level == levelId);
			if (levelData != null)
				return levelData;

			Debug.LogException(new System.Exception("Not found level data for LevelId = " + levelId));
			return null;
		}

		public static LevelData GetLevelData(string levelName)
		{
			// Matches against the scene name, which is how GetCurrentLevelData finds the loaded
			// level.
			LevelData levelData = _levelsConfig.FirstOrDefault(a => a.LevelName == levelName);
			if (levelData != null)
				return levelData;

			Debug.LogException(new System.Exception("Not found level with name = " + levelName));
			return null;
		}
	}
}
