namespace Assets.Scripts.Com.Enums
{
	/// <summary>
	/// The side a room slides in from when it starts.
	/// </summary>
	public enum FromSide
	{
		left = 0,
		right
	}
}
