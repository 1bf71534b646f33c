/*
 * Loads the achievement list once from a JSON text asset in Resources and keeps it as a static
 * registry. Game code reports repairs through ItemRepaired, which advances counters. Reward code
 * later takes one ready achievement through GetAchievementToReward.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Newtonsoft.Json;

namespace Assets.Scripts.Com.Achives
{
    public class AchievementDictionary
    {
        private const string AchievementsDataPath = "Configs/AchivesConfigs";

        /// <summary>
        /// Filled by the static initializer the first time the class is used. It stays an empty
        /// list if the asset is missing or its text is empty.
        /// </summary>
        private static List<AchievementData> _achievements = LoadAchivesConfig();

        private static List<AchievementData> LoadAchivesConfig()
        {
            var configsAsset = Resources.Load(AchievementsDataPath) as TextAsset;
            if (configsAsset != null && !string.IsNullOrEmpty(configsAsset.text))
            {
                List<AchievementData> achievementsData = JsonConvert.DeserializeObject<List<AchievementData>>(configsAsset.text);

                achievementsData.ForEach(a => a.Filling());

                return achievementsData;
            }

            return new List<AchievementData>();
        }

        public static AchievementData GetAchievementData(AchievementId achievementId)
        {
            // Returns null when no configured entry has this id, so every id used below must be
            // present in the config.
            return _achievements.Find(a => a.Achievement == achievementId);
        }

        /// <summary>
        /// Every repair advances all four rank counters. AllItems advances only when no item
        /// achievement is still unreceived, and this is checked after the rank updates.
        /// </summary>
        public static void ItemRepaired()
        {
            GetAchievementData(AchievementId.TotalRank1).AchieveAction();
            GetAchievementData(AchievementId.TotalRank2).AchieveAction();
            GetAchievementData(AchievementId.TotalRank3).AchieveAction();
            GetAchievementData(AchievementId.TotalRank4).AchieveAction();

            if (_achievements.Where(a => a.IsItem && !a.IsReceived.Value).Count() == 0)
            {
                GetAchievementData(AchievementId.AllItems).AchieveAction();
            }
        }

        /// <summary>
        /// Non-item achievements come first: if any of them is ready, one is picked at random.
        /// Otherwise a random ready item achievement is returned. In both cases every ready flag is
        /// cleared, and because the received flag stays set, the achievements not picked are not
        /// offered again.
        /// </summary>
        public static AchievementData GetAchievementToReward()
        {
            List<AchievementData> achivesToRecieve = _achievements.Where(a => a.ReadyToReceive).ToList();

            if (achivesToRecieve.Count <= 0) return null;

            List<AchievementData> achievements = achivesToRecieve.Where(a => !a.IsItem).ToList();
            Debug.Log("2 achievements.Count = " + achievements.Count);

            if (achievements.Count > 0)
            {
                achivesToRecieve.ForEach(a => a.ReadyToReceive = false);

                return achievements.GetRandomItem();
            }

            achievements = achivesToRecieve.Where(a => a.IsItem).ToList();

            Debug.Log("3 achievements.Count = " + achievements.Count);

            if (achievements.Count > 0)
            {
                achivesToRecieve.ForEach(a => a.ReadyToReceive = false);

                return achievements.GetRandomItem();
            }

            return null;
        }



    }
}
