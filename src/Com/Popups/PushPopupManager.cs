/*
 * On start, each listed object is set to scale zero and tweened to full scale over 0.13 s, so the
 * popup's parts pop in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class PushPopupManager : MonoBehaviour {
        [SerializeField] List<GameObject> _object = new List<GameObject>();
	    private void Start () {
            _object.ForEach(go => {
                go.transform.localScale = Vector3.zero;
                LeanTween.scale(go, Vector3.one, 0.13f);
            });
	    }
    }
}
