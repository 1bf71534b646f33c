/*
 * Checks how the game starts from the Logo level: the comic, skipping it with the Skip button or
 * the back key, the leave dialog in the menu, and the first-start and session statistics. Most
 * tests begin with StartLogo, which resets the store, stores whether the tutorial counts as done
 * and loads Logo. That tutorial flag decides whether Skip is offered and whether the back key ends
 * the comic. The Menu_Close button serves as the sign that the room menu has been reached.
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoPlaysTheComicAndEndsInTheRoomMenu()
        {
            Play.Start("Logo");
            // Thirty seconds covers the whole comic with no input, after which the room menu is
            // expected.
            Play.Wait(30f);
            Assert.NotNull(Play.Find("Menu_Close"));
        }

        [Fact]
        public void SkipEndsTheComicInTheMenuOnceTheTutorialIsDone()
        {
            StartLogo(true);
            Play.Type("tap Skip");
            Assert.NotNull(Play.Find("Menu_Close"));
            Play.Wait(10f);
            // The rest of the slide no longer plays.
            Assert.Null(Commands.Find("SlideInstrument1"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BackKeySkipsTheComicOnlyOnceTheTutorialIsDone(bool tutorialDone)
        {
            StartLogo(tutorialDone);
            // Skip exists only when the tutorial is done, and the back key reaches the menu in
            // just that case.
            Assert.Equal(tutorialDone, Commands.Find("Skip") != null);
            Play.Type("back");
            Assert.Equal(tutorialDone, Commands.Find("Menu_Close") != null);
        }

        [Theory]
        [InlineData("yes", true)]
        [InlineData("no", false)]
        public void BackKeyInTheMenuAsksToLeaveAndYesQuits(string answer, bool quits)
        {
            StartLogo(true);
            Play.Type("tap Skip", "back");
            // Single also asserts that exactly one dialog is open.
            Assert.Equal("Do you want to leave the game?", AndroidDialog.Open.Single().Message);
            Play.Type("answer " + answer);
            // Either answer closes the dialog, and only yes asks the engine to quit.
            Assert.Equal(quits, EngineHost.QuitRequested);
            Assert.Empty(AndroidDialog.Open);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void FirstStartIsCountedOnlyOnce(bool startedBefore, int expectedEvents)
        {
            Play.Fresh();
            // A stored flag marks an earlier start, so no FirstStart event is logged; in both rows
            // the flag is 1 after the load.
            if (startedBefore)
                PlayerPrefs.SetInt("STATISTIC_FIRST_START", 1);
            Play.Load("Logo");
            Assert.Equal(expectedEvents, EngineHost.Log.Count(a => a.Contains("event FirstStart / Start")));
            Assert.Equal(1, PlayerPrefs.GetInt("STATISTIC_FIRST_START", 0));
        }

        [Theory]
        [InlineData(10, 1)]
        [InlineData(31, 2)]
        public void ComingBackAfterThirtySecondsStartsANewSession(int secondsAway, int expectedSessions)
        {
            Play.Start("Logo");
            EngineHost.Pause(true);
            // The service times the pause on the wall clock: move its start back instead of waiting.
            var service = UnityEngine.Object.FindObjectOfType<StatisticService>();
            // Moving the pause start back by 10 seconds keeps one session, while 31 seconds passes
            // the thirty-second limit and adds a second session start hit.
            service.Set("timeOfPauseStarted", DateTime.Now.AddSeconds(-secondsAway));
            EngineHost.Pause(false);
            var hits = UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV3>().Hits;
            Assert.Equal(expectedSessions, hits.Count(a => a == "session start"));
        }

        /// <summary>
        /// The Logo level two seconds in: the comic has started.
        /// </summary>
        private static void StartLogo(bool tutorialDone)
        {
            Play.Fresh();
            // The flag is written as 0 or 1 so that each run sets it explicitly.
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", tutorialDone ? 1 : 0);
            Play.Load("Logo");
            Play.Wait(1f);
        }
    }
}
