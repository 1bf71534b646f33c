/*
 * Runs one repair level: on awake it loads the item set in GlobalConsts.ItemForGameLevel,
 * instantiates its prefab, gathers the parts registered through AddGameBrokenPart and filters them
 * into three phase lists. Each PartRepaired call removes a part from the current list. When that
 * list empties, the next phase starts through a delayed Invoke, and phases with no parts are
 * skipped until the complete phase hides the buttons, plays the item's end animation and records
 * the repair. OnAction and OnChangeGamePhase let HelpButton follow progress, and a looping hand
 * coroutine hints at the first move until the tutorial completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Achives;
using Assets.Scripts.Com.PlatformController;
using Assets.Scripts.Com.Scenes;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class GameController : SceneManager<GameController>
    {
        /// <summary>
        /// Animator parameter names used by MechmanAnimation; they must match the parameters
        /// defined on the _mechman Animator controller, or the calls have no effect.
        /// </summary>
        private const string IsMechmanSpeaking = "IsSpeak";
        private const string MechmanArmAnimation = "ArmAnim";
        private const string MechmanEyesAnimation = "IsNeedEyeMove";
        #region Data
        [SerializeField]
        private bool _isForcedItem;
        [SerializeField]
        private GameItemId _forcedItem;
        [SerializeField]
        private tk2dUIItem _gameCompleteUIItem;
        private GameItemId _item;
        private GameItemData _itemObj;
        private GameObject _itemGO;
        private Enums.GamePhase _currentGamePhase;

        /// <summary>
        /// Static, so it counts scene awakes across controller instances; OnAwake increments it and
        /// IsAdOnLoad resets it.
        /// </summary>
        private static int _sceneCounter = 0;
        public static event Action OnAction;
        public static event Action<Enums.GamePhase> OnChangeGamePhase;
        
        /// <summary>
        /// Cleared by ExtractPartEvent while a part is being dragged out and set again by
        /// RemovePartEvent.
        /// </summary>
        public bool CommonDragEnable = true;
        private static int _adRepeatRate = 2;

        /// <summary>
        /// Reading this has a side effect: it returns true when the counter equals _adRepeatRate
        /// and resets the counter to 0. With the rate of 2, the first awake leaves the counter at 1
        /// (false) and the second brings it to 2 (true, back to 0).
        /// </summary>
        public static bool IsAdOnLoad
        {
            get
            {
                if (_sceneCounter == _adRepeatRate)
                {
                    _sceneCounter = 0;
                    return true;
                }
                return false;
            }
        }

        public bool IsGameComplete
        {
            get { return _currentGamePhase == Enums.GamePhase.complete; }
        }

        #endregion

        #region Instruments
        [SerializeField]
        private InstrumentController _instrumentController;

        [SerializeField]
        private TrashBasket_controller _trashBasket;
        #endregion

        #region GameEnd
        [SerializeField]
        private GameObject _tydyschPrefab;
        [SerializeField]
        private Animator _mechman;
        [SerializeField]
        private GameObject _blockPomogator;
        [SerializeField]
        private Transform GameBGParent;
        #endregion

        /// <summary>
        /// Every part of the loaded item, filled only through AddGameBrokenPart; the three phase
        /// lists below are filtered copies built from it that shrink as parts are repaired.
        /// </summary>
        private List<AbstractBrokenPart> _gameBrokenParts = new List<AbstractBrokenPart>();

        private List<AbstractBrokenPart> _phaseOneParts = new List<AbstractBrokenPart>();
        private List<AbstractBrokenPart> _phaseTwoParts = new List<AbstractBrokenPart>();
        private List<AbstractBrokenPart> _phaseThreeParts = new List<AbstractBrokenPart>();

        [SerializeField]
        private List<AbstractButton> _onEndSceneButtonsHide = new List<AbstractButton>();

        [SerializeField]
        private GameObject _tutorHandObject;
        [SerializeField]
        private tk2dSprite _tutorHandSprite;

        private IEnumerator _tutorHandRoutine;

        /// <summary>
        /// Shown by GameEndScreen as its currency label when the end screen starts.
        /// </summary>
        public int CurrencyCount;

        private void OnEnable()
        {
            TutorialController.OnTutorialComplete += TutorialComplete;
        }

        private void OnDisable()
        {
            _gameCompleteUIItem.OnDown -= InitGameComplite;
            TutorialController.OnTutorialComplete -= TutorialComplete;
        }

        /// <summary>
        /// Order matters: the item id and its data must be set before InitializeItem loads the
        /// prefab, and InitializeItem must build _phaseOneParts before the instrument controller's
        /// phase one setup receives that list.
        /// </summary>
        protected override void OnAwake()
        {
            _sceneCounter++;

            _item = GlobalConsts.ItemForGameLevel;
            _itemObj = GameItemDictionary.GatGameItemData(_item);
            StatisticController.LogEvent("Game", _item.ToString(), "StartRepair", 0);
            GameBGDictionary.LoadBG(GameBGType.common, GameBGParent);
            InitializeItem();
            _instrumentController.InitializePhaseOne(_phaseOneParts);
        }

        /// <summary>
        /// The routine is kept in _tutorHandRoutine so TutorialComplete can stop it later.
        /// </summary>
        protected override void OnStart()
        {
            SceneSoundManager.SoundPlayRandom("Fon_Music");
            _tutorHandRoutine = ShowTutorHand();
            StartCoroutine(_tutorHandRoutine);
        }

        public GameItemId GetItemId()
        {
            return _item;
        }

        #region Logic

        /// <summary>
        /// Loads the item prefab from its Resources path and parents it under this controller at
        /// unit scale. The initializer runs before the part list is read, because parts only enter
        /// _gameBrokenParts through AddGameBrokenPart.
        /// </summary>
        private void InitializeItem()
        {
            _itemGO = Instantiate(Resources.Load(_itemObj.ResourcesPath)) as GameObject;
            _itemGO.transform.parent = transform;
            _itemGO.transform.localScale = Vector3.one;
            var itemInit = _itemGO.GetComponent<BrokenItem_GameInitializer>();
            itemInit.Initialize(this);

            // Each part first gets this controller and then sets its type, which the phase filters
            // below depend on.
            _gameBrokenParts.ForEach(a => a.SetGameController(this));
            _gameBrokenParts.ForEach(a => a.InitPartType());

            // Since && binds tighter than ||, ShadingPart, None and ShadingCompositPart parts
            // always join phase one, while a CompositePart joins only when its instrument is not
            // none. A CompositePart with an instrument therefore also appears in phases two and
            // three.
            _phaseOneParts =
                _gameBrokenParts.Where(
                    a => a.GetPartType() == Enums.BrokenPartType.ShadingPart ||
                         a.GetPartType() == Enums.BrokenPartType.None ||
                         a.GetPartType() == Enums.BrokenPartType.ShadingCompositPart ||
                         a.GetPartType() == Enums.BrokenPartType.CompositePart && 
                            a.GetInstrument() != Enums.Instruments.none).ToList();
            // With nothing to do in phase one, phase two starts after 1 s; the phase is still set
            // to one just below, because Invoke defers the call.
            if (_phaseOneParts.Count == 0)
            {
                Invoke("InitPhaseTwo", 1f);
            }

            ChangeGameState(Enums.GamePhase.one);
        }

        public void AddGameBrokenPart(AbstractBrokenPart part)
        {
            _gameBrokenParts.Add(part);
        }

        /// <summary>
        /// The phase is stored before OnChangeGamePhase is raised, so listeners that call
        /// GetCurrentGamePhase already see the new value.
        /// </summary>
        private void ChangeGameState(Enums.GamePhase state)
        {
            _currentGamePhase = state;
            if (OnChangeGamePhase != null)
            {
                OnChangeGamePhase(_currentGamePhase);
            }
        }

        /// <summary>
        /// Asks the instrument controller to take one use of the part's instrument.
        /// </summary>
        public void InstrumentAction(AbstractBrokenPart part)
        {
            _instrumentController.MinusOneInstrument(part.GetInstrument());
        }

        /// <summary>
        /// Raises OnAction first (HelpButton resets its idle timer on it), then removes the part
        /// from the current phase list. When that list is empty, the next step is scheduled by
        /// method name through Invoke, so these names must stay in step with the strings. Remove
        /// leaves the list unchanged for a part that is not in it, but the count check still runs;
        /// in the complete phase nothing happens.
        /// </summary>
        public void PartRepaired(AbstractBrokenPart part)
        {
            if (OnAction != null)
            {
                OnAction();
            }
            switch (_currentGamePhase)
            {
                case Enums.GamePhase.one:
                    _phaseOneParts.Remove(part);
                    if (_phaseOneParts.Count == 0)
                    {
                        Invoke("InitPhaseTwo", 1.5f);
                    }
                    break;
                case Enums.GamePhase.two:
                    _phaseTwoParts.Remove(part);
                    if (_phaseTwoParts.Count == 0)
                    {
                        Invoke("InitPhaseThree", 1.5f);
                    }
                    break;
                
                case Enums.GamePhase.three:
                    _phaseThreeParts.Remove(part);
                    if(_phaseThreeParts.Count == 0)
                    {
                        Invoke("InitGameComplite", 1f);
                    }
                    break;
            }
        }

        /// <summary>
        /// Phase two holds every CompositePart whatever its instrument, and each is switched
        /// through BrokenPart_Composite.SetStateTwo. With none, phase three begins at once instead
        /// of after a delay.
        /// </summary>
        private void InitPhaseTwo()
        {
            ChangeGameState(Enums.GamePhase.two);
            _phaseTwoParts = _gameBrokenParts.Where(a => a.GetPartType() == Enums.BrokenPartType.CompositePart).ToList();
            if(_phaseTwoParts.Count > 0)
            {
                _instrumentController.InitializePhaseTwo(_phaseTwoParts);
                _phaseTwoParts.ForEach(a => (a as BrokenPart_Composite).SetStateTwo());
            }
            else
            {
                InitPhaseThree();
            }
        }

        /// <summary>
        /// Phase three takes ShadingCompositPart parts and CompositePart parts with an instrument.
        /// It enables their colliders so they can be touched and hands them to the instrument
        /// controller; an empty set goes straight to completion.
        /// </summary>
        private void InitPhaseThree()
        {
            ChangeGameState(Enums.GamePhase.three);
            _phaseThreeParts =
                _gameBrokenParts.Where(
                    a => a.GetPartType() == Enums.BrokenPartType.ShadingCompositPart  || a.GetPartType() == Enums.BrokenPartType.CompositePart && a.GetInstrument() != Enums.Instruments.none).ToList();
            if(_phaseThreeParts.Count > 0)
            {
                _phaseThreeParts.ForEach(a => a.collider.enabled = true);
                _instrumentController.InitializePhaseThree(_phaseThreeParts);
            }
            else
            {
                InitGameComplite();
            }
        }

        /// <summary>
        /// Disables and shrinks each end-scene button over 0.5 s, slides _blockPomogator to local x
        /// -5 and the item to world x 0, then starts the end animation after the same 0.5 s, once
        /// these moves have finished.
        /// </summary>
        private void InitGameComplite()
        {
            ChangeGameState(Enums.GamePhase.complete);

            foreach (AbstractButton btn in _onEndSceneButtonsHide)
            {
                btn.collider.enabled = false;
                iTween.ScaleTo(btn.gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
            iTween.MoveTo(_blockPomogator, iTween.Hash("x", -5f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(_itemGO, iTween.Hash("x", 0f, "time", 0.5f,  "easetype", iTween.EaseType.linear));
            Invoke("StartEndItemAnimation", 0.5f);
        }

        /// <summary>
        /// Moves the start tutorial from phase one to two, plays the end sound and runs the item's
        /// EndGameItemAnimation, whose returned duration delays TydyschShow; without that component
        /// the delay is 0. CompleteRepair runs straight away, before that delay.
        /// </summary>
        private void StartEndItemAnimation()
        {
            if(FixicsStartTutorial.CurrentPhase == FixicsStartTutorial.TutorialPhase.one)
            {
                FixicsStartTutorial.CurrentPhase = FixicsStartTutorial.TutorialPhase.two;
            }
            EndGameItemAnimation endAnim = GameObject.FindObjectOfType<EndGameItemAnimation>();
            SceneSoundManager.SoundPlay("BrokenItemEnd");
            float time = 0;
            if (endAnim != null)
            {
                time = endAnim.Animation();
            }
            else
            {
                Debug.LogWarning("Missing EndGameItemAnimation script on Item");
            }
            CompleteRepair();
            Invoke("TydyschShow", time);
        }

        /// <summary>
        /// Marks the item data repaired with zero breakage chance, logs the event, and credits both
        /// the item's own achievement and the repaired-item count.
        /// </summary>
        private void CompleteRepair()
        {
            CustomPopupsManager.AddRepairing(_itemObj);
            StatisticController.LogEvent("Game", _item.ToString(), "CompleteRepair", 0);
            _itemObj.IsBroken = false;
            _itemObj.ChanceOfBreakage = 0;
            AchievementDictionary.GetAchievementData(_itemObj.Achievement).AchieveAction();
            AchievementDictionary.ItemRepaired();
        }

        /// <summary>
        /// Swaps the end sound for the achievement music and activates the _tydyschPrefab object.
        /// </summary>
        private void TydyschShow()
        {
            SceneSoundManager.SoundStop("BrokenItemEnd");
            SceneSoundManager.SoundPlay("Achive_Recieved_Music");
            _tydyschPrefab.SetActive(true);
        }

        /// <summary>
        /// While a part is dragged out, general dragging, help and every other instrument are
        /// disabled and the trash basket is shown. RemovePartEvent undoes each of these, so the two
        /// are meant to be called as a pair.
        /// </summary>
        public void ExtractPartEvent(AbstractDragItem dragItem)
        {
            CommonDragEnable = false;
            _trashBasket.SetState(true);
            HelpButton.SetHelpEnable(false);
            DragItemsSetDragAvalibale(dragItem, false);
        }
        public void RemovePartEvent(AbstractDragItem dragItem)
        {
            CommonDragEnable = true;
            _trashBasket.SetState(false);
            HelpButton.SetHelpEnable(true);
            DragItemsSetDragAvalibale(dragItem, true);
        }

        /// <summary>
        /// Returns the first part in the current phase that matches the
        /// first panel instrument. It returns null when there is no panel instrument, no match, or
        /// the game is complete. The panel item is expected to be an Instrument_NewPart in phase
        /// two and an Instrument otherwise.
        /// </summary>
        public AbstractBrokenPart GetMatchingBrokenPart()
        {
            var instrument = _instrumentController.GetFirstPanelPart();
            if(instrument == null)
            {
                return null;
            }
            switch (_currentGamePhase)
            {
                    
                case Enums.GamePhase.one:
                    if(_phaseOneParts.Count > 0)
                    {
                        return _phaseOneParts.FirstOrDefault(a => a.CompareInstrument((instrument as Instrument).InstrumentId));
                    }
                    break;
                case Enums.GamePhase.two:
                    if(_phaseTwoParts.Count > 0)
                    {
                        return _phaseTwoParts.FirstOrDefault(a => a.CompareInstrument((instrument as Instrument_NewPart).InstrumentId));
                    }
                    break;
                case Enums.GamePhase.three:
                    if(_phaseThreeParts.Count > 0)
                    {
                        return _phaseThreeParts.FirstOrDefault(a => a.CompareInstrument((instrument as Instrument).InstrumentId));
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Finds all drag items in the scene, keeps those that carry an AbstractInstrument and are
        /// not the given item, and sets their drag flag.
        /// </summary>
        private void DragItemsSetDragAvalibale(AbstractDragItem dragItem, bool enabled)
        {
            FindObjectsOfType<AbstractDragItem>().Where(a => a != dragItem && a.GetComponent<AbstractInstrument>() != null).ToList().ForEach(a=>a.SetDragEnablePublic(enabled));
        }

        public Enums.GamePhase GetCurrentGamePhase()
        {
            return _currentGamePhase;
        }

        /// <summary>
        /// Counts the parts in the current phase list that need the given instrument; phases two
        /// and complete always give 0. For example, two phase one parts using the same instrument
        /// give 2.
        /// </summary>
        public int GetShadingPartsCount(Enums.Instruments instrument)
        {
            switch (_currentGamePhase)
            {
                case Enums.GamePhase.one:
                    return _phaseOneParts.Where(a => a.GetInstrument() == instrument).Count();
                case Enums.GamePhase.three:
                    return _phaseThreeParts.Where(a => a.GetInstrument() == instrument).Count();
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Each axis is scaled by the platform coefficient and divided by 15.36 or 7.68, and z is
        /// kept. With a coefficient of (1, 1), pos (768, 384) gives x 50 and y 50.
        /// </summary>
        public void SetNewPos(Vector2 pos)
        {
            Vector3 koef;

            if (GamePlatformController.Instance.IsIPhone())
            {
                koef = GamePlatformController.IPhoneMoveKoef;
            }
            else
            {
                koef = GamePlatformController.IPadMoveKoef;
            }
           
            transform.position = new Vector3(koef.x * pos.x / 15.36f, koef.y * pos.y / 7.68f, transform.position.z);
        }

        public void ShowMechman(string soundKey)
        {
            StartCoroutine(MechmanAnimation(soundKey));
        }

        /// <summary>
        /// The sequence is a 0.5 s wait, then a 1 s slide in to local x 2.66. After that the arm
        /// trigger fires and the speaking and eye flags stay on for as long as PlayLocalizableSound
        /// reports the sound lasts. The flags then go off, and after another 0.5 s a 1 s slide out
        /// to -5.5 follows.
        /// </summary>
        private IEnumerator MechmanAnimation(string soundkey)
        {
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalX(_mechman.gameObject, 2.66f, 1f).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(1f);
            _mechman.SetTrigger(MechmanArmAnimation);
            _mechman.SetBool(IsMechmanSpeaking, true);
            _mechman.SetBool(MechmanEyesAnimation, true);
            yield return new WaitForSeconds(SceneSoundManager.PlayLocalizableSound(soundkey));
            _mechman.SetBool(IsMechmanSpeaking, false);
            _mechman.SetBool(MechmanEyesAnimation, false);
            yield return new WaitForSeconds(0.5f);
                LeanTween.moveLocalX(_mechman.gameObject, -5.5f, 1f).setEase(LeanTweenType.easeInBack);
        }

        public AbstractDragItem GetTutorPanelPart()
        {
            return _instrumentController.GetTutorPanelPart();
        }

        /// <summary>
        /// panelPart is read before the 3 s wait. If the tutorial is still running, the hand fades
        /// in on the panel item, shrinks, travels for 1.5 s to the first phase one part using that
        /// instrument, grows back and fades out. The routine then restarts itself, about 5.7 s per
        /// cycle, and stores the new instance so TutorialComplete stops the one that is running.
        /// </summary>
        private IEnumerator ShowTutorHand()
        {
            var panelPart = GetTutorPanelPart();
            yield return new WaitForSeconds(3f);

            if (!TutorialController.IsComplete && panelPart != null)
            {
                _tutorHandObject.transform.position = panelPart.transform.position;
                _tutorHandSprite.SetAlpha(0.2f, 1f);
                yield return new WaitForSeconds(0.2f);
                LeanTween.scale(_tutorHandObject.gameObject, new Vector3(0.8f, 0.8f, 1f), 0.5f);
                yield return new WaitForSeconds(0.5f);
                LeanTween.move(_tutorHandObject.gameObject, 
                               _phaseOneParts.FirstOrDefault(a => a.CompareInstrument((panelPart as Instrument).InstrumentId)).transform.position, 1.5f);
                yield return new WaitForSeconds(1.5f);
                LeanTween.scale(_tutorHandObject.gameObject, Vector3.one, 0.5f);
                yield return new WaitForSeconds(0.5f);
                _tutorHandSprite.SetAlpha(0.2f, 0f);
                _tutorHandRoutine = ShowTutorHand();
                StartCoroutine(_tutorHandRoutine);
            }
        }

        /// <summary>
        /// Cancels the hand tweens, hides the sprite and stops the stored routine; because
        /// ShowTutorHand replaces _tutorHandRoutine on each cycle, the stored one is the latest.
        /// </summary>
        private void TutorialComplete()
        {
            LeanTween.cancel(_tutorHandObject.gameObject);
            _tutorHandSprite.SetAlpha(0f);
            StopCoroutine(_tutorHandRoutine);
        }
    }
}
