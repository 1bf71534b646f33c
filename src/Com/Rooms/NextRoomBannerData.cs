/*
 * Holds a serializable pairing of a room with the tk2d sprite id the banner shows for it.
 */
using System;

namespace Assets.Scripts.Com.Rooms
{
    [Serializable]
    public class NextRoomBannerData
    {
        #region FIELDS

        public RoomId Room;
        public int SpriteId;

        #endregion
    }
}
