/*
 * New part that swaps the sprite sets on its BrokenPart_PanelPart child when a drag starts and
 * when it returns to its start position.
 */
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_NewPartSubstitution : Instrument_NewPart
    {
        private BrokenPart_PanelPart _cachedPanelPart;

        protected override void Start()
        {
            base.Start();
            // Looked up once in Start, and GetComponentInChildren also checks this object itself.
            _cachedPanelPart = this.GetComponentInChildren<BrokenPart_PanelPart>();
            this.SetColliderEnabledDelay(.1f);
        }

        protected override void NewPartStartDragEvent()
        {
            _cachedPanelPart.StartDrag();
        }

        protected override void NewPartEndDragEvent()
        {
            _cachedPanelPart.EndDrag();
        }
    }
}
