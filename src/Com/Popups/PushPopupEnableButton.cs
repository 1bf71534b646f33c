/*
 * Marks pushes accepted, so CheckPushPopup returns false for every room afterwards, then asks
 * LocalNotificationsController to enable pushes and hides the popup.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class PushPopupEnableButton : AbstractButton
	{
		protected override void ButtonAction()
		{
			CustomPopupsManager.PushComplete();
			
			SingletonMonoBehaviour<
				Assets.Scripts.Com.Services.Notifications.LocalNotificationsController>.Instance.EnablePush();
			
			PopupManager.HidePopup();
		}
	}
}
