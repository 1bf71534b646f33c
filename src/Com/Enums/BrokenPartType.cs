namespace Assets.Scripts.Com.Enums
{
	public enum BrokenPartType
	{
		None = 0,
		ShadingPart,
		ShadingCompositPart,
		CompositePart
	}
}
