/*
 * Instrument that follows the touch while dragged but neither times hovered parts nor acts on
 * release.
 */
using System.Collections.Generic;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_DragAndDrop : Instrument
    {
        protected override void OnDragInstrumentAction(List<AbstractBrokenPart> brokenParts)
        {
            
        }

        protected override void EndDrag()
        {
            
        }
    }
}
