/*
 * Checks the room menu reached from the Logo level: room cards that open, buy or send to the
 * store, their labels, the Achievements link, closing, the load screen, and the parental gate
 * holding the scroll. OpenMenu writes the prefs after Play.Fresh and before the first level loads.
 * It then skips the Logo level to bring up the menu.
 */
using Assets.Scripts.Com;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// 40 batteries buy the locked Kitchen card at 30 and leave 10. An unlocked card opens the
        /// room at no cost. 20 batteries are too few for a locked card, so the store opens and the
        /// level stays Logo.
        /// </summary>
        [Theory]
        [InlineData(40, false, "KitchenRoom", 10)]
        [InlineData(20, true, "KitchenRoom", 20)]
        [InlineData(20, false, "Logo", 20)]
        public void ARoomCardOpensBuysOrSendsToTheStore(int batteries, bool unlocked, string level, int batteriesLeft)
        {
            // The unlock key is written with the value 0, and the second row still expects the
            // room to count as unlocked.
            OpenMenu(batteries, unlocked ? "KitchenRoom_IS_UNLOCKED" : null);
            // One left scroll brings the Kitchen card into reach.
            Play.Type("drag Rooms left", "tap ChooseRoom_KitchenRoom", "wait 1");
            Assert.Equal(level, Application.loadedLevelName);
            Assert.Equal(batteriesLeft, CurrencyController.CurrencyCount);
            Assert.Equal(level != "Logo", RoomDictionary.GetRoomData(RoomId.KitchenRoom).IsUnlocked);
            // Too few batteries: the store instead, and its close leads back to the menu.
            Assert.Equal(level == "Logo", Commands.Find("Store_Close") != null);
        }

        [Fact]
        public void RoomCardsShowTheirNameAndTheLockedOnesTheirPrice()
        {
            // With no batteries and nothing unlocked, the Kitchen card shows Buy with the price 30
            // and hides Play.
            OpenMenu(0, null);
            Play.Type("drag Rooms left");
            var card = Play.Find("ChooseRoom_KitchenRoom").transform;
            Assert.Equal("Kitchen", card.Find("RoomName").GetComponent<tk2dTextMesh>().text);
            Assert.Equal("30", card.Find("BuyLabels/BuyPrice").GetComponent<tk2dTextMesh>().text);
            Assert.True(card.Find("Buy").gameObject.activeSelf);
            Assert.False(card.Find("Play").gameObject.activeSelf);
        }

        [Fact]
        public void MenuOpensTheAchievementsWithTheirNames()
        {
            OpenMenu(0, null);
            Play.Type("tap Menu_Achievements", "wait 1");
            // The level name is spelled here as the game loads it.
            Assert.Equal("Achivements", Application.loadedLevelName);
            var name = Play.Find("Achieve_VacuumCleaner").transform.Find("Name");
            Assert.Equal("Vacuum cleaner repaired", name.GetComponent<tk2dTextMesh>().text);
        }

        [Fact]
        public void CloseAndTheCurrentRoomsCardBothCloseTheMenu()
        {
            // Set up by hand rather than with OpenMenu, so the menu opens over LivingRoom and that
            // room's card is the current one.
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            Play.Load("LivingRoom");
            // Tapping the card of the room already shown must close the menu just as Menu_Close
            // does; the level stays LivingRoom.
            Play.Type("tap Menu", "wait 1", "tap ChooseRoom_LivingRoom", "wait 1");
            Assert.False(PopupManager.IsPopupOpened);
            Play.Type("tap Menu", "wait 1", "tap Menu_Close", "wait 1");
            Assert.False(PopupManager.IsPopupOpened);
            Assert.Equal("LivingRoom", Application.loadedLevelName);
        }

        [Fact]
        public void LoadScreenLightsItsProgressSpritesWhileALevelLoads()
        {
            OpenMenu(0, null);
            // EngineHost.Tap with no wait, so the load screen is checked before the clock runs:
            // only the first progress sprite is lit.
            EngineHost.Tap(Play.Find("ChooseRoom_LivingRoom"));
            var screen = Play.Find("LoadScreen").transform;
            Assert.Equal(1f, screen.Find("Progress1").GetComponent<tk2dSprite>().color.a);
            Assert.Equal(0f, screen.Find("Progress2").GetComponent<tk2dSprite>().color.a);
            // One second finishes the load and removes the load screen. Commands.Find is used
            // because Play.Find would fail on the missing object.
            Play.Wait(1f);
            Assert.Equal("LivingRoom", Application.loadedLevelName);
            Assert.Null(Commands.Find("LoadScreen"));
        }

        [Fact]
        public void RoomsDoNotScrollWhileTheParentalGateShows()
        {
            OpenMenu(0, null);
            // Opens the parental gate directly with an empty callback. While it shows, a drag must
            // leave the LivingRoom card enabled; once the gate is closed, the same drag reaches
            // the Kitchen card.
            SingletonMonoBehaviour<ParentalControl>.Instance.StartControl(delegate { });
            Play.Type("drag Rooms left");
            Assert.True(Play.Find("ChooseRoom_LivingRoom").collider.enabled);
            Play.Type("tap ParentalClose", "drag Rooms left");
            Assert.True(Play.Find("ChooseRoom_KitchenRoom").collider.enabled);
        }

        /// <summary>
        /// The room menu over the Logo level, the tutorial done, with batteries (and a room
        /// unlocked before).
        /// </summary>
        private static void OpenMenu(int batteries, string unlockedKey)
        {
            // The tutorial is marked done before the load, and a further second passes after the
            // load's own second before Skip is tapped.
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            PlayerPrefs.SetInt("CURRENCY_COUNT", batteries);
            if (unlockedKey != null)
                PlayerPrefs.SetInt(unlockedKey, 0);
            Play.Load("Logo");
            Play.Wait(1f);
            Play.Type("tap Skip");
        }
    }
}
