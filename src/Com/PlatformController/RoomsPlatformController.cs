/*
 * Room-scene controller for iPhone camera layout. On iPhone CameraInit moves the camera to y 0.8
 * and sets orthographic size 6.5; otherwise it leaves the camera alone. GetOrthoSize reports 6.5
 * or 7.68 to match.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.PlatformController
{
    public class RoomsPlatformController : BasePlatformController
    {
		private const string HideIPhoneObjTag = "HideOnIPhone";
		private const float IPhoneYCameraPos = 0.8f;
		private const float IPhoneCameraOrthogtaphicSize = 6.5f;
		private const float IPadCameraOrthogtaphicSize = 7.68f;

		public static void CameraInit(Transform mainCamera, tk2dCamera camera)
		{
			if (_isIPhone)
			{
				mainCamera.position = new Vector3(mainCamera.position.x, IPhoneYCameraPos, mainCamera.position.z);
				camera.CameraSettings.orthographicSize = IPhoneCameraOrthogtaphicSize;
			}
		}

		public static float GetOrthoSize()
		{
			return _isIPhone ? IPhoneCameraOrthogtaphicSize : IPadCameraOrthogtaphicSize;
		}

		protected override void SetIPhone()
		{
			// FindGameObjectsWithTag returns only active objects, so every tagged object that is
			// active at Start gets hidden.
			var objs = GameObject.FindGameObjectsWithTag(HideIPhoneObjTag).ToList();
			objs.ForEach(a=>a.SetActive(false));
		}
    }
}
