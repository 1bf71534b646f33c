/*
 * Shows a character on the room screen. StartManager schedules FixicStart one second later, and
 * the base class calls ShowFixic unless an achievement panel or popup is open. ShowFixic picks the
 * next character and a quote, fades the shadows in and moves _fixico along a random arrival path.
 * When the move finishes, iTween calls ShowedFixic, which plays a voice line and schedules the
 * hide. HideFixic fades everything out along the chosen path's away route.
 */
using System.Collections.Generic;
using Assets.Scripts.Com.Achives;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms
{
	public class RoomCharacterCamera : AbstractCharacterCamera
	{
		private const string Nolik = "Nolik_";
		private const string Simka = "Simka_";
		private const string StartPochinka = "Start_Pochinka";
		private const string StartVsePochineno = "Start_Vse_Pochineno";

		[SerializeField] private tk2dSprite _spriteFixic;
		[SerializeField] private tk2dSprite _spriteFixicBoard;
		[SerializeField] private List<FixicPath> _paths; 

		[SerializeField] private List<tk2dSprite> _shadows;
		[SerializeField] private Color _showed;
		[SerializeField] private Color _hiden;

		[SerializeField] private List<tk2dSprite> _buble;
		[SerializeField] private Transform _nolikBubleWP;
		[SerializeField] private Transform _simkaBubleWP;

		readonly Color _HidenColor = new Color(1f, 1f, 1f, 0f);
		readonly Color _ShowedColor = new Color(1f, 1f, 1f, 1f);

		private int _minFixicId = 1;
		private int _maxFixicId = 2;
		private float _timeToShowFixic = 30f;

		/// <summary>
		/// Static, so the alternation carries on across new instances of this component.
		/// </summary>
		private static int _fixicID = 0;

		private FixicPath _currentFixicPath;
		private float _timer;

		public void StartManager(bool isStartScene)
		{
			Invoke("FixicStart", 1f);
		}

		private void SetFixic()
		{
			_fixicID++;

			// Cycles 1, 2, 1, 2: from 2 the increment gives 3, which wraps to 1.
			if (_fixicID > _maxFixicId)
			{
				_fixicID = _minFixicId;
			}

			_spriteFixic.SetSprite(_fixicID);
			// Board sprite ids are offset by 2, so character 1 uses board sprite 3.
			_spriteFixicBoard.SetSprite(_fixicID + 2);


			// The integer Random.Range excludes its upper bound, so the quote is sprite 0 to 5.
			int quote = Random.Range(0, 6);

			_buble[0].SetSprite(quote);

			if (_fixicID == 1)
			{
				_buble[0].transform.parent = _nolikBubleWP;
			}
			else
			{
				_buble[0].transform.parent = _simkaBubleWP;
			}

			_buble[0].transform.localPosition = Vector3.zero;
		}

		protected override void ShowFixic()
		{
			SetFixic();

			SceneSoundManager.SoundPlayWithID("Fixic_On_Board", 0);

			_currentFixicPath = _paths[Random.Range(0, _paths.Count)];

			StartCoroutine(CommonUtils.LerpSpriteColor(_shadows, 0.2f, _hiden, _showed, 0f));

			_fixico.transform.position = _currentFixicPath.PathArrived[0].position;

			iTween.MoveTo(_fixico,
					iTween.Hash(
						"path", _currentFixicPath.PathArrived,
						"time", 0.7f,
						"easetype", iTween.EaseType.easeOutQuad,
						"oncomplete", "ShowedFixic",
						"oncompletetarget", gameObject));
		}

		protected override void ShowedFixicEvent()
		{
			string soundName = string.Empty;

			switch (_fixicID)
			{
				case 1:
					soundName = Nolik;
					break;

				case 2:
					soundName = Simka;
					break;

				default:                 
					break;
			}

			// Builds a name such as "Nolik_Start_Pochinka" for character 1 while items remain
			// broken.
			if (SceneManager<RoomSceneManager>.Instance.CountBrokenItems > 0) {
				soundName += StartPochinka;
			} else {
				soundName += StartVsePochineno;
			}

			StartCoroutine(CommonUtils.LerpSpriteColor(_buble, 0.3f, _HidenColor, _ShowedColor, 0f));

			SceneSoundManager.SoundPlayRandom(soundName);
		}

		protected override void HideFixic()
		{
			StartCoroutine(CommonUtils.LerpSpriteColor(_shadows, 0.2f, _showed, _hiden, 0f));
			StartCoroutine(CommonUtils.LerpSpriteColor(_buble, 0.3f, _ShowedColor, _HidenColor, 0f));

			SceneSoundManager.SoundPlayWithID("Fixic_On_Board", 1);

			// With no oncomplete, _fixico waits at the path end until the next ShowFixic places it
			// at an arrival start.
			iTween.MoveTo(_fixico,
					iTween.Hash(
						"path", _currentFixicPath.PathAway,
						"time", 0.4f,
						"easetype", iTween.EaseType.easeInQuad));
		}

		protected override void AddUpdate()
		{
		}
	}

	[System.Serializable]
	public class FixicPath
	{
		public Transform[] PathArrived;

		public Transform[] PathAway;
	}
}
