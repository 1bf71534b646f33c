/*
 * Looks for an achievement that is waiting to be rewarded and, if one exists, instantiates the
 * received-achievement popup from Resources and passes that achievement to it.
 */
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Rooms;

using UnityEngine;

namespace Assets.Scripts.Com
{
    public class AchievementChecker : MonoBehaviour
    {
        private const string AchivementRecievedPrefabPath = "achivementRecieved";

        /// <summary>
        /// Returns true only when a popup was created. The lookup clears every ready flag, so a
        /// second call returns false until another achievement becomes ready.
        /// </summary>
        public bool IsExistToRecieve()
        {
            var achievementToReward = AchievementDictionary.GetAchievementToReward();
            if (achievementToReward != null)
            {
                var popup = Instantiate(Resources.Load(AchivementRecievedPrefabPath)) as GameObject;
                popup.GetComponent<AchievementReceivedController>().Init(achievementToReward);
                return true;
            }

            return false;
        }
    }
}
