/*
 * Names the five popups: menu choice, store, options, push and rate.
 */
namespace Assets.Scripts.Com
{
	public enum Popup
	{
		MenuChoose,
		Store,
		Options,
		Push,
		Rate
	}
}
