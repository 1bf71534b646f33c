/*
 * Game-scene controller that copies the inspector's move coefficients to statics and scales _item
 * on iPhone. The static getters return the iPhone scale factors only when the device check says
 * iPhone, and 1 otherwise.
 */
using UnityEngine;

namespace Assets.Scripts.Com.PlatformController
{
    public class GamePlatformController : BasePlatformController
    {
		public static GamePlatformController Instance
		{
			get
			{
				// The as-cast gives null when the last controller to wake is another subclass.
				return _instance as GamePlatformController;
			}
		}

		[SerializeField] 
		private Transform _item;

		private bool _isIPhoneCached;

		[SerializeField]
		private Vector2 _IPhoneMoveKoef = new Vector2(-0.7f, -2f);

		[SerializeField]
		private Vector2 _IPadMoveKoef = new Vector2(-0.7f, -1f);
		private static float _itemIPhoneScaleKoef = 1f;
		private static float _instrumentIPhoneScaleKoef = 1.5f;

		public static Vector2 IPhoneMoveKoef;
		public static Vector2 IPadMoveKoef;

		protected override void OnAwake()
		{
			IPhoneMoveKoef = _IPhoneMoveKoef;
			IPadMoveKoef = _IPadMoveKoef;
		}

		protected override void SetIPhone()
		{
			_isIPhoneCached = true;
			_item.localScale = new Vector3(_itemIPhoneScaleKoef, _itemIPhoneScaleKoef, 1f);
			
		}

		public bool IsIPhone()
		{
			// Reads the flag SetIPhone stores, so it is false before Start and on iPad.
			return _isIPhoneCached;
		}

		public static void SetItemIPhoneScaleKoef(float iPhoneScaleKoef)
		{
			_itemIPhoneScaleKoef = iPhoneScaleKoef;
		}

		public static float GetItemIPhoneScaleKoef()
		{
			if (_isIPhone)
			{
				return _itemIPhoneScaleKoef;
			}
			return 1f;
		}
		public static float GetInstrumentIPhoneScaleKoef()
		{
			if (_isIPhone)
			{
				return _instrumentIPhoneScaleKoef;
			}
			return 1f;
		}
	}
}
