/*
 * After the base class writes its text, moves two star transforms to either side of it, symmetric
 * around the local origin, with their y and z unchanged.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class LocalizationLabelWithStars : LocalizationLabel
    {
        [SerializeField]
        private Transform _leftStar;
        [SerializeField]
        private Transform _rigthStar;

        protected override void SetLabel()
        {
            base.SetLabel();
            // Half the first label's estimated text width plus 0.5 units; a width of 4 gives
            // offset 2.5, so the stars sit at -2.5 and 2.5. Needs at least one label.
            float offset = _labels [0].GetEstimatedMeshBoundsForString (_labels [0].text).size.x / 2 + 0.5f;
            _leftStar.localPosition = new Vector3 (-offset, _leftStar.localPosition.y, _leftStar.localPosition.z);
            _rigthStar.localPosition = new Vector3 (offset, _rigthStar.localPosition.y, _rigthStar.localPosition.z);
        }
    }
}
