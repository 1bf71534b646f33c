/*
 * On Start, points every listed camera anchor at the popup window's camera so they lay out against
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
	public class OptionsPopupManager : MonoBehaviour
	{
		[SerializeField]
		private PopupBaseWindow _popupWindow;
		[SerializeField]
		private List<tk2dCameraAnchor> _anchors = new List<tk2dCameraAnchor>();

		private void Start()
		{
			_anchors.ForEach(a => a.AnchorCamera = _popupWindow.PopupsCamera);
		}
	}
}
