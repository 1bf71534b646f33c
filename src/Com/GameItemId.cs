/*
 * Enumerates 36 game items as six prefixed runs of six, numbered from 0.
 */
namespace Assets.Scripts.Com
{
	public enum GameItemId
	{
		/// <summary>
		/// A run's position is the value divided by 6: B_Computer is 12, and 12 / 6 gives run 2.
		/// </summary>
		L_VacuumCleaner,
		L_Casket,
		L_Flashlight,
		L_Iron,
		L_Camera,
		L_Quadrocopter,
		K_Fan,
		K_Fridge,
		K_Mixer,
		K_Oven,
		K_WashingMachine,
		K_KoffeeMachine,
		B_Computer,
		B_Keyboard,
		B_Aquarium,
		B_Phone,
		B_Headphones,
		B_Printer,
		H_ElectricMeter,
		H_DryerFeet,
		H_Bell,
		H_Locker,
		H_Umbrella,
		H_Cyberdog,
		Ba_WaterFaucet,
		Ba_WaterHeater,
		Ba_Toothbrush,
		Ba_DryerHand,
		Ba_Bathtub,
		Ba_PasteMachine,
		C_BotleWithShip,
		C_Drill,
		C_Robot,
		C_Console,
		C_RadioBabysitter,
		C_ReadingLamp
	}
}
