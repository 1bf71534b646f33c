/*
 * When the store was opened through StorePopupOpenButton, closing clears that flag and shows
 * _popupType; otherwise it only hides the popup.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class StorePopupCloseButton : PopupOpenButton
	{
		protected override void ButtonAction()
		{
			if(StorePopupManager.IsInserted)
			{
				StorePopupManager.IsInserted = false;
				PopupManager.ShowPopup(_popupType);
			}
			else
			{
				PopupManager.HidePopup();
			}
		}
	}
}
