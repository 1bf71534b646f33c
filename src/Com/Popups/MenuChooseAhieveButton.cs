/*
 * Opens achievements from the room menu: on that level already it just hides the popup, otherwise
 * it loads the level.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class MenuChooseAhieveButton : MenuChooseBaseButton
	{
		protected override void Click()
		{
			if (LevelChanger.GetCurrentLevelData().Level == LevelId.Achivements)
			{
				PopupManager.HidePopup();
			}
			else
			{
				SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Achivements, true, false);
			}
		}
	}
}
