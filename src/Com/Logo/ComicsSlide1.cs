using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Com.Logo;
namespace Assets.Scripts.Com.Logo
{
	public class ComicsSlide1 : BaseComicsSlide
	{
		/// <summary>
		/// These names must match the Animator's parameters exactly.
		/// </summary>
		private const string IsMechmanSpeaking = "IsSpeak";
		private const string MechmanArmAnimation = "ArmAnim";
		private const string MechmanHeadAnimation = "HeadAnim";
		private const string IsMechmanMovingEyes = "IsNeedEyeMove";
		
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
			// Skips only after the tutorial, only once the slide has started, and only once.
			// _isComplete is set first, so a second press does nothing.
			if (TutorialController.IsComplete && _isStarted && !_isComplete)
			{
				_isComplete = true;
				
				SceneSoundManager.StopLocalizableSound();
				// Stops this slide's coroutines so no later step runs after the menu popup
				// appears.
				StopAllCoroutines();

				ShowMenuChoose();
			}
		}
	}
}
