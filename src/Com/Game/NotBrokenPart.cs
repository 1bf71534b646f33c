/*
 * Draggable part that is not broken. At rest only _panelGO is active, and once a drag starts only
 * _dragGO is active. The end of a drag does not switch back.
 */
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
    public class NotBrokenPart : AbstractDragItem
    {
        [SerializeField]
        private GameObject _panelGO;
        
        [SerializeField]
        private GameObject _dragGO;

        protected override void Awake()
        {
            base.Awake();
            base.SetDragEnable(true);
            this.SetConditionDrag(false);
        }

        protected override void StartDrag()
        {
            SetConditionDrag(true);
        }

        protected override void EndDrag()
        {
            
        }

        private void SetConditionDrag(bool state)
        {
            // The two objects are always set to opposite active states.
            this._panelGO.SetActive(!state);
            this._dragGO.SetActive(state);
        }
    }
}
