using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// The trash basket for the broken parts taken out in phase two. It is open only while a part
    /// is dragged out, and an item released within _dropRadius of it goes into it.
    /// </summary>
    public class TrashBasket_controller : MonoBehaviour
    {
        private static readonly Vector3 OpenScale = new Vector3(1.2f, 1.2f, 1f);
        private const float ScaleTime = .2f;

        [SerializeField]
        private float _dropRadius = 1.5f;

        private bool _isOpen;

        public void SetState(bool isOpen)
        {
            _isOpen = isOpen;
            LeanTween.scale(gameObject, isOpen ? OpenScale : Vector3.one, ScaleTime);
        }

        /// <summary>
        /// Only x and y count; a closed basket takes nothing.
        /// </summary>
        public bool IsItemInside(Vector3 position)
        {
            var distance = new Vector3(position.x - transform.position.x, position.y - transform.position.y, 0f);
            return _isOpen && distance.magnitude <= _dropRadius;
        }
    }
}
