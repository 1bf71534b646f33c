/*
 * Loads scenes by level id, optionally behind a load screen and optionally after a full-screen ad.
 * StartLoadLevel shows the load screen and raises OnLoadScreenClosed. After a short delay,
 * LoadLevel either loads the scene at once or waits for the ad's hidden event to call LoadScene.
 * When the scene arrives, OnLevelWasLoaded clears the loading flag and, if the screen was shown,
 * hides it after the same delay and raises OnLoadScreenOpened. Until then IsLoadingStarted turns
 * further load requests into no-ops.
 */
using System;
using System.Collections;
using Assets.Scripts.Com.Scenes;
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class LevelData 
	{
		public LevelId Level;
		public string LevelName;
	}

	public class LevelChanger : SingletonMonoBehaviour<LevelChanger>
	{
		private const float LoadScreenAnimTime = 0.1f;
		private const string LoadScreenResourcesPath = "GUI/LoadLevelCameraPrefab";

		private bool IsLoadingStarted;
		private bool IsLoadScreenClosed;
		private GameObject LoadScreen;

		private string _sceneName;

		public static event Action OnLoadScreenOpened;
		public static event Action OnLoadScreenClosed;

		protected override void OnAwake()
		{
			var load = Instantiate(Resources.Load(LoadScreenResourcesPath)) as GameObject;
			load.transform.parent = transform;
			load.transform.localPosition = Vector3.zero;

			// Only the prefab's first child is toggled; it stays inactive until a load asks for
			// doors.
			LoadScreen = load.transform.GetChild(0).gameObject;
			LoadScreen.SetActive(false);
		}

		public void StartLoadLevel(LevelId level, bool withDoors, bool withAds = false)
		{
			if (!IsLoadingStarted)
			{
				IsLoadingStarted = true;

				// With doors the load waits 0.1 s so the screen can close first; without doors the
				// delay is 0.
				var animTime = 0f;

				if (withDoors)
				{
					animTime = LoadScreenAnimTime;
					IsLoadScreenClosed = true;
					LoadScreen.SetActive(true);
					if (OnLoadScreenClosed != null)
						OnLoadScreenClosed();
				}
				
				StartCoroutine(LoadLevel(LevelChangerDictionary.GetLevelData(level), animTime, withAds));
			}
		}

		private IEnumerator LoadLevel(LevelData levelData, float delay, bool withAds)
		{
			yield return new WaitForSeconds(delay);
			_sceneName = levelData.LevelName;

			if (withAds && SingletonMonoBehaviour<AdvertismentController>.Instance.ShowFullScreenAd())
			{
				AdvertismentController.DebugMessage("Start load with ad");
				// LoadScene unsubscribes itself, so one hidden ad triggers one scene load.
				AdvertismentController.OnFullScreenAdHidden += LoadScene;
			}
			else
				Application.LoadLevel(_sceneName);
		}

		void LoadScene()
		{
			AdvertismentController.DebugMessage("Load scene after ad");
			AdvertismentController.OnFullScreenAdHidden -= LoadScene;
			Application.LoadLevel(_sceneName);
		}

		void OnLevelWasLoaded(int levelId)
		{
			StatisticController.LogScreen(Application.loadedLevelName);

			IsLoadingStarted = false;

			if (IsLoadScreenClosed)
			{
				IsLoadScreenClosed = false;
				// The flag is reset first, so a later load without doors does not reopen a screen
				// that was never shown.
				Invoke("DoorOpened", LoadScreenAnimTime);
			}
		}

		void DoorOpened()
		{
			LoadScreen.SetActive(false);

			if (OnLoadScreenOpened != null)
				OnLoadScreenOpened();
		}

		public static LevelData GetCurrentLevelData()
		{
			return LevelChangerDictionary.GetLevelData(Application.loadedLevelName);
		}
	}
}
