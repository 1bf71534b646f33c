/*
 * Moves the star between the serialized waypoints. Start places it at a random waypoint. Each
 * activation picks a different random waypoint and moves the star there linearly over 1 s,
 * stopping any move that is still running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.BathRoom {
    public class MirrorStar : InteractiveObject {
        [SerializeField] List<Transform> _wps;
        Transform _currentWp;

        void Start() {
            _currentWp = GetRandomWp();
            transform.position = _currentWp.position;
        }

        Transform GetRandomWp() {
            // Excluding the current waypoint guarantees a new target, so with two waypoints the
            // star alternates between them. At Start _currentWp is null and every waypoint is a
            // candidate. StartAnim needs at least two waypoints, or tempList is empty.
            var tempList = _wps.Where(a => a != _currentWp).ToList();
            return tempList[Random.Range(0, tempList.Count)];
        }

        protected override void StartAnim() {
            _currentWp = GetRandomWp();

            iTween.Stop(gameObject);
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", _currentWp.position,
                "time", 1f,
                "easetype", iTween.EaseType.linear));
        }
    }
}
