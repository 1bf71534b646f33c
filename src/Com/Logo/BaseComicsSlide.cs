/*
 * SlidePlay starts Play as a coroutine; subclasses override Play, and the base one ends
 * immediately.
 */
using System.Collections;
using UnityEngine;
namespace Assets.Scripts.Com.Logo
{
	public class BaseComicsSlide : MonoBehaviour
	{
		public void SlidePlay()
		{
			StartCoroutine(Play());
		}
		protected virtual IEnumerator Play()
		{
			yield break;
		}
	}
}
