/*
 * Holds one achievement's settings, read from JSON, plus a progress counter and a received flag
 * that are both kept in player prefs. Filling must run before AchieveAction, because it creates
 * those prefs wrappers with keys built from the achievement id.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Assets.Scripts.Com.Achives
{
    public class AchievementData
    {
        private const string AchieveCounterPrefs = "ACHIEVE_{0}_COUNTER";
        private const string AchieveIsReceivedPrefs = "ACHIEVE_{0}_IS_RECEIVED";

        public AchievementId Achievement;
        public bool IsItem;
        public string PathAchievementPrefab;
        public int RequiredCount;
        public string LocalizationKey;
        
        public SerializedPrefsBool IsReceived;
        public SerializedPrefsInt AchiveCounter;

        public bool ReadyToReceive;

        public void Filling()
        {
            IsReceived = new SerializedPrefsBool(string.Format(AchieveIsReceivedPrefs, Achievement.ToString()), false);
            AchiveCounter = new SerializedPrefsInt(string.Format(AchieveCounterPrefs, Achievement.ToString()), 0);
        }

        /// <summary>
        /// Each call adds one to the stored counter. The first time the counter reaches
        /// RequiredCount, the achievement is marked received permanently and flagged ready for the
        /// popup. Example: with RequiredCount 3, the third call sets both flags, and a fourth call
        /// only increments the counter.
        /// </summary>
        public void AchieveAction()
        {
            AchiveCounter.Value++;

            if (!IsReceived.Value && AchiveCounter.Value >= RequiredCount)
            {
                IsReceived.Value = true;
                ReadyToReceive = true;
            }

        }
    }
}
