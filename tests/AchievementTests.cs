/*
 * Checks the achievement records and their pop-ups by driving the game through the Play helpers.
 * Each test starts from RoomTests.FreshRoom and records repairs the way the Game level does,
 * through Repaired. It then loads a room or the Achievements level and asserts on what shows
 * there, or on the AchievementData state.
 */
using System;
using System.Linq;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Scenes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AchievementTests
    {
        /// <summary>
        /// Shorthand for the dictionary lookup; the tests change the returned data directly
        /// (IsReceived, AchiveCounter, ReadyToReceive) to set up a case.
        /// </summary>
        private static AchievementData Data(AchievementId id)
        {
            return AchievementDictionary.GetAchievementData(id);
        }

        /// <summary>
        /// What the Game level records when an item is repaired (GameController.CompleteRepair).
        /// </summary>
        private static void Repaired(GameItemId item)
        {
            // The item's data names the achievement its repair counts toward, and that one is
            // actioned first; ItemRepaired then feeds the totals that the TotalRank and AllItems
            // tests check.
            Data(GameItemDictionary.GatGameItemData(item).Achievement).AchieveAction();
            AchievementDictionary.ItemRepaired();
        }

        [Fact]
        public void RepairedItemsMedalPopsUpInTheRoomAndShowsInTheAchievementsLevel()
        {
            RoomTests.FreshRoom();
            Repaired(GameItemId.L_Camera);
            Play.Load("LivingRoom");
            Assert.NotNull(Play.Find("Medal_Camera"));
            Assert.True(Play.Find("Stars").activeSelf);
            // Player.Commands.Find is used here rather than Play.Find, because Play.Find fails the
            // test when nothing is found.
            Play.Type("tap AchievementClose", "wait 1");
            Assert.Null(Player.Commands.Find("AchievementReceived"));
            Play.Load("Achivements");
            // This tint is expected on the medals of achievements not earned: the repaired
            // Camera's medal must differ from it, while the untouched Iron's keeps it.
            var tinted = new Color(0.3867f, 0.2383f, 0.0977f, 1f);
            Assert.NotEqual(tinted, Play.Find("Achieve_Camera").transform.Find("Medal").GetComponent<tk2dSprite>().color);
            Assert.Equal(tinted, Play.Find("Achieve_Iron").transform.Find("Medal").GetComponent<tk2dSprite>().color);
        }

        [Fact]
        public void TotalRanksCountEveryRepairAndAreReceivedOnceAtTheirCount()
        {
            RoomTests.FreshRoom();
            // Four repairs leave TotalRank1 unreceived and the fifth receives it, so its count is
            // five; TotalRank4's counter also reads 5 from the same repairs.
            for (int i = 0; i < 4; i++)
            {
                AchievementDictionary.ItemRepaired();
            }
            Assert.False(Data(AchievementId.TotalRank1).IsReceived.Value);
            AchievementDictionary.ItemRepaired();
            Assert.True(Data(AchievementId.TotalRank1).IsReceived.Value);
            Assert.Equal(5, Data(AchievementId.TotalRank4).AchiveCounter.Value);
            Assert.True(Data(AchievementId.TotalRank1).ReadyToReceive);
            // Clearing ReadyToReceive after the pop-up and repairing again must not set it back,
            // since a rank is received once, at its count.
            Data(AchievementId.TotalRank1).ReadyToReceive = false;
            AchievementDictionary.ItemRepaired();
            Assert.False(Data(AchievementId.TotalRank1).ReadyToReceive);
        }

        [Fact]
        public void AllItemsIsReceivedOnlyOnceEveryItemAchievementIs()
        {
            RoomTests.FreshRoom();
            // These are all achievement ids whose data is an item achievement. All but the first
            // are marked received, so AllItems is checked first with one missing and then with
            // none.
            var items = Enum.GetValues(typeof(AchievementId)).Cast<AchievementId>()
                .Select(Data).Where(a => a.IsItem).ToList();
            items.Skip(1).ToList().ForEach(a => a.IsReceived.Value = true);
            AchievementDictionary.ItemRepaired();
            Assert.False(Data(AchievementId.AllItems).IsReceived.Value);
            items[0].IsReceived.Value = true;
            AchievementDictionary.ItemRepaired();
            Assert.True(Data(AchievementId.AllItems).IsReceived.Value);
        }

        [Fact]
        public void NonItemAchievementsPopUpBeforeItemOnesAndTheRestAreDropped()
        {
            RoomTests.FreshRoom();
            // This leaves one repair short of TotalRank1, so the Iron repair completes both a rank
            // and an item achievement at once.
            Data(AchievementId.TotalRank1).AchiveCounter.Value = 4;
            Repaired(GameItemId.L_Iron);
            // The rank comes out first and the next call returns null, so the Iron pop-up is
            // dropped from the queue while Iron itself stays received.
            Assert.Same(Data(AchievementId.TotalRank1), AchievementDictionary.GetAchievementToReward());
            Assert.Null(AchievementDictionary.GetAchievementToReward());
            Assert.True(Data(AchievementId.Iron).IsReceived.Value);
        }
    }
}
