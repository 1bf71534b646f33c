/*
 * Skips the comic on a tap, or on the Android back key while this button is enabled;
 * ComicsSlide1.SkipComics decides whether the skip applies.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Logo
{
	public class ComicsSkipButton : AbstractButton
	{
		[SerializeField]
		private ComicsSlide1 _comicsController;
		
		protected override void OnEnable()
		{
			base.OnEnable();
			AndroidBackButton.OnClick += ButtonAction;
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			AndroidBackButton.OnClick -= ButtonAction;
		}
		protected override void ButtonAction()
		{
			_comicsController.SkipComics();
		}
	}
}
