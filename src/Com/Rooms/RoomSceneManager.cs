/*
 * Runs a room scene. OnAwake loads the room's config and its active items. OnStart plays music,
 * breaks items, starts both cameras and fires OnInit, then continues at once or waits for the
 * achievement popup to close. After that it shows a Push or Rate popup or starts the _mechman
 * loop. That loop slides the animator in, plays speech and slides it out, repeating every 60 s
 * while items stay broken. Popup show and hide events lock and unlock the camera swipe.
 */
using System;
using Assets.Scripts.Com.Scenes;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

namespace Assets.Scripts.Com.Rooms
{
    public class RoomSceneManager : SceneManager<RoomSceneManager>
    {
        #region CONSTS

        /// <summary>
        /// The number of broken items the room tries to keep.
        /// </summary>
        private const int MaxBrokentItemCount = 3;

        #endregion

        #region FIELDS

        [SerializeField]
        private RoomId _roomId;
        [SerializeField]
        private RoomsCameraSwype _roomSwypeManager;
        [SerializeField]
        private string _roomSoundKey;
        [SerializeField]
        private Animator _mechman;
        [SerializeField]
        private AchievementChecker _achievementChecker;
        
        protected RoomData _roomData;
        /// <summary>
        /// Holds only this room's active items; CountBrokenItems and the breaking logic work on
        /// this list.
        /// </summary>
        protected List<GameItemData> _items = new List<GameItemData>();

        private const string IsMechmanSpeaking = "IsSpeak";
        private bool _isFirstMechShow = true;
        
        public GameObject DrytsTytsPrefab;
        #endregion

        #region EVENT

        public static event Action OnInit = delegate { };

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Recounted on every access, so it reflects breaking done since the last read.
        /// </summary>
        public int CountBrokenItems
        {
            get { return _items.Where(a => a.IsBroken).Count(); }
        }

        #endregion

        #region MONO

        private void OnEnable()
        {
            PopupManager.OnPopupShow += LockRoom;
            PopupManager.OnPopupHide += UnlockRoom;
        }
        
        private void OnDisable()
        {
            PopupManager.OnPopupShow -= LockRoom;
            PopupManager.OnPopupHide -= UnlockRoom;
        }

        protected override void OnAwake()
        {
            _roomData = RoomDictionary.GetRoomData(_roomId);
            _items = GameItemDictionary.GameItemsConfig.Where(a => a.Room == _roomId && a.IsActive).ToList();
        }

        protected override void OnStart()
        {
            SceneSoundManager.SoundPlayRandom("Fon_Music");

            // Breaking happens before OnInit, so listeners such as NextRoomBannerButton see this
            // visit's broken count.
            StartInit();

            // The room slides in on its first visit; the helper comes every time.
            var isFirstStart = _roomData.IsFirstStart;
            _roomSwypeManager.StartManager(isFirstStart);
            FindObjectOfType<RoomCharacterCamera>().StartManager(isFirstStart);

            OnInit();

            // With an achievement pending, start-up resumes in AfterAchivement only once the
            // popup's closed event fires.
            if (!_achievementChecker.IsExistToRecieve())
            {
                AfterAchivement();
            }
            else
            {
                AchievementReceivedController.OnAchievementReceivedClosed += AfterAchivement;
            }            
        }

        private void AfterAchivement()
        {
            // Unsubscribes first, so a later popup close does not run this again.
            AchievementReceivedController.OnAchievementReceivedClosed -= AfterAchivement;

            if (CustomPopupsManager.CheckPushPopup(_roomId))
            {
                PopupManager.ShowPopup(Popup.Push);
            }
            else if(CustomPopupsManager.CheckRatePopup(_roomId))
            {
                PopupManager.ShowPopup(Popup.Rate);
            }
            else
            {
                StartCoroutine(ShowMechman());
            }
        }

        private IEnumerator ShowMechman()
        {
            // The loop runs on the first show or while any item is broken; once both are false, it
            // ends without scheduling itself again.
            if (_isFirstMechShow || 
                _items.Any(a => a.IsBroken))
            {
                yield return new WaitForSeconds(0.5f);

                LeanTween.moveLocalX(_mechman.gameObject, -2.57f, 1f).setEase(LeanTweenType.easeOutBack);

                if (_isFirstMechShow)
                {
                    yield return new WaitForSeconds(1f);

                    _mechman.SetBool(IsMechmanSpeaking, true);

                    // Waits for the duration returned by the sound call, so the speaking flag
                    // stays set while the clip plays.
                    yield return new WaitForSeconds(SceneSoundManager.PlayLocalizableSound(_roomSoundKey));

                    _mechman.SetBool(IsMechmanSpeaking, false);
                }

                if (_items.Any(a => a.IsBroken))
                {
                    yield return new WaitForSeconds(0.5f);

                    _mechman.SetBool(IsMechmanSpeaking, true);

                    yield return new WaitForSeconds(SceneSoundManager.PlayLocalizableRoomStart());

                    _mechman.SetBool(IsMechmanSpeaking, false);
                }

                _isFirstMechShow = false;

                yield return new WaitForSeconds(0.5f);

                LeanTween.moveLocalX(_mechman.gameObject, 4.9f, 1f).setEase(LeanTweenType.easeInBack);
                
                yield return new WaitForSeconds(60f);

                // Each round starts a fresh coroutine after 60 s and re-checks the entry
                // condition.
                StartCoroutine(ShowMechman());
            }
        }

        #endregion

        #region METHOD

        protected virtual void StartInit()
        {
            _roomSwypeManager.SetCameraSwypeState(true);
            GameRoomInit();
            // Runs after GameRoomInit, so each RoomItem_scene is initialised once this visit's
            // breaking is done.
            FindObjectsOfType<RoomItem_scene>().ToList().ForEach(a => a.Init());
        }

        private void GameRoomInit()
        {
            // A negative budget marks a room that has not been set up. For example, with 1 item
            // already broken the budget becomes 5 and two items break, leaving 3. With none
            // broken, 3 break and the budget goes from 6 to 3.
            if (_roomData.CountAvailibaleBroking < 0)
            {
                var countBrokenItems = CountBrokenItems;
                _roomData.CountAvailibaleBroking = 6 - countBrokenItems;

                for (int i = 1; i <= MaxBrokentItemCount - countBrokenItems; i++)
                {
                    BrokeRandomItem();
                }
            }

            // On later visits, one more item breaks while fewer than 3 are broken, as long as the
            // budget allows.
            if (CountBrokenItems < MaxBrokentItemCount)
            {
                BrokeRandomItem();
            }
        }

        private void BrokeRandomItem()
        {
            // Once the budget reaches zero, this room never breaks another item.
            if (_roomData.CountAvailibaleBroking <= 0)
            {
                return;
            }

            List<GameItemData> notBrokenItems = _items.Where(a => !a.IsBroken).ToList();

            // Sorting ascending puts the highest breakage chance last, and the filter below reads
            // it from there.
            notBrokenItems.Sort((GameItemData a, GameItemData b) => a.ChanceOfBreakage.CompareTo(b.ChanceOfBreakage));

            //Take all items that has maximum chance of breakage
            List<GameItemData> notBrokenItemsMaxChance =
                notBrokenItems.Where(a => a.ChanceOfBreakage == notBrokenItems[notBrokenItems.Count - 1].ChanceOfBreakage).
                    ToList();

            //Broke a random item
            int randomID = UnityEngine.Random.Range(0, notBrokenItemsMaxChance.Count);
            // Random.Range with int bounds excludes the maximum, so the index is in [0, count).
            notBrokenItemsMaxChance[randomID].IsBroken = true;
            _roomData.CountAvailibaleBroking--;

            //Increase chance of breakage for other remaining not broken items
            notBrokenItems.Where(a => a != notBrokenItemsMaxChance[randomID]).
                ToList().ForEach(a => { a.ChanceOfBreakage++; });
        }

        public LevelId GetLevel()
        {
            return _roomData.Level;
        }

        /// <summary>
        /// Both handlers ignore the popup type, so any popup locks the swipe and any hide unlocks
        /// it.
        /// </summary>
        private void LockRoom(Popup popup)
        {
            _roomSwypeManager.SetCameraSwypeState(false);
        }

        private void UnlockRoom(Popup popup)
        {
            _roomSwypeManager.SetCameraSwypeState(true);
        }

        #endregion
    }
}
