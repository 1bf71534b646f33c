using System;
using UnityEngine;

namespace Assets.Scripts.Com
{
	/// <summary>
	/// The batteries (the currency), kept in PlayerPrefs.
	/// </summary>
	public static class CurrencyController
	{
		private const string CurrencyPrefs = "CURRENCY_COUNT";
		private const float BatteryFlyTime = 1f;

		/// <summary>
		/// Raised with the new count.
		/// </summary>
		public static event Action<int> OnCurrencyChanged;

		public static int CurrencyCount
		{
			get { return PlayerPrefs.GetInt(CurrencyPrefs, 0); }
			private set { PlayerPrefs.SetInt(CurrencyPrefs, value); }
		}

		/// <summary>
		/// A negative count spends.
		/// </summary>
		public static void AddCurrency(int count)
		{
			CurrencyCount += count;
			CurrencyChanged();
		}

		/// <summary>
		/// The count is saved at once, so a level load during the flight loses nothing; the
		/// change is announced when the battery reaches the counter at to.
		/// </summary>
		public static void AddCurrency(int count, Vector3 from, Vector3 to)
		{
			CurrencyCount += count;

			var battery = new GameObject("Battery");
			battery.transform.position = from;
			LeanTween.move(battery, to, BatteryFlyTime).setOnComplete(() =>
			{
				UnityEngine.Object.Destroy(battery);
				CurrencyChanged();
			});
		}

		private static void CurrencyChanged()
		{
			if (OnCurrencyChanged != null)
			{
				OnCurrencyChanged(CurrencyCount);
			}
		}
	}
}
