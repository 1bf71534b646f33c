/*
 * Plays ambient lightning. From 5 s after start, every 7 s one random lightning object turns on
 * and then off 2 s later. An activation turns on all the lightnings for 3 s, and while that lasts
 * the ambient show and hide calls are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.CabinetRoom {
    public class CabinetBlazmaBall : InteractiveObject {
        [SerializeField] List<GameObject> _lightnings;
        GameObject _activeLightning;
        bool _isAnimated;

        void Start() {
            InvokeRepeating("StartOneLightning", 5, 7);
        }

        void StartOneLightning() {
            if (!_isAnimated) {
                _activeLightning = _lightnings[Random.Range(0, _lightnings.Count)];
                _activeLightning.SetActive(true);
                Invoke("EndOneLightning", 2);
            }
        }

        void EndOneLightning() {
            // Example: an ambient strike starts at 5 s and an activation comes at 6 s. At 7 s this
            // call is skipped, and at 9 s SetAnimEnded turns every lightning off, including the
            // ambient one.
            if (!_isAnimated) {
                _activeLightning.SetActive(false);
            }
        }

        protected override void StartAnim() {
            _isAnimated = true;
            _lightnings.ForEach(a => a.SetActive(true));
            Invoke("SetAnimEnded", 3);
        }

        void SetAnimEnded() {
            _isAnimated = false;
            _lightnings.ForEach(a => a.SetActive(false));
        }
    }
}
