/*
 * Paid hint button: pressing it asks GameController for the broken part that fits the first panel
 * instrument and, if there is one, spawns a HelpController bubble over it. A new part costs
 * HelpPrice currency, or opens the store when the balance is too low. Pressing again for the same
 * part shows it free until a phase change clears the cache. It also closes any bubble on the next
 * touch or click, and pulses a hand hint after 20 s without a repair, using GameController events
 * to reset the timer.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class HelpButton : CurrencyView
    {
        #region Time
        /// <summary>
        /// Starts at 8 so the first idle hand appears 12 s in rather than 20.
        /// </summary>
        private float _timer = 8f;
        #endregion

        #region Logic
        private const int HelpPrice = 5;
        private const string HelpCounterPrefsName = "HELP_COUNTER";
        #endregion

        #region Data
        private GameController _gameController;
        /// <summary>
        /// Static, so only one bubble is tracked across instances; Unity's null check also reports
        /// true once HelpHide has destroyed it, which lets a new bubble open.
        /// </summary>
        private static HelpController _activeHelp;

        [SerializeField]
        private GameObject _helpPrefab;
        [SerializeField]
        private GameObject touchHelpPrefab;

        private bool _isHelpActivated;
        public static GameObject _touchHelpPrefab;

        private AbstractBrokenPart _cachedBrokenPart;
        #endregion

        #region Hand
        [SerializeField]
        private tk2dSprite _handSprite;
        [SerializeField]
        private GameObject _handGo;
        [SerializeField]
        private tk2dTextMesh _spendCurrencyLabel;
        [SerializeField]
        private GameObject _spendCurrencyGo;
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();
            GameController.OnAction += ResetTimer;
            GameController.OnChangeGamePhase += ResetBrokenPart;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            GameController.OnAction -= ResetTimer;
            GameController.OnChangeGamePhase -= ResetBrokenPart;
        }

        protected override void Start()
        {
            base.Start();
            _gameController = GameObject.FindObjectOfType<GameController>();
            _touchHelpPrefab = touchHelpPrefab;
        }

        /// <summary>
        /// The idle timer is reset on every press, even when help is disabled or no part matches.
        /// </summary>
        protected override void ButtonAction()
        {
            _timer = 0;
            if (_isHelpActive)
            {
                if (!_isHelpActivated && _activeHelp == null)
                {
                    var part = _gameController.GetMatchingBrokenPart();
                    if (part != null)
                    {
                        if (part != _cachedBrokenPart)
                        {
                            if (CurrencyController.CurrencyCount >= HelpPrice)
                            {
                                CurrencyController.AddCurrency(-HelpPrice);
                                SpendCurrencyAnim();
                                _cachedBrokenPart = part;
                                ShowHelp(part);
                            }
                            else
                            {
                                StorePopupManager.IsInserted = false;
                                PopupManager.ShowPopup(Popup.Store);
                            }
                        }
                        else
                        {
                            ShowHelp(part);
                        }
                    }
                }
            }
        }

        private void ResetBrokenPart(Enums.GamePhase gamePhase)
        {
            _cachedBrokenPart = null;
        }

        /// <summary>
        /// The new bubble is stored in _activeHelp before it is shown, so Update and HideActiveHelp
        /// can close it.
        /// </summary>
        private void ShowHelp(AbstractBrokenPart brokenPart)
        {
            var help = Instantiate(_helpPrefab) as GameObject;
            _activeHelp = help.GetComponent<HelpController>();
            _activeHelp.HelpShow(brokenPart);
            StatisticController.LogEvent("Game", _gameController.GetItemId().ToString(), "UseHint", 0);
        }

        /// <summary>
        /// A running tween is cancelled first, so repeated purchases restart from local y -1.5 at
        /// full alpha, then fade and drop to -3 over 0.3 s.
        /// </summary>
        private void SpendCurrencyAnim()
        {
            LeanTween.cancel(_spendCurrencyGo);
            _spendCurrencyLabel.SetAlpha(1f);
            _spendCurrencyGo.transform.localPosition = new Vector3(0, -1.5f, 0);
            _spendCurrencyLabel.SetAlpha(0.3f, 0f);
            LeanTween.moveLocalY(_spendCurrencyGo, -3f, 0.3f);
        }

        private static readonly Vector3 ScalePerTwo = new Vector3(0.6f, 0.6f, 1f);
        private static readonly Vector3 ScalePerThree = new Vector3(0.4f, 0.4f, 1f);
        private static readonly Vector3 ScalePerFour = new Vector3(0.3f, 0.3f, 1f);

        private static bool _isHelpActive = true;

        public static void HideActiveHelp()
        {
            if (_activeHelp != null)
            {
                _activeHelp.HelpHide();
            }
        }

        /// <summary>
        /// Set false by GameController.ExtractPartEvent and true again by RemovePartEvent.
        /// </summary>
        public static void SetHelpEnable(bool enabled)
        {
            _isHelpActive = enabled;
        }

        /// <summary>
        /// Any touch or left click closes an open bubble. The idle hand shows only after the
        /// tutorial is done, before the game is complete and while help is enabled.
        /// </summary>
        private void Update()
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                if (_activeHelp != null)
                {
                    _activeHelp.HelpHide();
                }
            }

            _timer += Time.deltaTime;
            if (TutorialController.IsComplete && !SceneManager<GameController>.Instance.IsGameComplete && _isHelpActive && _timer > 20f)
            {
                _timer = 0;
                StartCoroutine(ShowHand());
            }
        }

        private void ResetTimer()
        {
            _timer = 0;
        }
        #region tut

        /// <summary>
        /// The 1.6 s wait covers the 0.4 s scale tween as it ping-pongs through two loops, before
        /// the fade-out.
        /// </summary>
        private System.Collections.IEnumerator ShowHand()
        {
            _handSprite.SetAlpha(0.2f, 1f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.scale(_handGo, new Vector3(0.7f, 0.7f, 1f), 0.4f).setLoopPingPong(2);
            yield return new WaitForSeconds(0.4f * 2 * 2);
            _handSprite.SetAlpha(0.2f, 0f);
        }

        #endregion
    }
}
