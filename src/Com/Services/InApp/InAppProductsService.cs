/*
 * Lists purchasable products (room unlocks, subscriptions, ad removal) and the two product kinds.
 */
namespace Assets.Scripts.Com.Services.InApp
{
	public enum InAppProduct
	{
		UnlockKitchenRoom,
		UnlockBedRoom,
		UnlockHallRoom,
		UnlockBathRoom,
		UnlockAllRooms,

		SubscriptionMonth,
		SubscriptionYear,

		RemoveAds
	}

	public enum InAppProductType
	{
		Consumable,
		NonConsumable
	}
}
