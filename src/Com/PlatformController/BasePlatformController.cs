/*
 * Per-scene base that registers itself as the shared _instance on Awake and runs the OnAwake hook.
 * In Start it calls SetIPhone or SetIPad from ScreenResolutionController's device check, then
 * scales its anchors.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.PlatformController
{
	public class BasePlatformController : MonoBehaviour
	{
		protected static BasePlatformController _instance;

		[SerializeField]
		private bool _isForcedIPhone;

		protected static bool _isIPhone
		{
			get { return ScreenResolutionController.IsIPhone(); }
		}

		[SerializeField]
		private List<Transform> _anchors = new List<Transform>();

		private void Awake()
		{
			_instance = this;
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		private void Start()
		{
			if (_isIPhone)
			{
				SetIPhone();
			}
			else
			{
				SetIPad();
			}

			
			// Anchors grow to 1.2 × 1.2 on iPhone and stay at scale 1 otherwise.
			_anchors.ForEach(a => a.transform.localScale = _isIPhone ? new Vector3(1.2f, 1.2f, 1) : Vector3.one);
		}

		protected virtual void SetIPhone()
		{
		}

		protected virtual void SetIPad()
		{
		}
	}
}
