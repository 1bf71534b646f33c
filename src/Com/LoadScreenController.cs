/*
 * Animates the load screen while a level loads. When LevelChanger raises OnLoadScreenClosed, all
 * listed sprites go transparent and then reappear one by one every half second. Once the level has
 * loaded, the animation stops and every sprite is made fully opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class LoadScreenController : MonoBehaviour 
	{
		[SerializeField] private List<tk2dSprite> _srites = new List<tk2dSprite>();

		private void OnEnable()
		{
			LevelChanger.OnLoadScreenClosed += StarAnim;
		}

		private void OnDisable()
		{
			LevelChanger.OnLoadScreenClosed -= StarAnim;
		}

		private void StarAnim()
		{
			_srites.ForEach(a => { a.SetAlpha(0f); });
			StartCoroutine(LevelLoadProgress());
		}

		private IEnumerator LevelLoadProgress()
		{
			foreach (var sprite in _srites)
			{
				sprite.SetAlpha(1f);
				yield return new WaitForSeconds(0.5f);
			}

			yield return new WaitForSeconds(0.5f);
		}

		void OnLevelWasLoaded(int id)
		{
			StopAllCoroutines();

			_srites.ForEach(a => { a.SetAlpha(1f); });
		}
	}
}
