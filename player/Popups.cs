/*
 * Registers a factory for every prefab path the pop-up scripts ask for, and one medal factory per
 * achievement that has data. Each factory builds a new GameObject tree in code when it is called.
 * It then attaches the game's components and hands them their parts through chained Set calls,
 * which work because each Set returns the component it was called on. Store, Options, Push and
 * Rate share Arriving for their root and "Window" child. The room menu builds one card per RoomId,
 * and RoomProduct picks the purchase that unlocks each card.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.Popups;
using Assets.Scripts.Com.Rooms;
using Assets.Scripts.Com.Services;
using Assets.Scripts.Com.Services.InApp;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The prefabs the scripts load by path: the pop-ups and their camera, the load screen, the
    /// parental gate, the achievement pop-up and the medals.
    /// </summary>
    public static class Popups
    {
        /// <summary>
        /// Method groups are passed here, not objects, so no pop-up is built by Register itself;
        /// each factory makes a fresh tree every time it is invoked.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterPrefab("GUI/Popups/PopupsCamera", PopupsCamera);
            EngineHost.RegisterPrefab("GUI/Popups/PopupMenuChoose", MenuChoose);
            EngineHost.RegisterPrefab("GUI/Popups/PopupStore", Store);
            EngineHost.RegisterPrefab("GUI/Popups/PopupOptions", Options);
            EngineHost.RegisterPrefab("GUI/Popups/PopupEnablePushes", Push);
            EngineHost.RegisterPrefab("GUI/Popups/PopupRate", Rate);
            EngineHost.RegisterPrefab("GUI/LoadLevelCameraPrefab", LoadLevelCamera);
            EngineHost.RegisterPrefab("GUI/ParentalControl/ParentalControl", ParentalControl);
            EngineHost.RegisterPrefab("achivementRecieved", AchievementReceived);
            // Every AchievementId value is visited, but ids whose data lookup returns null are
            // skipped and get no medal factory.
            foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
            {
                var data = AchievementDictionary.GetAchievementData(id);
                if (data != null)
                {
                    // The name is a new local on each pass, so each lambda keeps its own: an id X
                    // gives a medal object named "Medal_X".
                    var name = "Medal_" + id;
                    // The medal is registered under the path its achievement data names, not under
                    // a GUI/ path like the pop-ups above.
                    EngineHost.RegisterPrefab(data.PathAchievementPrefab, () => Medal(name));
                }
            }
        }

        private static GameObject PopupsCamera()
        {
            var go = new GameObject("PopupsCamera");
            go.tag = "PopupsCamera";
            // The orthographic size comes from Parts.CameraSize, and the Camera on the object is
            // then switched to orthographic to match it.
            go.AddComponent<tk2dCamera>().CameraSettings.orthographicSize = Parts.CameraSize;
            go.GetComponent<Camera>().orthographic = true;
            // The dummy sits ten units along z under the camera root.
            var dummy = Parts.Button<PopupDummy>(go.transform, "PopupDummy", new Vector3(0, 0, 10));
            // The dummy gets references to its own sprite and collider.
            dummy.Set("_dummySprite", dummy.GetComponent<tk2dSprite>())
                .Set("_collider", dummy.GetComponent<Collider>());
            // With alpha zero and its collider disabled, the dummy at creation neither shows nor
            // catches taps.
            dummy.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);
            dummy.GetComponent<Collider>().enabled = false;
            return go;
        }

        /// <summary>
        /// The room menu: the rooms to scroll through, achievements, store, close. The back key here
        /// asks whether to leave the game.
        /// </summary>
        private static GameObject MenuChoose()
        {
            var go = new GameObject("PopupMenuChoose");
            // The window, the back-key handler (CloseAppButton) and the manager all live on the
            // root object.
            var window = go.AddComponent<PopupBaseWindow>();
            go.AddComponent<CloseAppButton>();
            var manager = go.AddComponent<ChooseRoomManager>();

            var anchor = Parts.Child(go.transform, "Anchor").AddComponent<tk2dCameraAnchor>();
            var achievements = Parts.Button<MenuChooseAhieveButton>(anchor.transform, "Menu_Achievements", new Vector3(-6, -5, 0));
            var store = Parts.Button<StorePopupOpenButton>(anchor.transform, "Menu_Store", new Vector3(6, -5, 0))
                .Set("_popupType", Popup.Store);
            var close = Parts.Button<MenuChooseCloseButton>(anchor.transform, "Menu_Close", new Vector3(8, 5, 0))
                .Set("_chooseRoomManager", manager);
            // Close starts untappable; the manager receives this same collider as
            // _closeBtnCollider below.
            close.GetComponent<Collider>().enabled = false;

            var scroll = Parts.Child(go.transform, "Rooms").AddComponent<ChooseRoomScroll>();
            var rooms = new List<ChooseRoomButton>();
            foreach (RoomId room in Enum.GetValues(typeof(RoomId)))
            {
                // rooms.Count is read before Add, so it serves as a zero-based index: the third
                // RoomId gets index 2 and sits at x = 2 * PageWidth.
                rooms.Add(RoomCard(scroll.transform, room, rooms.Count, manager));
            }
            // Both lists keep enum order, and _levelPreviews holds the transforms of the same
            // cards that _buttons holds.
            scroll.Set("_levelPreviews", rooms.ConvertAll(a => a.transform))
                .Set("_buttons", rooms);
            // The scroll is given the card count, which equals the number of RoomId values.
            Parts.Scroll(scroll, anchor.transform, rooms.Count);

            var hand = Parts.Sprite(go.transform, "TutorialHand").gameObject;
            // The tutorial hand starts inactive.
            hand.SetActive(false);

            manager.Set("_popupWindow", window)
                .Set("_scrollableArea", scroll)
                .Set("_anchors", new List<tk2dCameraAnchor> { anchor })
                .Set("_buttons", new List<GameObject> { achievements.gameObject, store.gameObject, close.gameObject })
                .Set("_closeBtnCollider", close.GetComponent<Collider>())
                .Set("_tutorialHand", hand);
            return go;
        }

        private static ChooseRoomButton RoomCard(Transform parent, RoomId room, int index, ChooseRoomManager manager)
        {
            // Cards are laid out one page width apart along x, starting at zero for the first
            // room.
            var card = Parts.Button<ChooseRoomButton>(parent, "ChooseRoom_" + room, new Vector3(index * Parts.PageWidth, 0, 0));
            // Each card's collider is off at build time.
            card.GetComponent<Collider>().enabled = false;
            var t = card.transform;
            // GetRoomData's result is used without a null check, so every RoomId must have room
            // data or this line throws.
            Parts.LocalizedLabel<LocalizationLabel>(t, "RoomName", RoomDictionary.GetRoomData(room).LocalizationKey);
            var labels = Parts.Child(t, "BuyLabels");
            // The buy label and price label start with empty text.
            return card.Set("_room", room)
                .Set("_inAppType", RoomProduct(room))
                .Set("_chooseRoomManager", manager)
                .Set("_playButton", Parts.Sprite(t, "Play").gameObject)
                .Set("_buyButton", Parts.Sprite(t, "Buy").gameObject)
                .Set("_labelsParent", labels.transform)
                .Set("_buyLabel", Parts.Label(labels.transform, "BuyLabel", string.Empty))
                .Set("_buyPriceLabel", Parts.Label(labels.transform, "BuyPrice", string.Empty));
        }

        /// <summary>
        /// The rooms without a purchase of their own are unlocked by the unlock-all product.
        /// </summary>
        private static InAppProduct RoomProduct(RoomId room)
        {
            // Only four rooms have a purchase of their own; any other RoomId, CabinetRoom for one,
            // falls to the default and is tied to UnlockAllRooms.
            switch (room)
            {
                case RoomId.KitchenRoom:
                    return InAppProduct.UnlockKitchenRoom;
                case RoomId.BedRoom:
                    return InAppProduct.UnlockBedRoom;
                case RoomId.HallRoom:
                    return InAppProduct.UnlockHallRoom;
                case RoomId.BathRoom:
                    return InAppProduct.UnlockBathRoom;
                default:
                    return InAppProduct.UnlockAllRooms;
            }
        }

        private static GameObject Store()
        {
            GameObject window;
            var go = Arriving("PopupStore", out window);
            var manager = go.AddComponent<StorePopupManager>();
            var anchor = Parts.Child(window.transform, "Anchor").AddComponent<tk2dCameraAnchor>();

            // Order matters: index 0, UnlockAllRooms, later becomes the manager's _buyButton and
            // carries the sale stick.
            var products = new[]
            {
                InAppProduct.UnlockAllRooms, InAppProduct.UnlockKitchenRoom, InAppProduct.UnlockBedRoom,
                InAppProduct.UnlockHallRoom, InAppProduct.UnlockBathRoom, InAppProduct.RemoveAds
            };
            var objects = new List<GameObject>();
            for (int i = 0; i < products.Length; i++)
            {
                // x = -5 + 2i spaces the six buttons two units apart: -5, -3, -1, 1, 3, 5.
                var button = Parts.Button<InAppPurchaseProductButton>(window.transform, "Buy_" + products[i], new Vector3(-5 + 2 * i, 0, 0));
                button.Set("_productType", products[i])
                    .Set("_priceTextMesh", Parts.Label(button.transform, "Price", string.Empty));
                objects.Add(button.gameObject);
            }
            // Restore is appended after the products, so _object holds seven entries with the six
            // products first.
            objects.Add(Parts.Button<InAppRestorePurchasesButton>(window.transform, "Store_Restore", new Vector3(0, -4, 0)).gameObject);
            // Closing the store leads back to MenuChoose, and this button also answers the back
            // key.
            Parts.Button<StorePopupCloseButton>(anchor.transform, "Store_Close", new Vector3(8, 5, 0))
                .Set("_popupType", Popup.MenuChoose)
                .Set("_isBackButton", true);
            var storeLabel = Parts.Child(window.transform, "StoreLabel").AddComponent<InAppStoreLabel>();
            // The store label's text mesh is added on the label's own object.
            storeLabel.Set("_label", storeLabel.gameObject.AddComponent<tk2dTextMesh>());

            // The sale stick is a child of the UnlockAllRooms button, objects[0].
            var saleStick = Parts.Sprite(objects[0].transform, "SaleStick").gameObject;
            manager.Set("_popupWindow", go.GetComponent<PopupBaseWindow>())
                .Set("_mechman", Parts.Sprite(window.transform, "Mechman"))
                .Set("_buyButton", objects[0])
                .Set("_saleStick", saleStick)
                .Set("_anchors", new List<tk2dCameraAnchor> { anchor })
                .Set("_object", objects);
            return go;
        }

        private static GameObject Options()
        {
            GameObject window;
            var go = Arriving("PopupOptions", out window);
            var anchor = Parts.Child(window.transform, "Anchor").AddComponent<tk2dCameraAnchor>();
            // The rate-in-store button sits at the window's centre.
            Parts.Button<RateButton>(window.transform, "RateInStore", Vector3.zero);
            Parts.Button<PopupCloseButton>(anchor.transform, "Options_Close", new Vector3(8, 5, 0)).Set("_isBackButton", true);
            go.AddComponent<OptionsPopupManager>()
                .Set("_popupWindow", go.GetComponent<PopupBaseWindow>())
                .Set("_anchors", new List<tk2dCameraAnchor> { anchor });
            return go;
        }

        private static GameObject Push()
        {
            GameObject window;
            var go = Arriving("PopupEnablePushes", out window);
            var enable = Parts.Button<PushPopupEnableButton>(window.transform, "EnablePushes", new Vector3(0, -3, 0));
            Parts.Button<PopupCloseButton>(window.transform, "Push_Close", new Vector3(8, 5, 0)).Set("_isBackButton", true);
            // Only the enable button goes into _object; the close button is not listed.
            go.AddComponent<PushPopupManager>().Set("_object", new List<GameObject> { enable.gameObject });
            return go;
        }

        /// <summary>
        /// The rate pop-up: five stars and the rate reward in the first window; the feedback text,
        /// its send button and reward in the second, which starts hidden (scale zero).
        /// </summary>
        private static GameObject Rate()
        {
            GameObject window;
            var go = Arriving("PopupRate", out window);
            var manager = go.AddComponent<RatePopupManager>();
            var anchor = Parts.Child(window.transform, "Anchor").AddComponent<tk2dCameraAnchor>();
            Parts.Button<PopupCloseButton>(anchor.transform, "Rate_Close", new Vector3(8, 5, 0)).Set("_isBackButton", true);

            var first = Parts.Child(window.transform, "FirstWindow");
            var stars = new List<RatePopupStarButton>();
            // Stars are named Star1 to Star5, and x = -6 + 2i places them at -4, -2, 0, 2, 4.
            for (int i = 1; i <= 5; i++)
            {
                var star = Parts.Button<RatePopupStarButton>(first.transform, "Star" + i, new Vector3(-6 + 2 * i, 0, 0));
                // Each star gets the manager and its own sprite.
                star.Set("_rateManager", manager).Set("_sprite", star.GetComponent<tk2dSprite>());
                stars.Add(star);
            }
            var rateReward = RewardButton(first.transform, "RateReward");

            var second = Parts.Child(window.transform, "SecondWindow");
            var feedback = Parts.Label(second.transform, "FeedbackText", "I would like...");
            Parts.Button<RatePopupSendButton>(second.transform, "Send", new Vector3(0, -3, 0)).Set("_rateManager", manager);
            var sendReward = RewardButton(second.transform, "SendReward");
            // The second window is shrunk only after its label, send button and reward have been
            // added under it.
            second.transform.localScale = Vector3.zero;

            manager.Set("_popupWindow", go.GetComponent<PopupBaseWindow>())
                .Set("_object", new List<GameObject> { first })
                .Set("_anchors", new List<tk2dCameraAnchor> { anchor })
                .Set("_firstWindow", first)
                .Set("_secondWindow", second)
                .Set("_stars", stars)
                .Set("_activeStarColor", new Color(1f, 0.85f, 0f, 1f))
                .Set("_rateRewardButton", rateReward)
                .Set("_sendRewardButton", sendReward)
                .Set("_sendTextLabel", feedback);
            return go;
        }

        private static RatePopupRewardButton RewardButton(Transform parent, string name)
        {
            // Both reward buttons sit at the same local offset, (6, -3), inside their own window.
            var button = Parts.Button<RatePopupRewardButton>(parent, name, new Vector3(6, -3, 0));
            return button.Set("_sprite", button.GetComponent<tk2dSprite>());
        }

        /// <summary>
        /// A pop-up root whose window grows in and shrinks out (ArrivingWindow).
        /// </summary>
        private static GameObject Arriving(string name, out GameObject window)
        {
            var go = new GameObject(name);
            // Callers place their content and anchors under this "Window" child, which is the
            // transform ArrivingWindow gets, rather than under the root.
            window = Parts.Child(go.transform, "Window");
            go.AddComponent<ArrivingWindow>().Set("_window", window);
            return go;
        }

        /// <summary>
        /// The load screen is the first child; its sprites light up one by one while a level loads.
        /// </summary>
        private static GameObject LoadLevelCamera()
        {
            var go = new GameObject("LoadLevelCamera");
            var screen = Parts.Child(go.transform, "LoadScreen");
            // The load screen gets three "Progress" sprites.
            screen.AddComponent<LoadScreenController>().Set("_srites", Parts.Sprites(screen.transform, "Progress", 3));
            return go;
        }

        /// <summary>
        /// The parental gate: three numbers asked in words, ten number buttons, a close cross. It
        /// starts shrunk and blocks nothing until shown.
        /// </summary>
        private static GameObject ParentalControl()
        {
            var go = new GameObject("ParentalControl");
            // The root collider is off at build time and is handed to the window as _collider.
            var collider = go.AddComponent<BoxCollider>();
            collider.enabled = false;
            var window = go.AddComponent<ParentalControlWindow>();

            var buttons = new List<ParentControlButtonsData>();
            // Ten buttons, 0 to 9, at x = -4.5 + i span -4.5 to 4.5 one unit apart; for i = 3 the
            // key is "ParentalControl.Number3".
            for (int i = 0; i <= 9; i++)
            {
                var button = Parts.Button<ParentControlCompareButton>(go.transform, "Number" + i, new Vector3(-4.5f + i, -2, 0))
                    .Set("_window", window);
                buttons.Add(new ParentControlButtonsData
                {
                    ButtonNumber = i,
                    LocalizatonKey = "ParentalControl.Number" + i,
                    Button = button
                });
            }
            var cross = Parts.Button<ParentControlCloseButton>(go.transform, "ParentalClose", new Vector3(8, 5, 0))
                .Set("_window", window);
            // The cross is shrunk on its own as well as with the root.
            cross.transform.localScale = Vector3.zero;

            window.Set("_questionLabel", Parts.Label(go.transform, "Question", string.Empty))
                .Set("_answerLabel", Parts.Label(go.transform, "Answer", string.Empty))
                .Set("_cross", cross.gameObject)
                .Set("_shadow", Parts.Sprite(go.transform, "Shadow"))
                .Set("_collider", collider)
                .Set("_buttons", buttons);
            // Shrunk last: a child added under a shrunk parent would keep its world scale (zero).
            go.transform.localScale = Vector3.zero;
            return go;
        }

        /// <summary>
        /// The pop-up of a received achievement: the medal is put under "Item"; it closes by a tap
        /// once shown, or by itself.
        /// </summary>
        private static GameObject AchievementReceived()
        {
            var go = new GameObject("AchievementReceived");
            var controller = go.AddComponent<AchievementReceivedController>();
            // The background is the parent of the "Item" slot and the "Stars" sprite.
            var bg = Parts.Sprite(go.transform, "Bg").gameObject;
            var congrat = Parts.Child(go.transform, "CongratText");
            // The key "AchiveRecived" is passed exactly as spelled.
            Parts.LocalizedLabel<LocalizationLabelWithStars>(congrat.transform, "Congrat", "AchiveRecived")
                .Set("_leftStar", Parts.Sprite(congrat.transform, "LeftStar").transform)
                .Set("_rigthStar", Parts.Sprite(congrat.transform, "RightStar").transform);
            var close = Parts.Button<AchievementReceivedClose>(go.transform, "AchievementClose", Vector3.zero)
                .Set("_controller", controller);
            // The close collider is off at build time; the controller receives it as _collider.
            close.GetComponent<Collider>().enabled = false;

            controller.Set("_bg", bg)
                .Set("_congratText", congrat)
                .Set("_shadow", Parts.Sprite(go.transform, "Shadow"))
                .Set("_starParticles", Parts.Child(go.transform, "StarParticles").AddComponent<ParticleSystem>())
                .Set("_itemParent", Parts.Child(bg.transform, "Item").transform)
                .Set("_stars", Parts.Sprite(bg.transform, "Stars").gameObject)
                .Set("_collider", close.GetComponent<Collider>());
            // The background and the congratulation text are shrunk after all their children
            // exist; the root keeps its default scale of one.
            bg.transform.localScale = Vector3.zero;
            congrat.transform.localScale = Vector3.zero;
            return go;
        }

        private static GameObject Medal(string name)
        {
            var go = new GameObject(name);
            // A medal carries only a tk2dSprite, named by Register as "Medal_" plus the id.
            go.AddComponent<tk2dSprite>();
            return go;
        }
    }
}
