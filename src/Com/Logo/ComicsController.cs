/*
 * Scene-wide helper the comic slides reach through SceneManager<ComicsController>.Instance.
 * StartCommics plays only the first slide. The setters change the shadow and mask circle
 * instantly, or by tween when time is positive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Logo
{

	public class ComicsController : SceneManager<ComicsController>
	{
		[SerializeField]
		private tk2dSprite _shadow;
		[SerializeField]
		private GameObject _maskCircle;
		[SerializeField]
		private List<BaseComicsSlide> _slides = new List<BaseComicsSlide>();

		public void StartCommics()
		{
			 _slides[0].SlidePlay();
		}

		public void SetShadow(float alpha, float time = 0)
		{
			if (time > 0)
			{
				_shadow.SetAlpha(time, alpha);
			}
			else
			{
				_shadow.SetAlpha(alpha);
			}
		}
		public void SetMaskCirclePos(Vector3 newPos, float time = 0)
		{
			if(time > 0)
			{
				LeanTween.move(_maskCircle, newPos, time);
			}
			else
			{
				_maskCircle.transform.position = newPos;
			}
		}
		public void SetMaskCircleScale(float scale, float time = 0)
		{
			if(time > 0)
			{
				// Only x and z follow scale; y keeps its current value, and scale 0 collapses the
				// circle.
				LeanTween.scale(_maskCircle, new Vector3(scale, _maskCircle.transform.localScale.y, scale), time);
			}
			else
			{
				_maskCircle.transform.localScale = new Vector3(scale, _maskCircle.transform.localScale.y, scale);
			}
		}
	}
}
