/*
 * Makes a room-scene banner that advertises the first locked room. It waits for
 * RoomSceneManager.OnInit. It hides itself until the tutorial is complete and no items are broken.
 * Otherwise it fills the label, price and sprite from the first locked RoomData and its matching
 * NextRoomBannerData. A tap stores that room's level in the static Level field and opens the
 * room-choice popup, where ChooseRoomScroll.ShowElements reads and resets it.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts.Com.Rooms
{
    public class NextRoomBannerButton : AbstractButton
    {
        #region FIELDS

        /// <summary>
        /// Shared with ChooseRoomScroll; LevelId.Logo means no room is requested.
        /// </summary>
        public static LevelId Level;

        [SerializeField]
        private tk2dSprite _roomSprite;
        [SerializeField]
        private tk2dTextMesh _roomLabel;
        [SerializeField]
        private tk2dTextMesh _roomPriceLabel;
        [SerializeField]
        private List<NextRoomBannerData> _roomsSpritesData = new List<NextRoomBannerData>();

        private RoomData _roomData;

        #endregion

        #region MONO

        protected override void OnEnable()
        {
            base.OnEnable();

            RoomSceneManager.OnInit += Init;
        }

        private void Init()
        {
            Debug.Log("NextRoomBannerButton Init");

            // Unsubscribes at once, so each subscription made in OnEnable runs Init once.
            RoomSceneManager.OnInit -= Init;

            Level = LevelId.Logo;

            if (!TutorialController.IsComplete || SceneManager<RoomSceneManager>.Instance.CountBrokenItems > 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // If every room is unlocked, _roomData stays null, the labels keep their current
                // text, and a tap then stores LevelId.Logo.
                _roomData = RoomDictionary.RoomsConfig.FirstOrDefault(a => !a.IsUnlocked);

                if (_roomData != null)
                {
                    _roomLabel.text = LanguageManager.Instance.GetTextValue(_roomData.LocalizationKey);
                    _roomPriceLabel.text = _roomData.PriceToUnlock.ToString();

                    var bannerData = _roomsSpritesData.FirstOrDefault(a => a.Room == _roomData.Room);

                    if (bannerData != null)
                    {
                        _roomSprite.SetSprite(bannerData.SpriteId);
                    }
                }
            }
        }

        #endregion

        #region METHOD

        protected override void ButtonAction()
        {
            Level = _roomData != null ? _roomData.Level : LevelId.Logo;

            PopupManager.ShowPopup(Popup.MenuChoose);
        }

        #endregion
    }
}
