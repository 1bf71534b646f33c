/*
 * Swaps between two sprite sets on one object: panel sprites are shown at rest and drag sprites
 * while it is dragged. Start makes both sets opaque and hides the drag set. StartDrag and EndDrag
 * then flip which set's renderers are enabled, with no fade in between.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class BrokenPart_PanelPart : MonoBehaviour
    {
        [SerializeField] 
        private List<tk2dSprite> _panelPartSprite = new List<tk2dSprite>();

        [SerializeField] 
        private List<tk2dSprite> _dragObjSprite = new List<tk2dSprite>();

        private float _substitutionTime = .05f;

        void Start()
        {
            // Alpha is forced to 1 on both sets so that toggling renderers alone decides what is
            // visible.
            _dragObjSprite.ForEach(a =>
            {
                a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
            });

            _panelPartSprite.ForEach(a =>
            {
                a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
            });

            _dragObjSprite.ForEach(a =>
            {
              a.renderer.enabled = false;
            });
        }

        public void StartDrag()
        {
            _panelPartSprite.ForEach(a =>
            {
                a.renderer.enabled = false;
            });

            _dragObjSprite.ForEach(a =>
            {
              a.renderer.enabled = true;
            });
        }

        public void EndDrag()
        {
            _panelPartSprite.ForEach(a =>
            {
                a.renderer.enabled = true;
            });

            _dragObjSprite.ForEach(a =>
            {
                a.renderer.enabled = false;
            });
        }
    }
}
