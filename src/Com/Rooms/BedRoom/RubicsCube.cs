/*
 * Recolors the cube at start and on each activation. Every front sprite takes a random color from
 * the front palette, and every back sprite one from the back palette, each chosen independently,
 * so colors can repeat.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.BedRoom {
    public class RubicsCube : InteractiveObject {
        [SerializeField] List<tk2dSprite> _frontSrites;
        [SerializeField] List<tk2dSprite> _backSrites;
        [SerializeField] List<Color> _frontSritesColors = new List<Color>();
        [SerializeField] List<Color> _backSritesColors = new List<Color>();

        void Start() {
            ChangeColors();
        }

        protected override void StartAnim() {
            ChangeColors();
        }

        void ChangeColors() {
            foreach (var sprite in _frontSrites) {
                // The integer Random.Range excludes its maximum, so indices run from 0 to Count-1.
                // A palette must not be empty while its sprite list has entries.
                sprite.color = _frontSritesColors[Random.Range(0, _frontSritesColors.Count)];
            }
            foreach (var sprite in _backSrites) {
                sprite.color = _backSritesColors[Random.Range(0, _backSritesColors.Count)];
            }
        }
    }
}
