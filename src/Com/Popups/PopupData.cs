/*
 * Maps each Popup value to the Resources path of its prefab, and PopupManager loads whatever path
 * GetPopupData returns. The lookup is a linear search of a static list that returns the first
 * matching entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Popups {
    public class PopupData {
        public Popup PopupType;
        public string ResourcesPath;

        public PopupData(Popup popupType, string resourcesPath) {
            PopupType = popupType;
            ResourcesPath = resourcesPath;
        }
    }

    public class PopupDictionary {
        /// <summary>
        /// FirstOrDefault takes the earliest entry, so if a type were listed twice the later entry
        /// would be ignored.
        /// </summary>
        private static List<PopupData> _popupsData = new List<PopupData>() {
            new PopupData(Popup.MenuChoose, "GUI/Popups/PopupMenuChoose"),
            new PopupData(Popup.Store, "GUI/Popups/PopupStore"),
            new PopupData(Popup.Options, "GUI/Popups/PopupOptions"),
            new PopupData(Popup.Push, "GUI/Popups/PopupEnablePushes"),
            new PopupData(Popup.Rate, "GUI/Popups/PopupRate"),
        };

        public static PopupData GetPopupData(Popup popupType) {
            var popupData = _popupsData.FirstOrDefault(a => a.PopupType == popupType);
            if (popupData == null) {
                // An unmapped type logs this message and returns null to the caller instead of
                // throwing here.
                Debug.Log("Missing data for Popup = " + popupType);
            }
            return popupData;
        }
    }
}
