/*
 * Flags the store as opened from here before opening it, so the close button shows its follow-up
 * popup.
 */
namespace Assets.Scripts.Com.Popups
{
	public class StorePopupOpenButton : PopupOpenButton
	{
		protected override void ButtonAction()
		{
			StorePopupManager.IsInserted = true;
			base.ButtonAction();
		}
	}
}
