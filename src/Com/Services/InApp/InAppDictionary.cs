/*
 * Catalog of in-app products: FillDictionary builds six non-consumable entries, each pairing an
 * InAppProduct key with a store id, a prefs name, empty default price and currency, and the action
 * ComplitePurchase runs after a purchase; the lookups search the base class's _dictionary
 * linearly.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Com.Services.InApp
{
    public sealed class InAppDictionary : BaseDictionary<InAppProduct, AbstractProductData>
    {
        protected override List<AbstractProductData> FillDictionary()
        {
            return new List<AbstractProductData>()
            {
                new NonConcumableProductData(InAppProduct.UnlockKitchenRoom, "com.torravo.tinyrepair.kitchenroom", "JFHkljfds", string.Empty, string.Empty,
                delegate
                {
                    RoomDictionary.GetRoomData(RoomId.KitchenRoom).IsUnlocked = true;
                }),
                new NonConcumableProductData(InAppProduct.UnlockBedRoom, "com.torravo.tinyrepair.bedroom", "LKfdsfsdq", string.Empty, string.Empty,
                delegate
                {
                    RoomDictionary.GetRoomData(RoomId.BedRoom).IsUnlocked = true;
                }),
                new NonConcumableProductData(InAppProduct.UnlockBathRoom, "com.torravo.tinyrepair.bathroom", "FfNfdLDlk", string.Empty, string.Empty,
                delegate
                {
                    RoomDictionary.GetRoomData(RoomId.BathRoom).IsUnlocked = true;
                }),
                new NonConcumableProductData(InAppProduct.UnlockHallRoom, "com.torravo.tinyrepair.hallroom", "DfDjkfDhf", string.Empty, string.Empty,
                delegate
                {
                    RoomDictionary.GetRoomData(RoomId.HallRoom).IsUnlocked = true;
                }),
                new NonConcumableProductData(InAppProduct.UnlockAllRooms, "com.torravo.tinyrepair.unlockall", "jklEjlkDc", string.Empty, string.Empty,
                delegate
                {
                    RoomDictionary.GetRoomData(RoomId.KitchenRoom).IsUnlocked = true;
                    RoomDictionary.GetRoomData(RoomId.BedRoom).IsUnlocked = true;
                    RoomDictionary.GetRoomData(RoomId.BathRoom).IsUnlocked = true;
                    RoomDictionary.GetRoomData(RoomId.HallRoom).IsUnlocked = true;
                }),
                new NonConcumableProductData(InAppProduct.RemoveAds, "com.torravo.tinyrepair.removeads", "FjLJKfcxv", string.Empty, string.Empty,
                delegate
                {
                })
            };
        }

        public override AbstractProductData GetDataByKey(InAppProduct key)
        {
            // First match wins; a key with no entry gives null.
            return _dictionary.FirstOrDefault(a => a.InApp == key);
        }

        public AbstractProductData GetDataByInAppId(string inAppId)
        {
            // Exact, case-sensitive comparison against the store id; no match gives null.
            return _dictionary.FirstOrDefault(a => a.InAppId == inAppId);
        }

        /// <summary>
        /// Collects the store ids of entries whose IsActive is true, in list order.
        /// </summary>
        public string[] GetProductIdArray()
        {
            var inAppIds = new List<string>();
            _dictionary.Where(a => a.IsActive).ToList().ForEach(a => inAppIds.Add(a.InAppId));
            return inAppIds.ToArray();
        }
    }
}
