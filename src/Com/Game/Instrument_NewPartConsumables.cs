/*
 * Consumable new part. Once dropped on a composite broken part, it reveals that part's sprites,
 * slides to the part's position plus _deltaPos, fades its own sprites out and destroys itself
 * after 2 seconds. Its cap renderer is hidden while dragged and shown at rest until the part is
 * used.
 */
using System.Collections.Generic;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_NewPartConsumables : Instrument_NewPartScaling
    {
        [SerializeField]
        private Vector3 _deltaPos;

        [SerializeField]
        private Renderer _cap;

        [SerializeField]
        private List<tk2dSprite> _selfSprites;

        private bool _isShowCap = true;

        /// <summary>
        /// This replaces the base placement entirely: no reparenting, no tutorial completion and no
        /// placed sound. The target must be a BrokenPart_Composite.
        /// </summary>
        protected override void NewPartAction(AbstractBrokenPart brokenPart)
        {
            // Clearing this first stops OnDragEvent from showing the cap again.
            _isShowCap = false;

            if (_cap != null)
            {
                _cap.enabled = false;
            }
            
            ((BrokenPart_Composite)brokenPart).ShowShowedSprites();

            // There is no islocal flag, so the target is a world position. CompletePartAction
            // still runs when the 0.2 s move completes, before the object is destroyed.
            iTween.MoveTo(
                this.gameObject,
                iTween.Hash(
                "position", brokenPart.transform.position + this._deltaPos,
                "time", .2f,
                "easetype", tweenEaseTypeOld.linear,
                "oncomplete", "CompletePartAction",
                "oncompleteparams", brokenPart));

            StartCoroutine(CommonUtils.LerpSpriteColor(_selfSprites, .5f, new Color(1,1,1,1), new Color(1,1,1,0), 1.3f));

            Destroy(this.gameObject, 2);
        }

        protected override void OnDragEvent(bool isStart)
        {
            if (_isShowCap && _cap != null)
            {
                _cap.enabled = !isStart;    
            }
        }
    }
}
