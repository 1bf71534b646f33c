/*
 * Shows a tappable room card in the room-selection popup that either plays a room or unlocks it
 * with in-game currency. Awake looks up the room's data and in-app product, then
 * RefreshButtonState shows the play or buy child and centres the price labels. While the shared
 * scroll is moving, the static ChooseRoomScroll.OnScroll event clears _isActive, so taps are
 * ignored. A tap on the room that is already loaded only closes the window through the manager.
 * Otherwise the tap loads an unlocked room, spends currency to unlock and load a locked one, or
 * opens the store when funds are short.
 */
using Assets.Scripts.Com.Rooms;
using Assets.Scripts.Com.Services.InApp;
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class ChooseRoomButton : AbstractButton
    {
        #region FIELDS

        [SerializeField]
        private RoomId _room;
        [SerializeField]
        private InAppProduct _inAppType;
        [SerializeField]
        private ChooseRoomManager _chooseRoomManager;
        [SerializeField]
        private GameObject _playButton;
        [SerializeField]
        private GameObject _buyButton;
        [SerializeField]
        private Transform _labelsParent;
        [SerializeField]
        private tk2dTextMesh _buyPriceLabel;
        [SerializeField]
        private tk2dTextMesh _buyLabel;

        private RoomData _roomData;
        private AbstractProductData _productData;
        /// <summary>
        /// Starts true and is flipped by EnableButton; ButtonAction does nothing while it is false.
        /// </summary>
        private bool _isActive = true;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The room counts as unlocked if it was bought on its own or if the UnlockAllRooms
        /// purchase is recorded; that product's lookup result is read as a
        /// NonConcumableProductData.
        /// </summary>
        private bool _isUnlocked
        {
            get
            {
                return _roomData.IsUnlocked || (InAppController.InAppDic.GetDataByKey(InAppProduct.UnlockAllRooms) as NonConcumableProductData).IsPurchased.Value;
            }
        }

        #endregion
        
        #region MONO

        protected override void OnEnable()
        {
            base.OnEnable();

            ChooseRoomScroll.OnScroll += EnableButton;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            ChooseRoomScroll.OnScroll -= EnableButton;
        }

        protected override void Awake()
        {
            base.Awake();

            // Both lookups happen before the first refresh, because RefreshButtonState and
            // _isUnlocked read _roomData.
            _roomData = RoomDictionary.GetRoomData(_room);
            _productData = InAppController.InAppDic.GetDataByKey(_inAppType);
            RefreshButtonState();
        }

        #endregion

        #region METHOD

        private void RefreshButtonState()
        {
            if (_isUnlocked)
            {
                if (_playButton != null)
                {
                    _playButton.SetActive(true);
                }

                if (_buyButton != null)
                {
                    _buyButton.SetActive(false);
                }
            }
            else
            {
                if (_playButton != null)
                {
                    _playButton.SetActive(false);
                }

                if (_buyButton != null)
                {
                    _buyButton.SetActive(true);  
                }

                if (_buyPriceLabel != null)
                {
                    // The price is written before the widths are measured, because the offset
                    // below depends on the rendered width of this text.
                    _buyPriceLabel.text = _roomData.PriceToUnlock.ToString();
                    _buyLabel.text = "re";

                    var buyLabelWidth = _buyLabel.GetEstimatedMeshBoundsForString(_buyLabel.text).size.x;
                    var priceLabelWidth = _buyPriceLabel.GetEstimatedMeshBoundsForString(_buyPriceLabel.text).size.x;
                    // Centres the pair of labels as one block with a gap. For example, with a
                    // label width of 1 and a price width of 2, offset = 1.2 - 3.4 / 2 = -0.5, so
                    // the parent moves 0.5 units left from its current x.
                    var offset = (buyLabelWidth + 0.2f) - ((buyLabelWidth + 0.4f + priceLabelWidth)/2f);

                    _labelsParent.localPosition = new Vector3(_labelsParent.localPosition.x + offset,
                        _labelsParent.localPosition.y,
                        _labelsParent.localPosition.z);
                }
            }
        }

        /// <summary>
        /// Handles ChooseRoomScroll.OnScroll: true at the start of a scroll disables taps, and
        /// false at the end enables them again.
        /// </summary>
        private void EnableButton(bool state)
        {
            _isActive = !state;
        }

        protected override void ButtonAction()
        {
            if (!_isActive)
            {
                return;
            }
            
            // Tapping the room that is already loaded skips every unlock path and only closes the
            // popup.
            if (LevelChanger.GetCurrentLevelData().Level != _roomData.Level) 
            {
                if (_isUnlocked)
                {
                    LoadLevel();
                }
                else if (CurrencyController.CurrencyCount >= _roomData.PriceToUnlock)
                {
                    // Currency is spent by adding the negative price.
                    CurrencyController.AddCurrency(-_roomData.PriceToUnlock);
                        
                    _roomData.IsUnlocked = true;
                    // The card is refreshed to its play state before the level load starts.
                    RefreshButtonState();

                    LoadLevel();
                }
                else
                {
                    StorePopupManager.IsInserted = true;
                    PopupManager.ShowPopup(Popup.Store);
                }
            }
            else
            {
                _chooseRoomManager.HideWindow();
            }
        }

        private void ParentalControlSuccesses()
        {
            InAppController.PurchaseProduct(_inAppType);
        }

        /// <summary>
        /// ChooseRoomScroll.ShowElements matches this against the active level to pick the starting
        /// preview.
        /// </summary>
        public LevelId GetLevel()
        {
            return _roomData.Level;
        }

        private void LoadLevel()
        {
            SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(_roomData.Level, true, false);
        }

        #endregion
    }
}
