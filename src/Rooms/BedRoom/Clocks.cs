/*
 * Points the hour and minute hands at the device's local time. The rotations are recalculated only
 * when the hour or minute changes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Rooms.BedRoom {
    public class Clocks : MonoBehaviour {
        /// <summary>
        /// The minute hand moves 360/60 = 6 degrees per minute, and the hour hand 360/12 = 30
        /// degrees per hour.
        /// </summary>
        const float MinuteStep = 6;
        const float HourStep = 30;

        private int _nowHour;
        private int _nowMinute;
        [SerializeField] Transform _minutes;
        [SerializeField] Transform _hour;

        void Update() {
            SetRealTime();
        }

        private void SetRealTime() {
            if (_nowHour != DateTime.Now.Hour || _nowMinute != DateTime.Now.Minute) {
                _nowHour = DateTime.Now.Hour;
                _nowMinute = DateTime.Now.Minute;
                // Angles are subtracted from 360 so the hands turn clockwise. Example: 15:30 gives
                // 360 - 450 - 15 = -105, the same orientation as 255, which is exactly what 3:30
                // gives. This is why 24-hour values work.
                _hour.rotation = Quaternion.Euler(0, 0, 360 - HourStep * _nowHour - ArrowOffset(_nowMinute));
                _minutes.rotation = Quaternion.Euler(0, 0, 360 - MinuteStep * _nowMinute);
            }
        }

        private float ArrowOffset(float minutes) {
            return HourStep * minutes / 60;
        }
    }
}
