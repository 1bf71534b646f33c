/*
 * Covers the game's pop-ups: the store behind the parental gate and its in-app purchases, the rate
 * pop-up, the achievement pop-up, the push request and the back key. Each test starts from
 * Play.Fresh, sets prefs and loads LivingRoom through StartRoom, StartRoomWithRate or OpenStore.
 * Gate answers the parental question by reading its text and tapping number buttons. A purchase is
 * made paid by adding its SKU to the billing client as a test purchase before the tap; without
 * that, nothing unlocks.
 */
using System;
using System.Linq;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Popups;
using Assets.Scripts.Com.Services.InApp;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PopupTests
    {
        /// <summary>
        /// SKUs are read from the game's in-app table, so the tests follow whatever ids it holds.
        /// </summary>
        private static readonly string RemoveAdsSku = InAppController.InAppDic.GetDataByKey(InAppProduct.RemoveAds).InAppId;
        private static readonly string UnlockAllSku = InAppController.InAppDic.GetDataByKey(InAppProduct.UnlockAllRooms).InAppId;

        [Fact]
        public void StoreOpensBehindTheGateWithTheKeptPrices()
        {
            // Prices kept in prefs are written before the store opens; the price label is expected
            // to join price and currency with one space.
            Play.Fresh();
            PlayerPrefs.SetString("FjLJKfcxv_PRICE", "0.99");
            PlayerPrefs.SetString("FjLJKfcxv_CURRENCY", "USD");
            OpenStore();
            Assert.Equal("0.99 USD", Play.Find("Buy_RemoveAds").transform.Find("Price").GetComponent<tk2dTextMesh>().text);
        }

        [Fact]
        public void UnpaidPurchaseUnlocksNothing()
        {
            Play.Fresh();
            OpenStore();
            // Buy is tapped with no test purchase: no room unlocks, no message opens and the
            // button stays tappable for another try.
            Play.Type("tap Buy_UnlockAllRooms", "wait 1");
            Assert.False(RoomDictionary.GetRoomData(RoomId.KitchenRoom).IsUnlocked);
            Assert.Empty(AndroidMessage.Open);
            Assert.True(Play.Find("Buy_UnlockAllRooms").collider.enabled);
        }

        [Fact]
        public void PaidPurchaseRemovesAdsAndSaysThankYou()
        {
            Play.Fresh();
            OpenStore();
            // Registering the SKU with the billing client before the tap is what makes this
            // purchase paid.
            AndroidInAppPurchaseManager.Client.AddTestPurchase(RemoveAdsSku);
            Play.Type("tap Buy_RemoveAds", "wait 1");
            // The paid purchase saves the flag as 1, the label reads Bought, exactly one thank-you
            // message opens, and a PROFIT event line naming the SKU is logged.
            Assert.Equal(1, PlayerPrefs.GetInt("FjLJKfcxv_ADD", 0));
            Assert.Equal("Bought", Play.Find("Buy_RemoveAds").transform.Find("Price").GetComponent<tk2dTextMesh>().text);
            Assert.Equal("Thank you for your purchase!", AndroidMessage.Open.Single().Message);
            Assert.Contains(EngineHost.Log, a => a.Contains("event PROFIT / in_app / " + RemoveAdsSku));
        }

        [Fact]
        public void RestoreUnlocksWhatWasBought()
        {
            Play.Fresh();
            OpenStore();
            AndroidInAppPurchaseManager.Client.AddTestPurchase(UnlockAllSku);
            // Restore rather than Buy: the earlier purchase is found, its flag is saved as 1 and
            // rooms such as BathRoom unlock.
            Play.Type("tap Store_Restore", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("jklEjlkDc_ADD", 0));
            Assert.True(RoomDictionary.GetRoomData(RoomId.BathRoom).IsUnlocked);
        }

        [Fact]
        public void StoreClosesToWhereItWasOpened()
        {
            StartRoom();
            // From the room menu, the store's close returns to the menu. Opened from the room's
            // own store button through the gate, it closes back to the room with no pop-up left.
            Play.Type("tap Menu", "wait 1", "tap Menu_Store", "wait 1", "tap Store_Close", "wait 1");
            Assert.NotNull(Play.Find("Menu_Close"));
            Play.Type("tap Menu_Close", "wait 1", "tap Store");
            Gate.Answer(true);
            Play.Type("wait 1", "tap Store_Close", "wait 1");
            Assert.False(PopupManager.IsPopupOpened);
        }

        [Fact]
        public void WrongAnswerAsksAgainAndCloseRunsNothing()
        {
            StartRoom();
            Play.Type("tap Store");
            // A wrong answer clears the typed answer and leaves the gate up and tappable. Closing
            // the gate disables its collider and opens no pop-up.
            Gate.Answer(false);
            Assert.Equal(string.Empty, Play.Find("Answer").GetComponent<tk2dTextMesh>().text);
            Assert.True(Play.Find("ParentalControl(Clone)").collider.enabled);
            Play.Type("tap ParentalClose", "wait 1");
            Assert.False(Play.Find("ParentalControl(Clone)").collider.enabled);
            Assert.False(PopupManager.IsPopupOpened);
        }

        [Fact]
        public void HighRatingOffersTheStorePageAndTheReward()
        {
            StartRoomWithRate();
            // Five stars and a yes open the app's store page; the reward then gives 100 batteries
            // from none and saves the rating as done.
            Play.Type("tap Star5", "answer yes", "tap RateReward", "wait 1");
            Assert.Contains(ServicesID.GooglePlayAppUrl, EngineHost.OpenedUrls);
            Assert.Equal(100, CurrencyController.CurrencyCount);
            Assert.Equal(1, PlayerPrefs.GetInt("IS_RATE_COMPLETE", 0));
        }

        [Fact]
        public void HighRatingWithoutInternetOpensNothing()
        {
            StartRoomWithRate();
            // The internet is cut after the pop-up shows. Four stars and a yes then open no URL,
            // exactly one message appears instead, and the reward stays untappable.
            Application.internetReachability = NetworkReachability.NotReachable;
            Play.Type("tap Star4", "answer yes");
            Assert.Empty(EngineHost.OpenedUrls);
            Assert.Single(AndroidMessage.Open);
            Assert.False(Play.Find("RateReward").collider.enabled);
        }

        [Fact]
        public void LowRatingSendsTheFeedbackThroughTheGateToTheMail()
        {
            StartRoomWithRate();
            // Three stars grow SecondWindow to full scale within a second. Send goes through the
            // gate and opens exactly one mailto link whose escaped body holds the feedback text;
            // the send reward then becomes tappable.
            Play.Type("tap Star3", "wait 1");
            Assert.Equal(Vector3.one, Play.Find("SecondWindow").transform.localScale);
            Play.Type("tap Send");
            Gate.Answer(true);
            Play.Wait(1f);
            Assert.StartsWith("mailto:", EngineHost.OpenedUrls.Single());
            Assert.Contains("I%20would%20like", EngineHost.OpenedUrls.Single());
            Assert.True(Play.Find("SendReward").collider.enabled);
        }

        [Fact]
        public void AchievementPopupShowsItsLabelBetweenTheStars()
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            // A rank made ready before the room loads makes its pop-up show on entry.
            AchievementDictionary.GetAchievementData(AchievementId.TotalRank1).ReadyToReceive = true;
            Play.Load("LivingRoom");
            Assert.Equal("Achievement received!", Play.Find("Congrat").GetComponent<tk2dTextMesh>().text);
            var left = Play.Find("LeftStar").transform.localPosition.x;
            // The stars must sit more than half a unit out on each side of the label, mirrored
            // about its centre.
            Assert.True(left < -0.5f);
            Assert.Equal(-left, Play.Find("RightStar").transform.localPosition.x);
        }

        [Fact]
        public void FirstVisitAsksForPushesAndEnablingSchedulesTheReminders()
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            Play.Load("LivingRoom");
            // Clears whatever was scheduled during the load, so only the reminders set by enabling
            // pushes are counted: six.
            AndroidNotificationManager.Instance.Scheduled.Clear();
            Play.Type("tap EnablePushes", "wait 1");
            Assert.Equal(6, AndroidNotificationManager.Instance.Scheduled.Count);
            Assert.Equal(1, PlayerPrefs.GetInt("IS_PUSH_AVAILABLE", 0));
            Assert.False(PopupManager.IsPopupOpened);
            // The push request is not asked again in the next room.
            Play.Load("KitchenRoom");
            Assert.False(PopupManager.IsPopupOpened);
        }

        [Fact]
        public void BackKeyClosesAPopupOnceElseOpensTheMenu()
        {
            StartRoom();
            // Options_Close is pressed and released, and Escape follows in the same moment.
            // Counting hides shows the pop-up closes once, not once for each.
            var hides = 0;
            Action<Popup> count = a => hides++;
            PopupManager.OnPopupHide += count;
            Play.Type("tap Options", "wait 1");
            EngineHost.Press(Play.Find("Options_Close"));
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.PressKey(KeyCode.Escape);
            Play.Wait(1f);
            PopupManager.OnPopupHide -= count;
            Assert.Equal(1, hides);
            Assert.False(PopupManager.IsPopupOpened);
            // With no pop-up open, back brings up the room menu.
            Play.Type("back", "wait 1");
            Assert.NotNull(Play.Find("Menu_Close"));
        }

        /// <summary>
        /// A room where pushes are already enabled: no pop-up shows.
        /// </summary>
        private static void StartRoom()
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            PlayerPrefs.SetInt("IS_PUSH_COMPLETE", 1);
            Play.Load("LivingRoom");
        }

        /// <summary>
        /// A room after three repairs, pushes enabled: the rate pop-up shows.
        /// </summary>
        private static void StartRoomWithRate()
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            PlayerPrefs.SetInt("IS_PUSH_COMPLETE", 1);
            // The room's own repair count is set as well as the total; Star1 is checked so the
            // test only goes on once the rate pop-up is up.
            PlayerPrefs.SetInt("TOTAL_REPAIRING_COUNT", 3);
            PlayerPrefs.SetInt("LivingRoom_REPAIRING_COUNT", 1);
            Play.Load("LivingRoom");
            Assert.NotNull(Play.Find("Star1"));
        }

        /// <summary>
        /// The room's store button, answered at the parental gate.
        /// </summary>
        private static void OpenStore()
        {
            // OpenStore does not call Play.Fresh, so callers can write prefs between Fresh and
            // this load.
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", 1);
            Play.Load("LivingRoom");
            Play.Type("tap Store");
            Gate.Answer(true);
            Play.Wait(1f);
            Assert.NotNull(Play.Find("Store_Close"));
        }
    }

    /// <summary>
    /// Answers the parental gate as a person reads it: the three numbers asked in words.
    /// </summary>
    internal static class Gate
    {
        /// <summary>
        /// The array is indexed by value, so a word's position is the digit it names.
        /// </summary>
        private static readonly string[] Words = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

        public static void Answer(bool right)
        {
            var question = Play.Find("Question").GetComponent<tk2dTextMesh>().text;
            // The question lists its numbers separated by a comma and a space, and each is tapped
            // on its Number button.
            foreach (var word in question.Split(new[] { ", " }, StringSplitOptions.None))
            {
                var number = Array.IndexOf(Words, word);
                // A wrong answer taps the next digit round, with nine wrapping to zero: (9 + 1) %
                // 10 = 0, so each tap differs from the right one.
                Play.Type("tap Number" + (right ? number : (number + 1) % 10));
            }
        }
    }
}
