/*
 * Drives the rooms and their popups through the Player harness: each test resets the store with
 * FreshRoom or Play.Fresh, seeds stored prefs or in-memory config, loads a level and then checks
 * the scene, the kept item state or the popup helpers. FreshRoom must run before Play.Load,
 * because the room budgets and pending achievement flags it clears are otherwise carried from one
 * test into the next. BrokenKept reads what the config holds and BrokenOnScreen reads what the
 * scene draws, and several tests compare the two.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Scenes;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RoomTests
    {
        /// <summary>
        /// A fresh store, and the state the game keeps in memory as on the app's first start: the
        /// rooms' breaking budgets unset and no achievement waiting to pop up.
        /// </summary>
        public static void FreshRoom()
        {
            Play.Fresh();
            // -1 is the unset budget: the RoomBreaksWithinItsBudget row with -1 expects the living
            // room to end with three broken items.
            RoomDictionary.RoomsConfig.ForEach(a => a.CountAvailibaleBroking = -1);
            // Every enum value is cleared, so no achievement left pending by an earlier test can
            // pop up over the scene that a later test inspects.
            foreach (AchievementId id in System.Enum.GetValues(typeof(AchievementId)))
            {
                AchievementDictionary.GetAchievementData(id).ReadyToReceive = false;
            }
        }

        /// <summary>
        /// Reads the text for the key in whatever language the manager has loaded, so the check
        /// does not depend on a fixed language.
        /// </summary>
        private static string Localized(string key)
        {
            return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
        }

        /// <summary>
        /// Each RoomItem_scene must have a child named Broken, or Find yields null and the query
        /// throws. Sorting by name lets the result be compared with BrokenKept element by element.
        /// </summary>
        private static string[] BrokenOnScreen()
        {
            return Object.FindObjectsOfType<RoomItem_scene>()
                .Where(a => a.transform.Find("Broken").gameObject.activeSelf)
                .Select(a => a.name).OrderBy(a => a).ToArray();
        }

        /// <summary>
        /// Ids of the room's items flagged broken in the config, as strings and sorted like
        /// BrokenOnScreen, so equal arrays mean the scene draws exactly the kept breaks.
        /// </summary>
        private static string[] BrokenKept(RoomId room)
        {
            return GameItemDictionary.GameItemsConfig.Where(a => a.Room == room && a.IsBroken)
                .Select(a => a.Item.ToString()).OrderBy(a => a).ToArray();
        }

        [Fact]
        public void RoomBreaksThreeItemsShowsThemAndTheHelperTalks()
        {
            FreshRoom();
            // Marks pushes as done, so the push popup that a first room visit would otherwise ask
            // for stays closed.
            PlayerPrefs.SetInt("IS_PUSH_COMPLETE", 1);
            Play.Load("LivingRoom");
            Assert.Equal(3, BrokenKept(RoomId.LivingRoom).Length);
            Assert.Equal(BrokenKept(RoomId.LivingRoom), BrokenOnScreen());
            // After three seconds the helper is expected to stand at waypoint HelperWp3 and to
            // have played at least one line on the Voice source.
            Play.Wait(3f);
            var voice = Play.Find("Voice").GetComponent<AudioSource>();
            Assert.NotEmpty(voice.PlayedOneShots);
            Assert.Equal(Play.Find("HelperWp3").transform.position, Play.Find("Helper").transform.position);
            // Items are still broken, so no banner for the next room is shown.
            Assert.Null(Commands.Find("NextRoomBanner"));
        }

        [Theory]
        [InlineData(-1, 3)] // first start: the one already broken plus two
        [InlineData(3, 2)]  // a later start breaks one more
        [InlineData(0, 1)]  // the budget is spent: nothing more breaks
        public void RoomBreaksWithinItsBudget(int budget, int expectedBroken)
        {
            FreshRoom();
            RoomDictionary.GetRoomData(RoomId.LivingRoom).CountAvailibaleBroking = budget;
            // Breaking L_Camera before the load gives every row one kept break to start from; the
            // Contains check shows that this earlier break is still drawn after the load.
            GameItemDictionary.GatGameItemData(GameItemId.L_Camera).IsBroken = true;
            Play.Load("LivingRoom");
            Assert.Equal(expectedBroken, BrokenKept(RoomId.LivingRoom).Length);
            Assert.Contains("L_Camera", BrokenOnScreen());
        }

        [Fact]
        public void TheLikeliestItemBreaksAndThoseLeftBecomeLikelier()
        {
            FreshRoom();
            RoomDictionary.GetRoomData(RoomId.LivingRoom).CountAvailibaleBroking = 3;
            // With L_Iron's chance raised to 5 and a budget of 3, the load breaks one item, and
            // the test expects that item to be L_Iron.
            GameItemDictionary.GatGameItemData(GameItemId.L_Iron).ChanceOfBreakage = 5;
            Play.Load("LivingRoom");
            Assert.Equal(new[] { "L_Iron" }, BrokenKept(RoomId.LivingRoom));
            // L_Camera, left whole, is expected at chance 1 afterwards, and the budget drops from
            // 3 to 2 after the single break.
            Assert.Equal(1, GameItemDictionary.GatGameItemData(GameItemId.L_Camera).ChanceOfBreakage);
            Assert.Equal(2, RoomDictionary.GetRoomData(RoomId.LivingRoom).CountAvailibaleBroking);
        }

        [Fact]
        public void RoomSlidesInOnlyOnItsFirstVisit()
        {
            FreshRoom();
            Play.Load("LivingRoom");
            // On a first visit the room starts away from x 0 and slides in within three seconds;
            // the second load already finds it at 0, so no slide replays.
            Assert.NotEqual(0f, Play.Find("Room").transform.position.x);
            Play.Wait(3f);
            // The third argument is the precision in decimal places, which absorbs the float error
            // left by the slide.
            Assert.Equal(0f, Play.Find("Room").transform.position.x, 3);
            Play.Load("LivingRoom");
            Assert.Equal(0f, Play.Find("Room").transform.position.x, 3);
        }

        [Fact]
        public void CameraSwipeIsLockedWhileAPopupIsOpen()
        {
            FreshRoom();
            // Tutorial phase two is set before the load; this is the state in which the test
            // expects a swipe to move the room.
            FixicsStartTutorial.CurrentPhase = FixicsStartTutorial.TutorialPhase.two;
            Play.Load("LivingRoom");
            Play.Wait(3f);
            var room = Play.Find("Room").transform;
            // A 4-unit drag over half a second moves the room off x 0, and that x is kept as the
            // reference for the locked drag below.
            EngineHost.Drag(room.gameObject, room.position + new Vector3(4, 0, 0), 0.5f);
            var x = room.position.x;
            Assert.NotEqual(0f, x);
            Play.Type("tap Menu");
            EngineHost.Drag(room.gameObject, room.position + new Vector3(-4, 0, 0), 0.5f);
            // While the Menu popup is open, a drag leaves x unchanged; after Menu_Close and a
            // second, the same drag moves the room again.
            Assert.Equal(x, room.position.x);
            Play.Type("tap Menu_Close", "wait 1");
            EngineHost.Drag(room.gameObject, room.position + new Vector3(-4, 0, 0), 0.5f);
            Assert.NotEqual(x, room.position.x);
        }

        [Fact]
        public void NextRoomBannerOffersTheFirstLockedRoomOnceAllIsFixed()
        {
            FreshRoom();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            // A budget of 0 breaks nothing, so the room is fully fixed and the banner is shown.
            RoomDictionary.GetRoomData(RoomId.LivingRoom).CountAvailibaleBroking = 0;
            Play.Load("LivingRoom");
            // The banner is expected to offer the kitchen, with 30 as its price text.
            Assert.Equal("30", Play.Find("RoomPrice").GetComponent<tk2dTextMesh>().text);
            Assert.Equal(Localized("Room.KitchenRoom"), Play.Find("RoomName").GetComponent<tk2dTextMesh>().text);
            Play.Type("tap NextRoomBanner");
            Assert.NotNull(Play.Find("PopupMenuChoose"));
            // With every room unlocked there is no locked room left to offer, and the banner tap
            // is still expected to open the room chooser.
            RoomDictionary.RoomsConfig.ForEach(a => a.IsUnlocked = true);
            Play.Load("LivingRoom");
            Play.Type("tap NextRoomBanner");
            Assert.NotNull(Play.Find("PopupMenuChoose"));
        }

        [Fact]
        public void PendingAchievementPopsUpFirstThenTheRatePopup()
        {
            FreshRoom();
            // The prefs set three repairs in total, one of them in this room, and mark this room's
            // push popup as already shown.
            PlayerPrefs.SetInt("TOTAL_REPAIRING_COUNT", 3);
            PlayerPrefs.SetInt("LivingRoom_REPAIRING_COUNT", 1);
            PlayerPrefs.SetInt("LivingRoom_Push_IS_SHOWED", 1);
            PlayerPrefs.SetInt("ACHIEVE_TotalRank1_COUNTER", 4);
            // Called after the counter is seeded, so TotalRank1 is pending when the level loads.
            AchievementDictionary.ItemRepaired();
            Play.Load("LivingRoom");
            Assert.NotNull(Play.Find("Medal_TotalRank1"));
            // The rate popup is held back while the medal shows, and it only appears once
            // AchievementClose is tapped and a second has passed.
            Assert.Null(Commands.Find("PopupRate"));
            Play.Type("tap AchievementClose", "wait 1");
            Assert.Null(Commands.Find("AchievementReceived"));
            Assert.NotNull(Play.Find("PopupRate"));
        }

        [Fact]
        public void RatePopupComesAfterThreeRepairsOncePerRoomUntilRated()
        {
            // Play.Fresh alone is enough here, since the checks call CustomPopupsManager directly
            // and no level is loaded.
            Play.Fresh();
            CustomPopupsManager.AddRepairing(GameItemDictionary.GatGameItemData(GameItemId.L_Camera));
            CustomPopupsManager.AddRepairing(GameItemDictionary.GatGameItemData(GameItemId.L_Iron));
            // Two repairs are too few; the kitchen's K_Fan then brings the total to three.
            Assert.False(CustomPopupsManager.CheckRatePopup(RoomId.LivingRoom));
            CustomPopupsManager.AddRepairing(GameItemDictionary.GatGameItemData(GameItemId.K_Fan));
            // BedRoom, which has no repair of its own, is refused; LivingRoom gets the popup once,
            // and after RateComplete even KitchenRoom is refused.
            Assert.False(CustomPopupsManager.CheckRatePopup(RoomId.BedRoom));
            Assert.True(CustomPopupsManager.CheckRatePopup(RoomId.LivingRoom));
            Assert.False(CustomPopupsManager.CheckRatePopup(RoomId.LivingRoom));
            CustomPopupsManager.RateComplete();
            Assert.False(CustomPopupsManager.CheckRatePopup(RoomId.KitchenRoom));
        }

        [Fact]
        public void PushPopupAsksOncePerRoomUntilPushesAreEnabled()
        {
            Play.Fresh();
            // The first ask for a room returns true and the next false; BedRoom still gets its own
            // first ask, and PushComplete stops it even for KitchenRoom, which was never asked.
            Assert.True(CustomPopupsManager.CheckPushPopup(RoomId.LivingRoom));
            Assert.False(CustomPopupsManager.CheckPushPopup(RoomId.LivingRoom));
            Assert.True(CustomPopupsManager.CheckPushPopup(RoomId.BedRoom));
            CustomPopupsManager.PushComplete();
            Assert.False(CustomPopupsManager.CheckPushPopup(RoomId.KitchenRoom));
        }

        [Fact]
        public void BatteriesFromTheRateRewardBuyARoomAndAreKeptAcrossARestart()
        {
            FreshRoom();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            PlayerPrefs.SetInt("TOTAL_REPAIRING_COUNT", 3);
            PlayerPrefs.SetInt("LivingRoom_REPAIRING_COUNT", 1);
            PlayerPrefs.SetInt("IS_PUSH_COMPLETE", 1);
            Play.Load("LivingRoom");
            // Five stars, a yes in the dialog and the reward tap bring the batteries from 0 to
            // 100.
            Play.Type("tap Star5", "wait 1", "answer yes", "tap RateReward", "wait 1");
            Assert.Equal(100, CurrencyController.CurrencyCount);
            Assert.Equal("100", Play.Find("BatteriesCount").GetComponent<tk2dTextMesh>().text);
            // Buying the kitchen from the room menu costs 30, the banner price, so 100 leaves 70.
            Play.Type("tap Rate_Close", "wait 1", "tap Menu", "wait 2", "drag Rooms left", "wait 1", "tap ChooseRoom_KitchenRoom", "wait 5");
            Assert.Equal("KitchenRoom", Application.loadedLevelName);
            Assert.Equal(70, CurrencyController.CurrencyCount);
            // Acts as the restart: the checks after it expect the 70 batteries and the kitchen
            // unlock to come back from storage.
            EngineHost.Reset(Application.persistentDataPath);
            Play.Load("LivingRoom");
            Assert.Equal(70, CurrencyController.CurrencyCount);
            Assert.True(RoomDictionary.GetRoomData(RoomId.KitchenRoom).IsUnlocked);
            Assert.Equal("70", Play.Find("BatteriesCount").GetComponent<tk2dTextMesh>().text);
        }
    }
}
