/*
 * Exercises the Game level's hint button, its idle hand and the first-run tutorial hand. Each game
 * starts through RepairTests.StartGame and is played with typed commands and waits on the clock.
 */
using Assets.Scripts.Com;
using Assets.Scripts.Com.Enums;
using Assets.Scripts.Com.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The hint button, and the tutorial hand of the Game level.
    /// </summary>
    public class HintTests
    {
        /// <summary>
        /// Only the alpha of the sprite's colour is read; these tests take 1 as the hand shown and
        /// 0 as hidden.
        /// </summary>
        private static float Alpha(string sprite)
        {
            return Play.Find(sprite).GetComponent<tk2dSprite>().color.a;
        }

        [Fact]
        public void AHintCostsFiveBatteriesOncePerPartAndPhaseAndShowsTheBubble()
        {
            // From 20 batteries, two Help taps in phase one leave 16. The first tap of phase two
            // leaves 11, a drop of 5, so the repeated tap in phase one charged nothing.
            RepairTests.StartGame(20);
            Play.Type("drag Brush PartShading", "tap Help", "tap Help");
            Assert.Equal(16, CurrencyController.CurrencyCount);
            // The bubble is expected over PartComposite, the part left after the Brush stroke on
            // PartShading.
            Assert.Equal(Play.Find("PartComposite").transform.position.x, Play.Find("HelpBubble").transform.position.x);
            Play.Type("drag Screwdriver PartComposite", "wait 2", "drag PartComposite TrashBasket", "wait 1");
            Assert.Equal(GamePhase.two, RepairTests.Phase);
            Play.Type("tap Help");
            Assert.Equal(11, CurrencyController.CurrencyCount);
            Assert.NotNull(Play.Find("HelpBubble"));
        }

        [Fact]
        public void AHintWithTooFewBatteriesOpensTheStore()
        {
            // Four batteries are below a hint's price. The store opens instead, nothing is spent
            // and no HelpController is created.
            RepairTests.StartGame(4);
            Play.Type("tap Help");
            Assert.True(PopupManager.IsPopupOpened);
            Assert.NotNull(Play.Find("PopupStore"));
            Assert.Equal(4, CurrencyController.CurrencyCount);
            Assert.Null(Object.FindObjectOfType<HelpController>());
        }

        [Fact]
        public void TheIdleHandPointsAtTheHintButtonWhenNothingHappens()
        {
            RepairTests.StartGame();
            // The load has already run one second, so the hand is still hidden after 11 s and
            // shown by 13 s.
            Play.Wait(10f);
            Assert.Equal(0f, Alpha("HelpHand"));
            Play.Wait(2f);
            Assert.Equal(1f, Alpha("HelpHand"));
        }

        [Fact]
        public void TheTutorialHandShowsTheFirstToolsWayUntilTheFirstRepair()
        {
            // Zero batteries and the tutorial not done, so the tutorial hand runs.
            RepairTests.StartGame(0, false);
            Play.Wait(4.5f);
            Assert.Equal(1f, Alpha("TutorHand"));
            // After 4.5 s the hand is expected shown at PartShading, the first tool's target.
            Assert.Equal(Play.Find("PartShading").transform.position, Play.Find("TutorHand").transform.position);
            Play.Type("drag Screwdriver PartComposite");
            Assert.True(TutorialController.IsComplete);
            var shown = 0f;
            // Samples the alpha every half second for six seconds and keeps the highest value, so
            // the hand showing at any sample fails the test.
            for (int i = 0; i < 12; i++)
            {
                Play.Wait(0.5f);
                shown = Mathf.Max(shown, Alpha("TutorHand"));
            }
            Assert.Equal(0f, shown);
        }
    }
}
