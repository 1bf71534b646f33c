/*
 * Room-menu button that closes the ChooseRoomManager window when not scrolling.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class MenuChooseCloseButton : MenuChooseBaseButton
	{
		[SerializeField]
		private ChooseRoomManager _chooseRoomManager;
		protected override void Click()
		{
			_chooseRoomManager.HideWindow();
		}
	}
}
