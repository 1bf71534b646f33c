/*
 * Builds the achievements level from inactive roots: a camera whose swipe gets the background
 * (width 0, border 2), the music, pages of the configured achievements in enum order, a scroll
 * over those pages and a menu button. Each page holds up to twelve entries, in two rows of six.
 * Parts.Activate wakes the roots in creation order once every field is set.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Achives;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The achievements: every achievement of the config on pages to scroll through, tinted until
    /// received, each with its name; the menu button (also on the back key).
    /// </summary>
    public static class AchievementsLevel
    {
        private const int PerPage = 12;
        private const float BackgroundSlide = 2f;

        public static void Build()
        {
            var root = Parts.Root("AchievementPages");

            var cameraObject = Parts.Root("Main Camera");
            Parts.MainCamera(cameraObject);
            // The background behind the pages slides in when the level starts.
            var background = Parts.Root("Background");
            Parts.Sprite(background.transform, "BackgroundArt");
            Parts.CameraSwype(cameraObject.AddComponent<AchivementsCameraSwype>(), background.transform, 0f, BackgroundSlide);

            Parts.Sounds("Fon_Music");

            var pages = new List<Transform>();
            var ids = (AchievementId[])Enum.GetValues(typeof(AchievementId));
            for (int i = 0; i < ids.Length; i++)
            {
                var data = AchievementDictionary.GetAchievementData(ids[i]);
                // An id without config data is skipped and takes no slot, so the entries after it
                // close up.
                if (data == null)
                {
                    continue;
                }
                // Page n (counting from 1) sits at x = (n - 1) * PageWidth, so the third page is
                // at 20.
                if (pages.Count == 0 || pages[pages.Count - 1].childCount == PerPage)
                {
                    pages.Add(Wire.Child(root.transform, "Page" + (pages.Count + 1), new Vector3(pages.Count * Parts.PageWidth, 0, 0)).transform);
                }
                var page = pages[pages.Count - 1];
                var index = page.childCount;
                // The column is index % 6 and the row is index / 6. Index 7 lands at x = -7.5 + 1
                // * 3 = -4.5, y = 2 - 1 * 4 = -2.
                var achievement = Wire.Child(page, "Achieve_" + ids[i], new Vector3(-7.5f + (index % 6) * 3, 2 - (index / 6) * 4, 0));
                Parts.Sprite(achievement.transform, "bg");
                Parts.Sprite(achievement.transform, "Medal");
                Parts.LocalizedLabel<LocalizationLabelAchievement>(achievement.transform, "Name", data.LocalizationKey);
                achievement.AddComponent<AchiveOnScene>().Set("_achievement", ids[i]);
            }
            var gui = Parts.Root("GUI");
            Parts.Scroll(root.AddComponent<AchievementsScroll>(), gui.transform, pages.Count).Set("_scrollElements", pages);
            Parts.Button<PopupOpenWithBackButton>(gui.transform, "Menu", new Vector3(-8, 5, 0))
                .Set("_popupType", Popup.MenuChoose)
                .Set("_isBackButton", true);

            Parts.Activate();
        }
    }
}
