using Assets.Scripts.Com.Achives;
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class AbstractCharacterCamera : MonoBehaviour
	{
		[SerializeField]protected GameObject _fixico;

		private bool _isShowed;
		protected float _hideFixicDelay = 3f;

		protected virtual void Start()
		{
		}

		protected void FixicStart()
		{
			// Skipped while an achievement display or a popup is on screen.
			if (FindObjectOfType<AchiveShow>() == null && !PopupManager.IsPopupOpened)
			{
				ShowFixic();
			}
		}

		protected virtual void ShowFixic()
		{
		}

		protected void ShowedFixic()
		{
			_isShowed = true;

			
			ShowedFixicEvent();
			
			// Hides after _hideFixicDelay seconds unless a touch or click hides it first.
			// _isShowed keeps it from hiding twice; an earlier show's pending hide is cancelled.
			CancelInvoke("FixicEnd");
			Invoke("FixicEnd", _hideFixicDelay);
		}

		protected void FixicEnd()
		{
			if (_isShowed)
			{
				_isShowed = false;

				HideFixic();
			}
		}

		protected virtual void HideFixic()
		{
		}

		void Update()
		{
			AddUpdate();

			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
			{
				if (_isShowed)
				{
					FixicEnd();
				}
			}
		}

		protected virtual void AddUpdate()
		{
		}

		protected virtual void ShowedFixicEvent()
		{
		}
	}
}
