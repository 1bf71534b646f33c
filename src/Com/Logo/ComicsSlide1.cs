/*
 * Runs the opening comic as one timed coroutine of animator, sound and ComicsController calls, and
 * ends by opening the MenuChoose popup. _isStarted and _isComplete guard SkipComics, which may cut
 * the sequence short only after the tutorial is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Com.Logo;
namespace Assets.Scripts.Com.Logo
{
	public class ComicsSlide1 : BaseComicsSlide
	{
		/// <summary>
		/// Animator parameter names; SetBool and SetTrigger find parameters by exact name.
		/// </summary>
		private const string IsMechmanSpeaking = "IsSpeak";
		private const string MechmanArmAnimation = "ArmAnim";
		private const string MechmanHeadAnimation = "HeadAnim";
		private const string IsMechmanMovingEyes = "IsNeedEyeMove";
		private const string VoiceKey = "Audio.Comics.Slide1";
		
		[SerializeField]
		private List<tk2dSprite> _dimy = new List<tk2dSprite>();
		[SerializeField]
		private GameObject _skipButton;

		[SerializeField]
		private Transform _maskCircleWp1;
		[SerializeField]
		private Transform _maskCircleWp2;
		[SerializeField]
		private Transform _maskCircleWp3;

		[SerializeField]
		private List<tk2dSprite> _spritesSlide1 = new List<tk2dSprite>();
		[SerializeField]
		private List<tk2dSprite> _spritesSlide2 = new List<tk2dSprite>();
		[SerializeField]
		private List<tk2dSprite> _drytsTyts = new List<tk2dSprite>();
		
		[SerializeField]
		private Animator _mechMen1;
		[SerializeField]
		private Animator _mechMen2;
		
		[SerializeField]
		private List<GameObject> _instruments = new List<GameObject>();

		private bool _isStarted;
		private bool _isComplete;

		/// <summary>
		/// About 8 s: the shadow falls, the mask circle follows the mechanics as they talk, then
		/// the second picture with the instruments, and the room menu.
		/// </summary>
		protected override IEnumerator Play()
		{
			_isStarted = true;
			// The skip button is shown only when SkipComics would accept a skip.
			_skipButton.SetActive(TutorialController.IsComplete);
			var comics = SceneManager<ComicsController>.Instance;

			// With the time-first SetAlpha used by ComicsController.SetShadow, these sprites fade
			// to full alpha over 0.3 s.
			_spritesSlide1.ForEach(a => a.SetAlpha(0.3f, 1f));
			_dimy.ForEach(a => a.SetAlpha(0.3f, 1f));
			comics.SetShadow(0.7f, 0.3f);
			comics.SetMaskCirclePos(_maskCircleWp1.position);
			comics.SetMaskCircleScale(1f, 0.3f);
			_mechMen1.SetBool(IsMechmanMovingEyes, true);
			_mechMen1.SetBool(IsMechmanSpeaking, true);
			SceneSoundManager.PlayLocalizableSound(VoiceKey);
			yield return new WaitForSeconds(2f);
			// Only the speaking flag is cleared; the eye movement set above keeps running.
			StopSpeaking();

			comics.SetMaskCirclePos(_maskCircleWp2.position, 0.5f);
			_mechMen2.SetTrigger(MechmanArmAnimation);
			yield return new WaitForSeconds(1.5f);
			comics.SetMaskCirclePos(_maskCircleWp3.position, 0.5f);
			_mechMen1.SetTrigger(MechmanArmAnimation);
			yield return new WaitForSeconds(1.5f);

			// The shadow and the circle fade out over 0.3 s to reveal the second picture.
			comics.SetShadow(0f, 0.3f);
			comics.SetMaskCircleScale(0f, 0.3f);
			_spritesSlide2.ForEach(a => a.SetAlpha(0.3f, 1f));
			_drytsTyts.ForEach(a => a.SetAlpha(0.3f, 1f));
			_instruments.ForEach(a => a.SetActive(true));
			yield return new WaitForSeconds(3f);

			// Set before the menu opens, so a later skip finds the comic done and cannot open the
			// menu a second time.
			_isComplete = true;
			ShowMenuChoose();
		}

		private void StopSpeaking()
		{
			_mechMen1.SetBool(IsMechmanSpeaking, false);
		}

		private void ShowMenuChoose()
		{
			PopupManager.ShowPopup(Popup.MenuChoose);
		}

		public void SkipComics()
		{
			if (TutorialController.IsComplete && _isStarted && !_isComplete)
			{
				// Marked complete first, then StopAllCoroutines ends Play, so Play's own
				// ShowMenuChoose never runs and the menu opens once.
				_isComplete = true;
				
				SceneSoundManager.StopLocalizableSound();
				StopAllCoroutines();

				ShowMenuChoose();
			}
		}
	}
}
