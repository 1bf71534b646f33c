/*
 * Level identifiers with explicit values; 1 is skipped.
 */
namespace Assets.Scripts.Com
{
	public enum LevelId
	{
		Logo = 0,
		Game = 2,
		Achivements = 3,
		/// <summary>
		/// Room values equal RoomId plus 4, e.g. BathRoom 4 + 4 = 8.
		/// </summary>
		LivingRoom = 4,
		KitchenRoom = 5,
		BedRoom = 6,
		HallRoom = 7,
		BathRoom = 8,
		CabinetRoom = 9
	}
}
