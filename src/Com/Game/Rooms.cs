/*
 * Declares four background kinds and the six rooms, in two namespaces.
 */
namespace Assets.Scripts.Com.Game
{
	public enum GameBGType
	{
		common,
		bath,
		cabinet,
		laboratory
	}
}
namespace Assets.Scripts.Com
{
	public enum RoomId
	{
		LivingRoom,
		KitchenRoom,
		BedRoom,
		HallRoom,
		BathRoom,
		CabinetRoom
	}
}
