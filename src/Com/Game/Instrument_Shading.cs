/*
 * Instrument for shading-type parts. While dragged over parts that accept it, it fades each such
 * part a step per frame through BrokenPart_SimpleShading.FadeStep, passing CompleteShading as the
 * callback. When the game controller reports no shading parts left for this instrument, or when
 * the drag is released, the instrument turns off its drag and collider and returns.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game.BrokenPart;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_Shading : Instrument
    {
        protected override void OnDragInstrumentAction(List<AbstractBrokenPart> brokenParts)
        {
            var needBrokenParts = brokenParts.Where(a => a.CompareInstrument(this._instrument)).ToList();

            if (needBrokenParts.Count > 0)
            {
                SetAnimatorState(ActionState);

                // Unlike Instrument, the sound starts only if it is not already playing, so it is
                // not restarted every frame.
                if (!SceneSoundManager.IsPlayed("Instruments"))
                {
                    SceneSoundManager.SoundPlayWithID("Instruments", InstrumentsSoundDictionary.GetSoundIdByInstrument(this._instrument));
                }

                needBrokenParts.ForEach(a =>
                {
                   ( a as BrokenPart_SimpleShading).FadeStep(this.CompleteShading);
                });
            }
            else
            {
                SceneSoundManager.SoundStop("Instruments");
            }
        }

        protected override void OnDragInstrumentNoAction()
        {
            if (base._isDrag)
            {
                SetAnimatorState(DragState);
                SceneSoundManager.SoundStop("Instruments");
            }
        }

        protected override void EndDrag()
        {
            // Runs on every release regardless of what was shaded, so within this class each drag
            // ends the instrument's use.
            base.SetDragEnable(false);
            base.collider.enabled = false;
            EndAction();
            this.MoveTweenObjToPos(Vector2.zero, true);
        }

        private void CompleteShading()
        {
			TutorialController.SetTutorialComplete();
            var gameController = FindObjectOfType<GameController>();

            // When no parts remain for this instrument, the drag ends early.
            if (gameController.GetShadingPartsCount(this._instrument) == 0)
            {
                this.MoveTweenObjToPos(Vector2.zero, true);
                EndDrag();
                SceneSoundManager.SoundStop("Instruments");
            }
        }
    }
}
