namespace Assets.Scripts.Com.Enums
{
	/// <summary>
	/// The tools of the game's panel; each Instrument picks its id in the Inspector.
	/// </summary>
	public enum Instruments
	{
		/// <summary>
		/// No tool: the default, what a part needs when it needs none.
		/// </summary>
		none = 0,
		screwdriver,
		brush,
		sponge
	}
}
