/*
 * Starts the logo scene: after 0.2 s the instruments fly to their local origin in random order,
 * and once all have moved the comic begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Logo
{
	public class LogoInit : MonoBehaviour
	{
		[SerializeField]
		private float _startComicsDelay = 1f;
		[SerializeField]
		private List<Transform> _instruments = new List<Transform>();

		private List<Transform> _itemsToMove = new List<Transform>();

		/// <summary>
		/// The first level starts the app: the device layout is known before any Start reads it.
		/// </summary>
		private void Awake()
		{
			ScreenResolutionController.DetectDevice();
			StatisticController.CheckFirstStart();
		}
		
		private void Start()
		{
			StartCoroutine(ShowInstruments());
		}

		private IEnumerator ShowInstruments()
		{
			yield return new WaitForSeconds(0.2f);
			// Each picked transform is removed so it moves once. With 5 instruments the flights
			// start at 0.2 to 0.6 s, the last one ends at 1.1 s, and the comic starts at 0.2 + 5 ×
			// 0.1 + 0.7 = 1.4 s.
			while(_instruments.Count > 0)
			{
				var instrument = _instruments.GetRandomItem();
				_instruments.Remove(instrument);
				LeanTween.moveLocal(instrument.gameObject, Vector3.zero, 0.5f);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.7f);
			SceneManager<ComicsController>.Instance.StartCommics();
		}

		private void FillListToMove(int count)
		{
			for (int i = 0; i < count; i++)
			{
				var item = _instruments.GetRandomItem();
				_instruments.Remove(item);
				_itemsToMove.Add(item);
			}
			
		}
	}
}
