/*
 * Stacks the home screens vertically and scrolls between them by tweening this object's local y.
 * ScrollScreens, reached through the static instance, shrinks and disables the current screen's
 * buttons, then changes the clamped index. The new screen's buttons pop in after the move, and
 * ObjectEnabled re-enables them once their tween ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.HomeScene
{
	public class HomeSceneScreensManager : MonoBehaviour
	{
		public const int ScrollDown = 1;
		public const int ScrollUp = -1;
		private static HomeSceneScreensManager _instanse;
		[SerializeField]
		private float _screensYOffset = 15.36f;
		[SerializeField]
		private List<HomeSceneScreen> _screens;
		private static int _currentScreenID = 1;
		private bool _isRichMediaStarted;

		private static int _currentScreen
		{
			get { return _currentScreenID; }
			// Clamped to 0..3, so at either end the index stays put and the same screen's buttons
			// are hidden and shown again.
			set { _currentScreenID = Mathf.Clamp(value, 0, 3); }
		}
		private void Awake()
		{
			_instanse = this;
			var idx = -1;
			_screens.ForEach(a =>
			{
				// idx starts at -1 and is read before it increments, so screens 0, 1 and 2 get y
				// +offset, 0 and -offset; index 1 therefore needs a parent y of 0.
				a.ScreenTransform.localPosition = new Vector3(0, -1*(idx++)*_screensYOffset, 0);
			});
		}
		public static void ScrollScreens(int offset)
		{
			HideGOInList(_instanse._screens[_currentScreen].ScreenButtons);
			_currentScreen += offset;
			ShowGOInList(_instanse._screens[_currentScreen].ScreenButtons);

			MoveScreensToNewPos();
		}
		private static void HideGOInList(List<GameObject> scalingObjects)
		{
			foreach (var go in scalingObjects)
			{
				go.collider.enabled = false;
				go.GetComponentsInChildren<Animator>().ToList().ForEach(a => a.enabled = false);
				go.GetComponentsInChildren<HomeSceneScreensScrollButton>().ToList().ForEach(a => a.SetState(false));
				iTween.Stop(go);
				iTween.ScaleTo(go, iTween.Hash(
					"x", 0f,
					"y", 0f,
					"time", 0.2f,
					"easetype", iTween.EaseType.easeInBack));
			}
		}
		private static void ShowGOInList(List<GameObject> scalingObjects)
		{
			foreach (var go in scalingObjects)
			{
				iTween.Stop(go);
				// The 0.7 s delay equals the move's 0.2 s delay plus its 0.5 s time, so the
				// buttons appear only after the screens settle.
				iTween.ScaleTo(go, iTween.Hash(
					"x", 1f,
					"y", 1f,
					"time", 0.2f,
					"easetype", iTween.EaseType.easeInBack,
					"delay", 0.7f,
					"oncomplete", "ObjectEnabled",
					"oncompletetarget", _instanse.gameObject,
					"oncompleteparams", go));
			}

		}
		private void ObjectEnabled(GameObject go)
		{
			go.collider.enabled = true;
			go.GetComponentsInChildren<HomeSceneScreensScrollButton>().ToList().ForEach(a => a.SetState(true));
			go.GetComponentsInChildren<Animator>().ToList().ForEach(a => a.enabled = true);
		}
		private static void MoveScreensToNewPos()
		{
			iTween.MoveTo(_instanse.gameObject, iTween.Hash(
				"y", (_currentScreen-1)*_instanse._screensYOffset,
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack,
				"delay", 0.2f));
		}
	}
}
