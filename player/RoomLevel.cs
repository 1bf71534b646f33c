/*
 * Build assembles one room scene for the given RoomId in a fixed order. It creates the room root
 * and swiping camera, then the sounds, then the items drawn from GameItemDictionary for that room.
 * Next come the extra objects of the bedroom, bathroom or cabinet room, then the GUI buttons, the
 * helper camera and finally the scene manager. The manager receives the swipe, a sound key built
 * from the room id, the mechman's Animator and an AchievementChecker on its own object.
 * Parts.Activate is called only after everything else is wired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Com;
using Assets.Scripts.Com.PlatformController;
using Assets.Scripts.Com.Rooms;
using Assets.Scripts.Com.Rooms.BathRoom;
using Assets.Scripts.Com.Rooms.BedRoom;
using Assets.Scripts.Com.Rooms.CabinetRoom;
using Assets.Scripts.Com.Scenes;
using Assets.Scripts.Lightning;
using Assets.Scripts.Rooms.BathRoom;
using Assets.Scripts.Rooms.BedRoom;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The six rooms share one layout: the room with its items (one per game item of the room, named
    /// after its id) and the objects of that room, the camera that swipes it, the helper and the
    /// board characters, the menu, store and options buttons, the battery counter and the next-room
    /// banner.
    /// </summary>
    public static class RoomLevel
    {
        /// <summary>
        /// The distance along x between neighbouring items.
        /// </summary>
        private const float ItemSpacing = 3f;
        /// <summary>
        /// The room width handed to the camera swipe.
        /// </summary>
        private const float RoomWidth = 36f;

        public static void Build(RoomId roomId)
        {
            var roomRoot = Parts.Root("Room");
            var room = roomRoot.transform;

            var cameraObject = Parts.Root("Main Camera");
            Parts.MainCamera(cameraObject);
            // The swipe is built over the room transform with RoomWidth and a second value of
            // zero.
            var swype = Parts.CameraSwype(cameraObject.AddComponent<RoomsCameraSwype>(), room, RoomWidth, 0f);

            Parts.Sounds("Fon_Music", "Fixic_On_Board",
                "Nolik_Start_Pochinka", "Simka_Start_Pochinka",
                "Nolik_Start_Vse_Pochineno", "Simka_Start_Vse_Pochineno");

            // Items are built for every room; only the three cases below add more, and any other
            // RoomId gets items alone.
            Items(room, roomId);
            switch (roomId)
            {
                case RoomId.BedRoom:
                    BedRoomObjects(room);
                    break;
                case RoomId.BathRoom:
                    BathRoomObjects(room);
                    break;
                case RoomId.CabinetRoom:
                    CabinetRoomObjects(room);
                    break;
            }

            var gui = Parts.Root("GUI");
            gui.AddComponent<RoomsPlatformController>();
            // The menu button opens MenuChoose and also answers the back key.
            Parts.Button<PopupOpenWithBackButton>(gui.transform, "Menu", new Vector3(-8, 5, 0))
                .Set("_popupType", Popup.MenuChoose)
                .Set("_isBackButton", true);
            // The store button opens the store through the parental gate.
            Parts.Button<PopupOpenWithParentalControlButton>(gui.transform, "Store", new Vector3(8, 5, 0))
                .Set("_popupType", Popup.Store);
            Parts.Button<PopupOpenButton>(gui.transform, "Options", new Vector3(-8, -5, 0))
                .Set("_popupType", Popup.Options);
            Parts.BatteryCounter(gui.transform, new Vector3(6, 5, 0));
            NextRoomBanner(gui.transform);
            // The mechman sits under the GUI; its Animator is added further down, when the scene
            // manager is wired.
            var mechman = Wire.Child(gui.transform, "Mechman", new Vector3(4.9f, -4, 0));
            mechman.AddComponent<tk2dSprite>();

            Helper();

            var manager = Parts.Root("RoomSceneManager");
            // AchievementChecker is added to this same manager object.
            manager.AddComponent<RoomSceneManager>()
                .Set("_roomId", roomId)
                .Set("_roomSwypeManager", swype)
                .Set("_roomSoundKey", "Audio.Room." + roomId)
                .Set("_mechman", mechman.AddComponent<Animator>())
                .Set("_achievementChecker", manager.AddComponent<AchievementChecker>());

            // Activation runs last, after the scene manager has all its references.
            Parts.Activate();
        }

        /// <summary>
        /// One item per game item of the room, in a row; three of them have their own animation.
        /// </summary>
        private static void Items(Transform room, RoomId roomId)
        {
            // The config is filtered by room, and items keep config order.
            var items = GameItemDictionary.GameItemsConfig.Where(a => a.Room == roomId).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                var id = items[i].Item;
                // Items are centred on zero: with 4 items, i = 0 gives (0 - 1.5) * 3 = -4.5 and i
                // = 3 gives 4.5; a single item sits at 0.
                var position = new Vector3((i - (items.Count - 1) / 2f) * ItemSpacing, -1, 0);
                RoomItem_scene item;
                switch (id)
                {
                    // These three components are assigned to a RoomItem_scene variable, so they
                    // are built like any item plus their own extra parts.
                    case GameItemId.B_Phone:
                        var phone = Parts.Button<Phone>(room, id.ToString(), position);
                        item = phone.Set("_shakeTransform", Parts.Sprite(phone.transform, "Shake").transform);
                        break;
                    case GameItemId.Ba_PasteMachine:
                        var paste = Parts.Button<PastemachineController>(room, id.ToString(), position);
                        item = paste.Set("_paste", Parts.Child(paste.transform, "Paste").AddComponent<ParticleSystem>());
                        break;
                    case GameItemId.C_ReadingLamp:
                        var lamp = Parts.Button<CabinetReadingLamp>(room, id.ToString(), position);
                        item = lamp.Set("_switcher", Parts.Sprite(lamp.transform, "Switcher"))
                            .Set("_lampSwitchOn", Parts.Sprite(lamp.transform, "LampLight"));
                        break;
                    default:
                        item = Parts.Button<RoomItem_scene>(room, id.ToString(), position);
                        break;
                }
                // Every item, whatever its type, gets its id and a broken and a fixed sprite.
                item.Set("_itemId", id)
                    .Set("_brokenView", Parts.Sprite(item.transform, "Broken").gameObject)
                    .Set("_fixedView", Parts.Sprite(item.transform, "Fixed").gameObject);
            }
        }

        private static void BedRoomObjects(Transform room)
        {
            var clocks = Wire.Child(room, "Clocks", new Vector3(0, 4, 0));
            clocks.AddComponent<Clocks>()
                .Set("_minutes", Parts.Sprite(clocks.transform, "Minutes").transform)
                .Set("_hour", Parts.Sprite(clocks.transform, "Hour").transform);

            var lamp = Parts.Button<LampSwitcher>(room, "Lamp", new Vector3(-6, 2, 0));
            // The lamp switches between sprite id 1 (on) and 0 (off), with a time of 0.3.
            lamp.Set("_spritesLamp", new List<tk2dSprite> { Parts.Sprite(lamp.transform, "LampLight") })
                .Set("_time", 0.3f)
                .Set("_switchOnSpriteId", 1)
                .Set("_switchOffSpriteId", 0);

            var cube = Parts.Button<RubicsCube>(room, "RubicsCube", new Vector3(6, 2, 0));
            // Each side gets its own copy of the four colours, so the front and back lists are not
            // one shared instance.
            var colors = new List<Color> { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
            // Each side of the cube has three sprites.
            cube.Set("_frontSrites", Parts.Sprites(cube.transform, "Front", 3))
                .Set("_backSrites", Parts.Sprites(cube.transform, "Back", 3))
                .Set("_frontSritesColors", new List<Color>(colors))
                .Set("_backSritesColors", new List<Color>(colors));
        }

        private static void BathRoomObjects(Transform room)
        {
            var star = Parts.Button<MirrorStar>(room, "MirrorStar", new Vector3(-6, 3, 0));
            var wps = new List<Transform>();
            for (int i = 1; i <= 3; i++)
            {
                // Waypoints fall at x = -6, -5, -4 with y = 3, so the first lies on the star's own
                // spot.
                wps.Add(Wire.Child(room, "MirrorStarWp" + i, new Vector3(-7 + i, 3, 0)).transform);
            }
            star.Set("_wps", wps);

            var curtain = Wire.Child(room, "Curtain", new Vector3(6, 2, 0));
            var folds = Parts.Sprite(curtain.transform, "Folds");
            curtain.AddComponent<CurtainController>().Set("_folds", folds);
            // The ring hangs on the room, not on the curtain, and is given the folds' transform as
            // its anchor.
            Parts.Sprite(room, "CurtainRing").gameObject.AddComponent<CurtainRingAnchor>()
                .Set("_anchor", folds.transform);
        }

        private static void CabinetRoomObjects(Transform room)
        {
            var ball = Parts.Button<CabinetBlazmaBall>(room, "PlasmaBall", new Vector3(-6, 2, 0));
            var lightnings = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
            {
                // Each ball gets three lightnings, Lightning1 to Lightning3.
                lightnings.Add(Lightning(ball.transform, "Lightning" + i));
            }
            ball.Set("_lightnings", lightnings);

            var lamp = Parts.Button<CabinetStandLamp>(room, "StandLamp", new Vector3(6, 2, 0));
            lamp.Set("_offSprites", new List<tk2dSprite> { Parts.Sprite(lamp.transform, "LampOff") })
                .Set("_onSprites", new List<tk2dSprite> { Parts.Sprite(lamp.transform, "LampOn") });
        }

        /// <summary>
        /// Bolts from the ball's centre to two points on its glass; it starts hidden.
        /// </summary>
        private static GameObject Lightning(Transform ball, string name)
        {
            var go = Parts.Child(ball, name);
            // Each lightning object starts inactive.
            go.SetActive(false);
            var bolt = Parts.Child(go.transform, "BoltTemplate");
            // The template stays active (its copies must be) but draws nothing itself.
            bolt.AddComponent<LineRenderer>().enabled = false;
            go.AddComponent<LightningController>()
                .Set("_lightningBoltPrefab", bolt)
                .Set("_lightningBoltMaterial", new Material(Shader.Find("Particles/Additive")))
                .Set("_from", go.transform)
                .Set("_strikeTargets", new List<Transform>
                {
                    Wire.Child(go.transform, "Target1", new Vector3(-1, 1, 0)).transform,
                    Wire.Child(go.transform, "Target2", new Vector3(1, 1, 0)).transform
                })
                .Set("_maxBoltsCount", 4);
            return go;
        }

        private static void NextRoomBanner(Transform gui)
        {
            var banner = Parts.Button<NextRoomBannerButton>(gui, "NextRoomBanner", new Vector3(0, 5, 0));
            var spritesData = new List<NextRoomBannerData>();
            foreach (RoomId room in Enum.GetValues(typeof(RoomId)))
            {
                // SpriteId is the enum value, so the room whose value is 2 uses sprite 2.
                spritesData.Add(new NextRoomBannerData { Room = room, SpriteId = (int)room });
            }
            banner.Set("_roomSprite", banner.GetComponent<tk2dSprite>())
                .Set("_roomLabel", Parts.Label(banner.transform, "RoomName", string.Empty))
                .Set("_roomPriceLabel", Parts.Label(banner.transform, "RoomPrice", string.Empty))
                .Set("_roomsSpritesData", spritesData);
        }

        /// <summary>
        /// The board characters: they arrive along a path with a speech bubble and leave again.
        /// </summary>
        private static void Helper()
        {
            var root = Parts.Root("HelperCamera");
            var helper = Parts.Child(root.transform, "Helper");
            var wps = new Transform[3];
            for (int i = 0; i < wps.Length; i++)
            {
                // Waypoints step from (8, -6) through (6, -4) to (4, -2).
                wps[i] = Wire.Child(root.transform, "HelperWp" + (i + 1), new Vector3(8 - 2 * i, -6 + 2 * i, 0)).transform;
            }
            // The away path is the arrival path in reverse.
            var path = new FixicPath
            {
                PathArrived = new[] { wps[0], wps[1], wps[2] },
                PathAway = new[] { wps[2], wps[1], wps[0] }
            };
            root.AddComponent<RoomCharacterCamera>()
                .Set("_fixico", helper)
                .Set("_spriteFixic", Parts.Sprite(helper.transform, "HelperSprite"))
                .Set("_spriteFixicBoard", Parts.Sprite(helper.transform, "HelperBoard"))
                .Set("_paths", new List<FixicPath> { path })
                .Set("_shadows", new List<tk2dSprite> { Parts.Sprite(root.transform, "HelperShadow") })
                .Set("_showed", new Color(0, 0, 0, 0.5f))
                .Set("_hiden", new Color(0, 0, 0, 0))
                .Set("_buble", new List<tk2dSprite> { Parts.Sprite(helper.transform, "Bubble") })
                .Set("_nolikBubleWP", Wire.Child(helper.transform, "BubbleWp1", new Vector3(-1, 2, 0)).transform)
                .Set("_simkaBubleWP", Wire.Child(helper.transform, "BubbleWp2", new Vector3(1, 2, 0)).transform);
        }
    }
}
