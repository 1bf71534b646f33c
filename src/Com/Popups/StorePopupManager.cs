/*
 * Animates the store popup. Start anchors the layout to the popup camera, pops the listed objects
 * from zero to full scale in 0.13 s, fades in the mechanic and starts two loops. One loop wobbles
 * the buy button, the other pulses the sale sticker. Each loop restarts as a new coroutine after a
 * random 1 to 3 s pause, and both end when this component is destroyed or its object deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Com.Popups
{
	public class StorePopupManager : MonoBehaviour
	{
		[SerializeField] 
		private PopupBaseWindow _popupWindow;

		[SerializeField] 
		private tk2dSprite _mechman;
		
		[SerializeField] 
		private GameObject _buyButton;
		[SerializeField] 
		private GameObject _saleStick;

		/// <summary>
		/// Set by StorePopupOpenButton and read (and cleared) by StorePopupCloseButton to decide
		/// where closing leads.
		/// </summary>
		[HideInInspector] 
		public static bool IsInserted;

		[SerializeField]
		private List<tk2dCameraAnchor> _anchors = new List<tk2dCameraAnchor>();

		[SerializeField]
		private List<GameObject> _object = new List<GameObject>();
		
		[SerializeField]
		private float _rotateTime = 0.1f;
		
		private void Start()
		{
			_anchors.ForEach(a=>a.AnchorCamera = _popupWindow.PopupsCamera);
			_object.ForEach(a=> a.transform.localScale = Vector3.zero);
			_object.ForEach(a=> LeanTween.scale(a, Vector3.one, 0.13f));
			_mechman.SetAlpha(0.2f, 1);
			StartAnim();
		}

		private void StartAnim()
		{
			StartCoroutine(ButtonAnim());
			StartCoroutine(StickAnim());
		}

		private IEnumerator ButtonAnim()
		{
			yield return new WaitForSeconds(1);
			// Swings to -3, +3, -3, +3 and back to 0 degrees; the outer swings take half of
			// _rotateTime, and with 0.1 s the waits reach 1.4 s before the random pause.
			LeanTween.rotateZ(_buyButton, -3, _rotateTime / 2);
			yield return new WaitForSeconds(_rotateTime);
			LeanTween.rotateZ(_buyButton, 3, _rotateTime);
			yield return new WaitForSeconds(_rotateTime);
			LeanTween.rotateZ(_buyButton, -3, _rotateTime);
			yield return new WaitForSeconds(_rotateTime);
			LeanTween.rotateZ(_buyButton, 3, _rotateTime);
			yield return new WaitForSeconds(_rotateTime);
			LeanTween.rotateZ(_buyButton, 0, _rotateTime / 2);
			yield return new WaitForSeconds(Random.Range(1f, 3f));
			StartCoroutine(ButtonAnim());
		}
		private IEnumerator StickAnim()
		{
			yield return new WaitForSeconds(1);
			// Scales the sticker to 1.2 with z 0 in ping-pong; the loop then waits 1.2 s plus the
			// random pause.
			LeanTween.scale(_saleStick, new Vector3(1.2f, 1.2f, 0), 0.3f).setLoopPingPong(2);
			yield return new WaitForSeconds(1.2f);
			yield return new WaitForSeconds(Random.Range(1f, 3f));
			StartCoroutine(StickAnim());
		}
	}
}
