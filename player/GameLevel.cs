using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Enums;
using Assets.Scripts.Com.Game;
using Assets.Scripts.Com.Game.BrokenPart;
using Assets.Scripts.Com.PlatformController;
using Assets.Scripts.Com.Scenes;
using Assets.Scripts.Com.Sound;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The Game level (the repair of GlobalConsts.ItemForGameLevel) and the prefabs it loads: the
    /// backgrounds, one placeholder item per game item, the tools of the panel and the hints.
    /// Every item has the same layout: "PartShading" is cleaned with the Brush in phase one;
    /// "PartComposite" takes the Screwdriver in phase one, goes to the "TrashBasket" in phase two,
    /// where the "NewPart" from the panel replaces it, and takes the Screwdriver again in phase
    /// three.
    /// </summary>
    public static class GameLevel
    {
        private const string InstrumentsPath = "Game/Instruments/";
        private const string HelpBubblePath = "Game/Help/HelpBubble";
        private const string TouchHelpPath = "Game/Help/TouchHelp";
        private const int PanelSlotCount = 4;

        private static readonly string[] BGPaths =
        {
            "Game/BGs/commonBG", "Game/BGs/bathroomBG", "Game/BGs/cabinetBG", "Game/BGs/laboratoryBG"
        };

        /// <summary>
        /// Cleaned by a stroke (Instrument_Shading); the others work by a drop (Instrument).
        /// </summary>
        private static readonly Instruments[] ShadingInstruments = { Instruments.brush, Instruments.sponge };

        public static void Register()
        {
            EngineHost.RegisterLevel("Game", Build);
            foreach (var path in BGPaths)
            {
                var bgPath = path;
                EngineHost.RegisterPrefab(bgPath, () => Background(bgPath.Substring(bgPath.LastIndexOf('/') + 1)));
            }
            foreach (var item in GameItemDictionary.GameItemsConfig)
            {
                var name = item.Item.ToString();
                EngineHost.RegisterPrefab(item.ResourcesPath, () => Item(name));
            }
            foreach (var instrument in AllInstruments())
            {
                var id = instrument;
                EngineHost.RegisterPrefab(InstrumentsPath + id, () => Tool(id));
            }
            EngineHost.RegisterPrefab(HelpBubblePath, HelpBubble);
            EngineHost.RegisterPrefab(TouchHelpPath, TouchHelp);
        }

        private static void Build()
        {
            Parts.MainCamera(Parts.Root("Main Camera"));

            var sounds = Parts.Sounds("Fon_Music", "BrokenItemEnd", "Achive_Recieved_Music", "Instruments", "ItemPartPlaced");
            // One clip per tool, in InstrumentsSoundDictionary's order.
            var clip = Resources.Load("Audio/Blank") as AudioClip;
            var instrumentsSound = ((List<SceneSound>)sounds.Get("_sounds")).First(a => a.Name == "Instruments");
            instrumentsSound.Clips = AllInstruments().Select(a => clip).ToList();

            var platform = Parts.Root("GamePlatformController").AddComponent<GamePlatformController>();

            // The panel: slots down the left side.
            var panel = Parts.Root("Panel");
            panel.transform.position = new Vector3(-8.5f, 0, 0);
            var slots = new List<InstrumentWp>();
            for (int i = 0; i < PanelSlotCount; i++)
            {
                var wp = Wire.Child(panel.transform, "Slot" + (i + 1), new Vector3(0, 4.5f - 3 * i, 0));
                slots.Add(new InstrumentWp { Wp = wp.transform });
            }
            var instrumentController = panel.AddComponent<InstrumentController>()
                .Set("_panelWps", slots)
                .Set("_instruments", AllInstruments()
                    .Select(a => ((GameObject)Resources.Load(InstrumentsPath + a)).GetComponent<Instrument>())
                    .ToList());

            // Where HelpTrashBasket's hand flies to.
            var basket = Parts.Root("TrashBasket");
            basket.transform.position = new Vector3(1.38f, -4.73f, 0);
            basket.AddComponent<tk2dSprite>();
            var trashBasket = basket.AddComponent<TrashBasket_controller>();

            var gui = Parts.Root("GUI");
            var back = Parts.Button<BackButton>(gui.transform, "Back", new Vector3(-8.5f, 6.5f, 0));
            var help = Help(gui.transform);
            var endScreen = EndScreen(gui.transform);
            var tutorHand = Parts.Sprite(gui.transform, "TutorHand");
            tutorHand.color = new Color(1, 1, 1, 0);
            var pomogator = Wire.Child(gui.transform, "Pomogator", new Vector3(-5, -5, 0));
            var mechman = Wire.Child(pomogator.transform, "Mechman", new Vector3(-5.5f, 0, 0));

            // The last root, so it wakes up after everything it reaches in Awake.
            var game = Parts.Root("Game");
            platform.Set("_item", game.transform);
            game.AddComponent<GameController>()
                .Set("_gameCompleteUIItem", game.AddComponent<tk2dUIItem>())
                .Set("_instrumentController", instrumentController)
                .Set("_trashBasket", trashBasket)
                .Set("_tydyschPrefab", endScreen)
                .Set("_mechman", mechman.AddComponent<Animator>())
                .Set("_blockPomogator", pomogator)
                .Set("GameBGParent", Parts.Child(game.transform, "BG").transform)
                .Set("_onEndSceneButtonsHide", new List<AbstractButton> { help, back })
                .Set("_tutorHandObject", tutorHand.gameObject)
                .Set("_tutorHandSprite", tutorHand);

            Parts.Activate();
        }

        /// <summary>
        /// The hint button: it shows the batteries (the counter earned batteries fly to), the
        /// price spent and the idle hand.
        /// </summary>
        private static HelpButton Help(Transform parent)
        {
            var help = Parts.Button<HelpButton>(parent, "Help", new Vector3(8.5f, 6.5f, 0));
            var batteries = Parts.BatteryCounter(help.transform, new Vector3(-1.5f, 0, 0));
            var spend = Parts.Child(help.transform, "SpendCurrency");
            var hand = Parts.Sprite(help.transform, "HelpHand");
            hand.color = new Color(1, 1, 1, 0);
            return help
                .Set("_currencyLabel", batteries.GetComponentInChildren<tk2dTextMesh>())
                .Set("_helpPrefab", Resources.Load(HelpBubblePath))
                .Set("touchHelpPrefab", Resources.Load(TouchHelpPath))
                .Set("_handSprite", hand)
                .Set("_handGo", hand.gameObject)
                .Set("_spendCurrencyLabel", Parts.Label(spend.transform, "SpendCurrencyLabel", "-5"))
                .Set("_spendCurrencyGo", spend);
        }

        /// <summary>
        /// The reward screen, hidden until the repair is complete: the batteries earned and the
        /// "Continue" button back to the room.
        /// </summary>
        private static GameObject EndScreen(Transform parent)
        {
            var screen = Parts.Child(parent, "EndScreen");
            screen.SetActive(false);
            var bg = Parts.Sprite(screen.transform, "EndBG").gameObject;
            bg.transform.localScale = Vector3.zero;
            var next = Parts.Button<BackButton>(screen.transform, "Continue", new Vector3(0, -4, 0));
            next.transform.localScale = Vector3.zero;
            screen.AddComponent<GameEndScreen>()
                .Set("_bg", bg)
                .Set("_shadow", Parts.Sprite(screen.transform, "EndShadow"))
                .Set("_currencyLabel", Parts.Label(screen.transform, "EndBatteriesCount", string.Empty))
                .Set("_scalableObjs", new List<GameObject> { next.gameObject });
            return screen;
        }

        #region Prefabs

        private static GameObject Background(string name)
        {
            var bg = new GameObject(name);
            bg.AddComponent<tk2dSprite>();
            bg.AddComponent<GameBGOptions>();
            return bg;
        }

        private static GameObject Item(string name)
        {
            var item = new GameObject(name);
            item.AddComponent<Animator>();
            item.AddComponent<EndGameItemAnimation>();
            item.AddComponent<BrokenItem_GameInitializer>();

            // Wide and quick to clean, so one typed drag over it is enough.
            var shading = Wire.Child(item.transform, "PartShading", new Vector3(-2.5f, 1.5f, 0));
            shading.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
            Parts.Sprite(shading.transform, "Dirt");
            shading.AddComponent<BrokenPart_SimpleShading>()
                .Set("_instrument", Instruments.brush)
                .Set("_shadingTime", 0.1f);

            var composite = Wire.Child(item.transform, "PartComposite", new Vector3(2.5f, 1.5f, 0));
            composite.AddComponent<BoxCollider>();
            Parts.Sprite(composite.transform, "BrokenPiece");
            composite.AddComponent<BrokenPart_Composite>()
                .Set("_instrument", Instruments.screwdriver)
                .Set("_panelPart", NewPart());
            return item;
        }

        /// <summary>
        /// The new part of the composite part, offered on the panel in phase two. Built with the
        /// item, outside its tree, so it is an asset the panel copies.
        /// </summary>
        private static GameObject NewPart()
        {
            var part = new GameObject("NewPart");
            part.AddComponent<BoxCollider>();
            var look = Parts.Child(part.transform, "Look");
            look.AddComponent<BrokenPart_PanelPart>()
                .Set("_panelPartSprite", new List<tk2dSprite> { Parts.Sprite(look.transform, "PanelSprite") })
                .Set("_dragObjSprite", new List<tk2dSprite> { Parts.Sprite(look.transform, "DragSprite") });
            part.AddComponent<Instrument_NewPartSubstitution>();
            return part;
        }

        /// <summary>
        /// A tool of the panel, named after its instrument ("Screwdriver"); its first child is the
        /// visual that moves and carries the Animator.
        /// </summary>
        private static GameObject Tool(Instruments id)
        {
            var name = id.ToString();
            var tool = new GameObject(char.ToUpperInvariant(name[0]) + name.Substring(1));
            tool.AddComponent<BoxCollider>();
            var look = Parts.Child(tool.transform, "Look");
            look.AddComponent<Animator>();
            Parts.Sprite(look.transform, "Sprite");
            var instrument = ShadingInstruments.Contains(id) ? tool.AddComponent<Instrument_Shading>() : tool.AddComponent<Instrument>();
            instrument.Set("_instrument", id);
            return tool;
        }

        private static GameObject HelpBubble()
        {
            var bubble = new GameObject("HelpBubble");
            bubble.AddComponent<HelpController>()
                .Set("_bubleSprite", Parts.Sprite(bubble.transform, "Bubble"))
                .Set("_bubleUpWP", Wire.Child(bubble.transform, "UpWp", new Vector3(0, 2, 0)).transform)
                .Set("_bubleBottomWP", Wire.Child(bubble.transform, "BottomWp", new Vector3(0, -2, 0)).transform);
            return bubble;
        }

        /// <summary>
        /// The hand that shows a taken-out part the way to the trash basket.
        /// </summary>
        private static GameObject TouchHelp()
        {
            var hand = new GameObject("TouchHelp");
            Parts.Sprite(hand.transform, "Hand");
            hand.AddComponent<HelpTrashBasket>();
            return hand;
        }

        #endregion

        private static IEnumerable<Instruments> AllInstruments()
        {
            return Enum.GetValues(typeof(Instruments)).Cast<Instruments>().Where(a => a != Instruments.none);
        }
    }
}
