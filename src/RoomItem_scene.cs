using Assets.Scripts.Com;
using Assets.Scripts.Com.Enums;
using Assets.Scripts.Com.Rooms;
using Assets.Scripts.Com.Scenes;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// A repairable appliance of the room. Init shows it broken or fixed; a tap on a broken one
    /// opens the Game level to repair it, a tap on a fixed one plays its animation.
    /// </summary>
    public class RoomItem_scene : InteractiveObject
    {
        #region FIELDS

        [SerializeField]
        private GameItemId _itemId;
        /// <summary>
        /// Shown while the item is broken.
        /// </summary>
        [SerializeField]
        private GameObject _brokenView;
        /// <summary>
        /// Shown once the item is repaired.
        /// </summary>
        [SerializeField]
        private GameObject _fixedView;

        #endregion

        #region PROPERTIES

        private bool IsBroken
        {
            get { return GameItemDictionary.GatGameItemData(_itemId).IsBroken; }
        }

        #endregion

        #region MONO

        protected override void OnMouseUpAsButton()
        {
            if (IsBroken)
            {
                OpenGameLevel();
            }
            else
            {
                StartAnim();
            }
        }

        #endregion

        #region METHOD

        /// <summary>
        /// Called by RoomSceneManager once the broken flags are decided.
        /// </summary>
        public void Init()
        {
            var isBroken = IsBroken;
            _brokenView.SetActive(isBroken);
            _fixedView.SetActive(!isBroken);
        }

        /// <summary>
        /// The Game level repairs this item, and its back button returns to this room. The room
        /// comes back from the item's side: an item right of the room's centre is in view when the
        /// room starts shifted left, which RoomsCameraSwype does for FromSide.left.
        /// </summary>
        private void OpenGameLevel()
        {
            GlobalConsts.ItemForGameLevel = _itemId;
            GlobalConsts.LevelForBackFromGame = LevelChanger.GetCurrentLevelData().Level;
            GlobalConsts.FromSide = transform.position.x > GetRoomRoot().position.x ? FromSide.left : FromSide.right;

            SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Game, true);
        }

        /// <summary>
        /// The room is the top of the item's hierarchy.
        /// </summary>
        private Transform GetRoomRoot()
        {
            var root = transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root;
        }

        #endregion
    }
}
