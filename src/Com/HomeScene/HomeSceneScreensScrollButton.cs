/*
 * Base for home-screen buttons whose press runs Action only while IsButtonAvalibale is set; the
 * two subclasses scroll the screens by +1 or -1.
 */
using UnityEngine;

namespace Assets.Scripts.Com.HomeScene
{
	public class HomeSceneScreensScrollButton : AbstractButton
	{
		[SerializeField]
		private bool _isEscapeButton;
		public bool IsButtonAvalibale = true;
		public void SetState(bool state)
		{
			// Only escape buttons follow the Android back key; the manager subscribes them when
			// their screen's buttons finish appearing and unsubscribes them on hide.
			if (_isEscapeButton)
			{
				if (state)
				{
					AndroidBackButton.OnClick += ButtonPressed;
				}
				else
				{
					AndroidBackButton.OnClick -= ButtonPressed;
				}
			}
			
		}
		protected override void ButtonPressed()
		{
			if(IsButtonAvalibale)
				Action();
		}

		protected virtual void Action()
		{
			
		}
	}
	public class HomeSceneScreensScrollToDownButton : HomeSceneScreensScrollButton
	{
		protected override void Action()
		{
			HomeSceneScreensManager.ScrollScreens(HomeSceneScreensManager.ScrollDown);
		}
	}
	public class HomeSceneScreensScrollToUpButton : HomeSceneScreensScrollButton
	{
		protected override void Action()
		{
			HomeSceneScreensManager.ScrollScreens(HomeSceneScreensManager.ScrollUp);
		}
	}
}
