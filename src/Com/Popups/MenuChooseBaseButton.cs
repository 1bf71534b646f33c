/*
 * Base for room-menu buttons: while enabled it follows ChooseRoomScroll.OnScroll, ignores presses
 * while scrolling is reported true, and otherwise runs Click.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class MenuChooseBaseButton : AbstractButton
	{
		private bool _isActive = true;

		protected override void OnEnable()
		{
			base.OnEnable();
			ChooseRoomScroll.OnScroll += EnableButton;
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			ChooseRoomScroll.OnScroll -= EnableButton;
		}

		private void EnableButton(bool state)
		{
			_isActive = !state;
		}

		protected override void ButtonAction()
		{
			if(!_isActive) return;
			Click();
		}

		protected virtual void Click()
		{
			
		}
	}
}
