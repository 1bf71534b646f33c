/*
 * Each frame copies the anchor's world x and y onto this object and keeps its own z, so the ring
 * follows the anchor on screen without changing depth.
 */
using UnityEngine;

namespace Assets.Scripts.Rooms.BathRoom {
    public class CurtainRingAnchor : MonoBehaviour {
        [SerializeField] Transform _anchor;
        Transform _cachedTransform;

        void Awake() {
            _cachedTransform = transform;
        }

        void Update() {
            _cachedTransform.position = new Vector3(_anchor.position.x, _anchor.position.y, _cachedTransform.position.z);
        }
    }
}
