namespace Assets.Scripts.Com.Enums
{
	/// <summary>
	/// The phases of a repair, in the order GameController runs them.
	/// </summary>
	public enum GamePhase
	{
		one = 0,
		two,
		three,
		complete
	}
}
