/*
 * Enumerates achievements: four ranks, one for all items, then six groups of six item
 * achievements.
 */
namespace Assets.Scripts.Com
{
	public enum AchievementId
	{
		TotalRank1,
		TotalRank2,
		TotalRank3,
		TotalRank4,

		AllItems,

		/// <summary>
		/// Groups mirror GameItemId's, but order differs (Iron and Camera swap; BotleWithShip comes
		/// last here), so integer values don't match.
		/// </summary>
		VacuumCleaner,
		Casket,
		Flashlight,
		Camera,
		Iron,
		Quadrocopter,

		Fan,
		Fridge,
		Mixer,
		Oven,
		WashingMachine,
		CoffeeMachine,

		Computer,
		Keyboard,
		Aquarium,
		Phone,
		Headphones,
		Printer,

		ElectricMeter,
		DryerFeet,
		Bell,
		Locker,
		Umbrella,
		Cyberdog,

		WaterFaucet,
		WaterHeater,
		Toothbrush,
		DryerHand,
		Bathtub,
		PasteMachine,

		Drill,
		Robot,
		Console,
		RadioBabysitter,
		ReadingLamp,
		BotleWithShip
	}
}
