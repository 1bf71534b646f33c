/*
 * Exercises scene behaviour outside the breaking flow: the scene sound manager, reminder
 * scheduling per platform, the home screen scroll, prop taps in the bedroom, bathroom and cabinet,
 * screen-size handling, and the cache and image files. LoadFixedRoom resets through
 * RoomTests.FreshRoom and sets every room's budget to 0 before loading, the spent case in which
 * nothing more breaks. Tests that change the platform, the screen size or back-key handlers put
 * them back in finally blocks, since those settings outlive the test. Private fields are read and
 * written by name through Get and Set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Com;
using Assets.Scripts.Com.HomeScene;
using Assets.Scripts.Com.PlatformController;
using Assets.Scripts.Com.Services;
using Assets.Scripts.Com.Sound;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class WorldTests
    {
        private static void LoadFixedRoom(string level)
        {
            RoomTests.FreshRoom();
            RoomDictionary.RoomsConfig.ForEach(a => a.CountAvailibaleBroking = 0);
            Play.Load(level);
        }

        /// <summary>
        /// Alpha of the named sprite's colour; the lamp checks read 1 as lit and 0 as dark.
        /// </summary>
        private static float Alpha(string name)
        {
            return Play.Find(name).GetComponent<tk2dSprite>().color.a;
        }

        [Fact]
        public void SceneSoundsPlayByIdNextAndRandomAndVoiceLinesByKey()
        {
            LoadFixedRoom("LivingRoom");
            // The manager's private list is read so that each sound's clips and current clip can
            // be checked directly.
            var sounds = (List<SceneSound>)Object.FindObjectOfType<SceneSoundManager>().Get("_sounds");
            var board = sounds.First(a => a.Name == "Fixic_On_Board");
            SceneSoundManager.SoundPlayWithID("Fixic_On_Board", 1);
            Assert.True(SceneSoundManager.IsPlayed("Fixic_On_Board"));
            Assert.True(board.ScriptAudioSource.GetComponent<AudioSource>().isPlaying);
            // After playing clip 1, SoundPlayNext is expected to land on clip 0.
            SceneSoundManager.SoundPlayNext("Fixic_On_Board");
            Assert.Equal(0, board.CurrentClipID);
            SceneSoundManager.SoundPlayRandom("Nolik_Start_Pochinka");
            // The random pick is expected to be clip 0 or 1.
            Assert.InRange(sounds.First(a => a.Name == "Nolik_Start_Pochinka").CurrentClipID, 0, 1);
            // The clip's length plus 0.1 s is enough for the sound to have ended.
            Play.Wait(board.Clips[0].length + 0.1f);
            Assert.False(SceneSoundManager.IsPlayed("Fixic_On_Board"));
            SceneSoundManager.SoundPlay("Fixic_On_Board");
            Play.Wait(board.Clips[0].length / 2);
            SceneSoundManager.SoundStop("Fixic_On_Board");
            SceneSoundManager.SoundPlay("Fixic_On_Board");
            // Half a clip plus 0.1 s after the replay, the sound is still playing; if the replay
            // had resumed from the halfway point, it would already have ended, so this shows that
            // a stop followed by a play restarts the sound.
            Play.Wait(board.Clips[0].length / 2 + 0.1f);
            Assert.True(SceneSoundManager.IsPlayed("Fixic_On_Board"));
            // A known key returns a value above 0; an unknown key returns 0 and adds no one-shot
            // on the Voice source.
            Assert.True(SceneSoundManager.PlayLocalizableSound("Audio.Achievement.Received") > 0f);
            var voice = Play.Find("Voice").GetComponent<AudioSource>();
            var lines = voice.PlayedOneShots.Count;
            Assert.Equal(0f, SceneSoundManager.PlayLocalizableSound("No.Such.Key"));
            Assert.Equal(lines, voice.PlayedOneShots.Count);
        }

        [Theory]
        [InlineData(RuntimePlatform.Android, 6, 0)]
        [InlineData(RuntimePlatform.IPhonePlayer, 0, 4)]
        public void RemindersAreScheduledOnlyInTheAllowedHours(RuntimePlatform platform, int android, int engine)
        {
            Play.Fresh();
            // The platform is global, so finally puts it back to Android for later tests.
            Application.platform = platform;
            try
            {
                Play.Load("Logo");
                Play.Load("LivingRoom");
                // Android expects six reminders through AndroidNotificationManager and iPhone four
                // through NotificationServices; each must fall between 9:00 (less five seconds of
                // slack) and 20:00 local time.
                var scheduled = AndroidNotificationManager.Instance.Scheduled;
                Assert.Equal(android, scheduled.Count);
                scheduled.ForEach(a => Assert.InRange(DateTime.Now.AddSeconds(a.Seconds).TimeOfDay,
                    TimeSpan.FromHours(9) - TimeSpan.FromSeconds(5), TimeSpan.FromHours(20)));
                Assert.Equal(engine, NotificationServices.scheduledLocalNotifications.Length);
                NotificationServices.scheduledLocalNotifications.ToList().ForEach(a => Assert.InRange(a.fireDate.Hour, 9, 20));
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
            }
        }

        [Fact]
        public void HomeScreensScrollDownAndBackUpOnTheBackKey()
        {
            Play.Fresh();
            // The home screen manager's local y tells which screen is in view.
            var manager = Levels.HomeScene().transform;
            try
            {
                Play.Wait(1f);
                Play.Type("tap Down2", "wait 1");
                // One scroll down is expected to reach y 15.36; only the next button, Down3, then
                // takes taps, and back returns to 0 and re-enables Down2.
                Assert.Equal(15.36f, manager.localPosition.y, 2);
                Assert.True(Play.Find("Down3").collider.enabled);
                Assert.False(Play.Find("Down2").collider.enabled);
                Play.Type("back", "wait 1");
                Assert.Equal(0f, manager.localPosition.y, 2);
                Assert.True(Play.Find("Down2").collider.enabled);
            }
            finally
            {
                // The scroll buttons keep their back-key handler after they are gone; drop it, so
                // the back key of later tests does not reach them.
                Object.FindObjectsOfType<HomeSceneScreensScrollButton>().ToList().ForEach(a => a.SetState(false));
            }
        }

        [Fact]
        public void BedRoomClocksShowTheTimeAndTheLampPhoneAndCubeAnswerTaps()
        {
            // A fixed seed: the cube's new colours differ from its first ones on every run.
            UnityEngine.Random.seed = 7;
            var loaded = DateTime.Now;
            LoadFixedRoom("BedRoom");
            // The minute hand is expected at -6 degrees per minute; DeltaAngle wraps, so minute 10
            // (-60) matches a reading of 300 within one degree.
            var minutes = Play.Find("Minutes").transform.rotation.eulerAngles.z;
            // The minute may turn while the level loads: either reading is right.
            Assert.Contains(new[] { loaded, DateTime.Now }, a => Math.Abs(Mathf.DeltaAngle(minutes, -6 * a.Minute)) < 1);
            Play.Type("tap Lamp");
            Assert.Equal(1f, Alpha("LampLight"));
            Play.Type("tap Lamp");
            Assert.Equal(0f, Alpha("LampLight"));
            Play.Type("tap B_Phone");
            // The phone tap shakes Shake away from the origin and keeps the player in BedRoom.
            Assert.NotEqual(Vector3.zero, Play.Find("Shake").transform.localPosition);
            Assert.Equal("BedRoom", Application.loadedLevelName);
            // GetComponentsInChildren lists the object's own sprite ahead of its children's, and
            // Skip(1) drops that first entry.
            var cube = Play.Find("RubicsCube").GetComponentsInChildren<tk2dSprite>().Skip(1).ToList();
            var colors = cube.Select(a => a.color).ToList();
            Play.Type("tap RubicsCube");
            // Lists compare element by element, so one changed colour is enough to pass.
            Assert.NotEqual(colors, cube.Select(a => a.color).ToList());
        }

        [Fact]
        public void BathRoomStarMovesThePasteFlowsAndTheRingFollowsTheCurtain()
        {
            LoadFixedRoom("BathRoom");
            var star = Play.Find("MirrorStar").transform;
            var before = star.position;
            // The star starts on one of its three waypoints, and a tap moves it off that spot
            // within a second.
            Assert.Contains(before, Enumerable.Range(1, 3).Select(i => Play.Find("MirrorStarWp" + i).transform.position));
            Play.Type("tap MirrorStar", "wait 1");
            Assert.NotEqual(before, star.position);
            Play.Type("tap Ba_PasteMachine");
            // Tapping the paste machine sets emission to 15, and a second later it is back to 0.
            Assert.Equal(15f, Play.Find("Paste").GetComponent<ParticleSystem>().emissionRate);
            Play.Wait(1f);
            Assert.Equal(0f, Play.Find("Paste").GetComponent<ParticleSystem>().emissionRate);
            // Folds is moved directly; a tenth of a second later the ring is expected at the same
            // position.
            Play.Find("Folds").transform.position = new Vector3(3, 4, 0);
            Play.Wait(0.1f);
            Assert.Equal(new Vector3(3, 4, 0), Play.Find("CurtainRing").transform.position);
        }

        [Fact]
        public void CabinetLampsSwitchAndThePlasmaBallStrikesOnATap()
        {
            LoadFixedRoom("CabinetRoom");
            Play.Type("tap C_ReadingLamp");
            // The reading lamp lights LampLight, and the stand lamp swaps LampOff (alpha 0) for
            // LampOn (alpha 1).
            Assert.Equal(1f, Alpha("LampLight"));
            Play.Type("tap StandLamp");
            Assert.Equal(1f, Alpha("LampOn"));
            Assert.Equal(0f, Alpha("LampOff"));
            Play.Type("tap PlasmaBall");
            // A tap spawns Lightning1 to Lightning3, with at least one enabled line of three or
            // more points; all three are gone after three seconds.
            Assert.True(Enumerable.Range(1, 3).All(i => Commands.Find("Lightning" + i) != null));
            Assert.Contains(Object.FindObjectsOfType<LineRenderer>(), a => a.enabled && a.Positions.Count >= 3);
            Play.Wait(3f);
            Assert.True(Enumerable.Range(1, 3).All(i => Commands.Find("Lightning" + i) == null));
        }

        [Fact]
        public void EachLightningBoltGetsTheTextureScaleOfItsOwnLength()
        {
            LoadFixedRoom("CabinetRoom");
            var ball = Play.Find("PlasmaBall").transform;
            // Moving Lightning1's Target2 out to (8, 8) lengthens that bolt, so at least one bolt
            // is expected to use more than three points.
            ball.Find("Lightning1").Find("Target2").localPosition = new Vector3(8, 8, 0);
            EngineHost.Tap(ball.gameObject);
            var longBolts = 0;
            for (int frame = 0; frame < 100; frame++)
            {
                EngineHost.Step();
                foreach (var bolt in Object.FindObjectsOfType<LineRenderer>().Where(a => a.enabled))
                {
                    // In every frame, each enabled bolt must have a texture x scale of a quarter
                    // of its point count; for example, 5 points give 1.25.
                    Assert.Equal(bolt.Positions.Count * 0.25f, bolt.material.mainTextureScale.x);
                    longBolts += bolt.Positions.Count > 3 ? 1 : 0;
                }
            }
            Assert.True(longBolts > 0);
        }

        [Theory]
        [InlineData(1920, 1080, ScreenResolutionController.DeviceResolution.iPhoneWide)]
        [InlineData(1920, 1280, ScreenResolutionController.DeviceResolution.iPhone)]
        [InlineData(1024, 768, ScreenResolutionController.DeviceResolution.iPad)]
        public void PhonesGetTheirCameraAnchorsAndHideTaggedObjects(int width, int height, ScreenResolutionController.DeviceResolution device)
        {
            // 1920 x 1080 (16:9) is expected to be iPhoneWide, 1920 x 1280 (3:2) iPhone and 1024 x
            // 768 (4:3) iPad.
            var isPhone = device != ScreenResolutionController.DeviceResolution.iPad;
            Play.Fresh();
            Screen.width = width;
            Screen.height = height;
            try
            {
                Play.Load("Logo");
                // The level is loaded without a wait, and the anchor list and the Store tag are
                // changed before Play.Wait lets it run.
                Application.LoadLevel("LivingRoom");
                var anchor = Play.Find("Options").transform;
                Object.FindObjectOfType<RoomsPlatformController>().Set("_anchors", new List<Transform> { anchor });
                Play.Find("Store").tag = "HideOnIPhone";
                Play.Wait(1f);
                Assert.Equal(device, ScreenResolutionController.Device);
                Assert.Equal(isPhone, ScreenResolutionController.IsIPhone());
                // Phones expect the camera at y 0.8, orthographic size 6.5 and anchor scale 1.2,
                // with the tagged Store removed; iPad expects 0, 7.68 and 1, with Store kept.
                Assert.Equal(isPhone ? 0.8f : 0f, Camera.main.transform.position.y);
                Assert.Equal(isPhone ? 6.5f : 7.68f, Camera.main.GetComponent<tk2dCamera>().CameraSettings.orthographicSize);
                Assert.Equal(isPhone ? 1.2f : 1f, anchor.localScale.x);
                Assert.Equal(!isPhone, Commands.Find("Store") != null);
            }
            finally
            {
                // Restoring 1024 x 768 and rerunning DetectDevice brings back the iPad setting for
                // later tests.
                Screen.width = 1024;
                Screen.height = 768;
                ScreenResolutionController.DetectDevice();
            }
        }

        [Fact]
        public void CacheSavesAndLoadsJsonAndMissingFilesLoadAsDefault()
        {
            Play.Fresh();
            // SaveJson writes the enums by name into rooms.txt in the cache folder, and LoadJson
            // reads them back in order.
            CacheManager.SaveJson("rooms", new List<RoomId> { RoomId.BathRoom, RoomId.BedRoom });
            Assert.Contains("\"BathRoom\"", File.ReadAllText(CacheManager.CacheFolderPath + "/rooms.txt"));
            Assert.Equal(new List<RoomId> { RoomId.BathRoom, RoomId.BedRoom }, CacheManager.LoadJson<List<RoomId>>("rooms"));
            // A name with no file loads as null.
            Assert.Null(CacheManager.LoadJson<List<RoomId>>("nothing"));
        }

        [Fact]
        public void ImagesAreSavedAsPngKeptUnlessReloadedAndMadeIntoSprites()
        {
            Play.Fresh();
            var red = new Texture2D(2, 3);
            red.SetPixels(Enumerable.Repeat(new Color(1, 0, 0, 1), 6).ToArray());
            var blue = new Texture2D(2, 3);
            blue.SetPixels(Enumerable.Repeat(new Color(0, 0, 1, 1), 6).ToArray());
            var path = CacheManager.CacheFolderPath + "/shot.png";
            ImageSerializator.SaveImage("shot", red, false);
            Assert.True(ImageSerializator.IsImageExists("shot"));
            // With false as the last argument, the second save leaves the red PNG on disk; with
            // true it is replaced by the blue one.
            ImageSerializator.SaveImage("shot", blue, false);
            Assert.Equal(red.EncodeToPNG(), File.ReadAllBytes(path));
            ImageSerializator.SaveImage("shot", blue, true);
            Assert.Equal(blue.EncodeToPNG(), File.ReadAllBytes(path));
            Assert.Equal("file://" + path, ImageSerializator.GetImagePathForLoad("shot"));
            var loaded = new Texture2D(1, 1);
            loaded.LoadImage(File.ReadAllBytes(path));
            var sprite = ImageSerializator.LoadSpriteFromTexture(loaded, 100f);
            // A 2 x 3 texture at 100 pixels per unit gives a sprite of 0.02 x 0.03 units.
            Assert.Equal(new Vector3(0.02f, 0.03f, 0), sprite.bounds.size);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RoomMenuShowsThePulsingHandOnlyDuringTheTutorial(bool tutorialComplete)
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", tutorialComplete ? 1 : 0);
            Play.Load("LivingRoom");
            // 2.5 seconds after the menu opens, the hand is expected only while the tutorial is
            // unfinished, with its scale between 0.8 and 0.99.
            Play.Type("tap Menu", "wait 2.5");
            var hand = Commands.Find("TutorialHand");
            Assert.Equal(!tutorialComplete, hand != null);
            if (hand != null)
            {
                Assert.InRange(hand.transform.localScale.x, 0.8f, 0.99f);
            }
        }
    }
}
