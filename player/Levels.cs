using System;
using System.Collections.Generic;
using Assets.Scripts.Com;
using Assets.Scripts.Com.HomeScene;
using Assets.Scripts.Com.PlatformController;
using Assets.Scripts.Com.Scenes;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Registers a builder for every level of LevelsConfigs and the prefabs the scripts load by path.
    /// </summary>
    public static class Levels
    {
        private const int HomeScreenCount = 4;

        public static void RegisterAll()
        {
            foreach (LevelId id in Enum.GetValues(typeof(LevelId)))
            {
                if (id == LevelId.Game)
                {
                    continue;
                }
                var data = LevelChangerDictionary.GetLevelData(id);
                if (data != null)
                {
                    EngineHost.RegisterLevel(data.LevelName, Builder(id));
                }
            }
            GameLevel.Register();
            Popups.Register();
        }

        private static Action Builder(LevelId id)
        {
            switch (id)
            {
                case LevelId.Logo:
                    return LogoLevel.Build;
                case LevelId.Achivements:
                    return AchievementsLevel.Build;
                default:
                    // Rooms follow RoomId order offset by four (see LevelId).
                    var room = (RoomId)(id - LevelId.LivingRoom);
                    return () => RoomLevel.Build(room);
            }
        }

        /// <summary>
        /// The home screens: four panels stacked vertically, each with a button down and a button up
        /// ("Down1", "Up1", ...). No level uses them, so this is not registered; it builds them in
        /// the current level and returns the manager's object, active.
        /// </summary>
        public static GameObject HomeScene()
        {
            var go = new GameObject("HomeSceneScreensManager");
            go.SetActive(false);
            go.AddComponent<HomeScenePlatformController>();
            var screens = new List<HomeSceneScreen>();
            for (int i = 1; i <= HomeScreenCount; i++)
            {
                var panel = Parts.Child(go.transform, "Screen" + i);
                var down = Parts.Button<HomeSceneScreensScrollToDownButton>(panel.transform, "Down" + i, new Vector3(0, -6, 0));
                var up = Parts.Button<HomeSceneScreensScrollToUpButton>(panel.transform, "Up" + i, new Vector3(0, 6, 0))
                    .Set("_isEscapeButton", true);
                if (i != 2)
                {
                    // Only the shown panel (the second) has live buttons.
                    foreach (var button in new Component[] { down, up })
                    {
                        button.transform.localScale = Vector3.zero;
                        button.collider.enabled = false;
                    }
                }
                screens.Add(new HomeSceneScreen
                {
                    ScreenTransform = panel.transform,
                    ScreenButtons = new List<GameObject> { down.gameObject, up.gameObject }
                });
            }
            go.AddComponent<HomeSceneScreensManager>().Set("_screens", screens);
            go.SetActive(true);
            return go;
        }
    }
}
