/*
 * Plays a repair in the Game level, whole and step by step. The tests cover opening it from a
 * room, the ad on the way back, the three phases, skipped phases, tool timing, brush strokes,
 * wrong drops, the basket and drag locks. Prepare writes the prefs and GlobalConsts that tell the
 * Game level which item to repair and where back leads, and StartGame then loads the level. A test
 * that edits the item prefab calls Prepare, makes its edit, then loads. Phase reads the phase from
 * the running GameController and is shared with HintTests.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Enums;
using Assets.Scripts.Com.Game;
using Assets.Scripts.Com.Scenes;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// From a room to the repair of an item and back. The Game level is the player's
    /// placeholder layout: PartShading takes the Brush; PartComposite takes the Screwdriver, goes to
    /// the TrashBasket, takes the NewPart from the panel, then the Screwdriver again.
    /// </summary>
    public class RepairTests
    {
        /// <summary>
        /// The Iron whose repair these tests expect to count toward LivingRoom, where Prepare also
        /// sends back.
        /// </summary>
        private const GameItemId Item = GameItemId.L_Iron;

        /// <summary>
        /// A fresh store with the item broken and the hand tutorial done unless asked otherwise;
        /// the Game level loads for it once the caller has changed what it needs.
        /// </summary>
        internal static void Prepare(int batteries, bool tutorialDone)
        {
            Play.Fresh();
            PlayerPrefs.SetInt("TUTORIAL_IS_COMPLETE", tutorialDone ? 1 : 0);
            PlayerPrefs.SetInt("CURRENCY_COUNT", batteries);
            // Set by hand because StartGame loads the Game level directly, not by tapping the item
            // in a room.
            GlobalConsts.ItemForGameLevel = Item;
            GlobalConsts.LevelForBackFromGame = LevelId.LivingRoom;
            GameItemDictionary.GatGameItemData(Item).IsBroken = true;
        }

        internal static void StartGame(int batteries = 0, bool tutorialDone = true)
        {
            Prepare(batteries, tutorialDone);
            Play.Load("Game");
        }

        internal static GamePhase Phase
        {
            get { return SceneManager<GameController>.Instance.GetCurrentGamePhase(); }
        }

        [Fact]
        public void TappingABrokenItemOpensItsRepairAndBackReturnsToTheRoom()
        {
            // Here the item is tapped in the room by its id's name, which must open its repair;
            // back then returns to the room.
            Play.Fresh();
            GameItemDictionary.GatGameItemData(Item).IsBroken = true;
            Play.Load("LivingRoom");
            Play.Type("tap " + Item, "wait 1");
            Assert.Equal("Game", Application.loadedLevelName);
            Assert.Equal(Item, SceneManager<GameController>.Instance.GetItemId());
            Play.Type("back", "wait 1");
            Assert.Equal("LivingRoom", Application.loadedLevelName);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void EverySecondWayBackFromARepairShowsAnAdUnlessAdsWereRemoved(bool adsRemoved, int ads)
        {
            // The game's load counter is static: start it as a new run of the app does.
            typeof(GameController).GetField("_sceneCounter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            Play.Fresh();
            PlayerPrefs.SetInt("FjLJKfcxv_ADD", adsRemoved ? 1 : 0);
            GameItemDictionary.GatGameItemData(Item).IsBroken = true;
            Play.Load("LivingRoom");
            // Each line makes one trip into the repair and back. After the first trip no ad has
            // shown; after the second the count is 1, or 0 with ads removed.
            Play.Type("tap " + Item, "back", "wait 1");
            Assert.Equal(0, EngineHost.Log.Count(a => a == "Ads: Show full screen ad"));
            Play.Type("tap " + Item, "back", "wait 1");
            Assert.Equal("LivingRoom", Application.loadedLevelName);
            Assert.Equal(ads, EngineHost.Log.Count(a => a == "Ads: Show full screen ad"));
        }

        [Fact]
        public void RepairThroughThreePhasesFixesTheItemAndShowsTheBatteriesEarned()
        {
            StartGame();
            // Phase one is the brush and the screwdriver; the two seconds pass before the loosened
            // part is dragged to the basket.
            Play.Type("drag Brush PartShading", "drag Screwdriver PartComposite", "wait 2");
            // Phase two puts the old part in the basket and the new part in; the next line is
            // phase three, the screwdriver again, with five seconds for the end screen.
            Play.Type("drag PartComposite TrashBasket", "wait 1", "drag NewPart PartComposite", "wait 2");
            Play.Type("drag Screwdriver PartComposite", "wait 5");
            // Two batteries earned from none, the item no longer broken, the total and room counts
            // at 1, and the item's achievement counter at 1.
            Assert.Equal("2", Play.Find("EndBatteriesCount").GetComponent<tk2dTextMesh>().text);
            Assert.Equal(2, CurrencyController.CurrencyCount);
            Assert.False(GameItemDictionary.GatGameItemData(Item).IsBroken);
            Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_REPAIRING_COUNT"));
            Assert.Equal(1, PlayerPrefs.GetInt("LivingRoom_REPAIRING_COUNT"));
            var achievement = GameItemDictionary.GatGameItemData(Item).Achievement;
            Assert.Equal(1, AchievementDictionary.GetAchievementData(achievement).AchiveCounter.Value);
            Assert.True(FixicsStartTutorial.IsComplete);
            Play.Type("tap Continue", "wait 1");
            Assert.Equal("LivingRoom", Application.loadedLevelName);
        }

        /// <summary>
        /// Without PartComposite phases two and three have no parts; without PartShading and with
        /// no tool for PartComposite, phases one and three have none.
        /// </summary>
        [Theory]
        [InlineData("PartComposite", "drag Brush PartShading")]
        [InlineData("PartShading", "wait 1", "drag PartComposite TrashBasket", "wait 1", "drag NewPart PartComposite")]
        public void APhaseWithoutPartsIsSkipped(string missingPart, params string[] moves)
        {
            Prepare(0, true);
            // Edits the prefab loaded from Resources before the Game level loads, so the level is
            // built from the changed object.
            var item = (GameObject)Resources.Load(GameItemDictionary.GatGameItemData(Item).ResourcesPath);
            item.transform.Find(missingPart).gameObject.SetActive(false);
            // PartComposite is left without a tool, so with PartShading hidden too, phases one and
            // three have nothing to repair.
            item.transform.Find("PartComposite").GetComponent<BrokenPart_Composite>().Set("_instrument", Instruments.none);
            Play.Load("Game");
            Play.Type(moves);
            Play.Wait(4f);
            Assert.True(Play.Find("EndScreen").activeSelf);
            // One battery is expected here, against two for a full repair.
            Assert.Equal(1, CurrencyController.CurrencyCount);
        }

        [Theory]
        [InlineData(1f, true)]
        [InlineData(2f, false)]
        public void AToolHeldOverItsPartActsOnlyAfterAMoment(float seconds, bool stillBroken)
        {
            // The screwdriver is held over the part without release: after 1 s the part's collider
            // is still on and after 2 s it is off, so the tool acts after between one and two
            // seconds.
            StartGame();
            var part = Play.Find("PartComposite");
            EngineHost.Press(Play.Find("Screwdriver"));
            EngineHost.MoveTo(part.transform.position);
            Play.Wait(seconds);
            Assert.Equal(stillBroken, part.GetComponent<Collider>().enabled);
        }

        [Fact]
        public void AShortStrokeLeavesDirtAndTheBrushComesBackForAnother()
        {
            StartGame();
            var part = Play.Find("PartShading");
            // A 0.04 s stroke is too short to clean. After release the part keeps its collider,
            // and a full drag then clears it.
            EngineHost.Press(Play.Find("Brush"));
            EngineHost.MoveTo(part.transform.position);
            Play.Wait(0.04f);
            EngineHost.Release();
            Play.Wait(1f);
            Assert.True(part.GetComponent<Collider>().enabled);
            Play.Type("drag Brush PartShading");
            Assert.False(part.GetComponent<Collider>().enabled);
        }

        [Fact]
        public void AToolDroppedOnTheWrongPartGoesBackWithTheWrongSound()
        {
            StartGame();
            // The screwdriver dropped on PartShading returns to Slot2 at local zero, and the part
            // stays unrepaired.
            Play.Type("drag Screwdriver PartShading", "wait 1");
            var tool = Play.Find("Screwdriver");
            Assert.Equal("Slot2", tool.transform.parent.name);
            Assert.Equal(Vector3.zero, tool.transform.localPosition);
            Assert.True(Play.Find("PartShading").GetComponent<Collider>().enabled);
            // The tool's name on its first drag, then a wrong line.
            Assert.Equal(2, Play.Find("Voice").GetComponent<AudioSource>().PlayedOneShots.Count);
        }

        [Fact]
        public void ANewPartIsRefusedUntilItsBrokenPartIsInTheBasket()
        {
            StartGame();
            // NewPart is offered while PartComposite is still on the item: the phase stays two and
            // NewPart goes back to Slot1.
            Play.Type("drag Brush PartShading", "drag Screwdriver PartComposite", "wait 2");
            Play.Type("drag NewPart PartComposite", "wait 2");
            Assert.Equal(GamePhase.two, Phase);
            Assert.Equal("Slot1", Play.Find("NewPart").transform.parent.name);
        }

        [Fact]
        public void WhileAPartIsDraggedOutTheOtherItemsAreLockedAndTheBasketOpens()
        {
            StartGame();
            Play.Type("drag Brush PartShading", "drag Screwdriver PartComposite", "wait 2");
            var newPart = Play.Find("NewPart").GetComponent<AbstractDragItem>();
            // PartComposite is dragged to the centre and held half a second. NewPart cannot be
            // dragged and the basket grows to 1.2; after release both return, the scale to 1
            // within two decimals.
            EngineHost.Press(Play.Find("PartComposite"));
            EngineHost.MoveTo(Vector3.zero);
            Play.Wait(0.5f);
            Assert.False(newPart.GetDragAvalibal());
            Assert.Equal(1.2f, Play.Find("TrashBasket").transform.localScale.x, 2);
            EngineHost.Release();
            Play.Wait(1f);
            Assert.True(newPart.GetDragAvalibal());
            Assert.Equal(1f, Play.Find("TrashBasket").transform.localScale.x, 2);
        }
    }
}
