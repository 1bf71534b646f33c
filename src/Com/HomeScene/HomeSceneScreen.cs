using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.HomeScene
{
	/// <summary>
	/// One home panel: its transform, stacked by HomeSceneScreensManager, and the buttons that are
	/// live only while it is shown.
	/// </summary>
	[Serializable]
	public class HomeSceneScreen
	{
		public Transform ScreenTransform;
		public List<GameObject> ScreenButtons = new List<GameObject>();
	}
}
