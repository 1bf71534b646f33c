/*
 * Controls an achievement window that fades in its sprites, background and label, and closes when
 * pressed. Init hides the sprites by setting their alpha to zero and stores the close callback.
 * Pressing the window fades the background out, fires the Hide animation trigger, and after 0.34
 * seconds calls the callback and destroys the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts.Com.Achives
{
    public class AchiveShow : AbstractButton
    {
        [SerializeField] 
        private Color _showColor = new Color(1, 1, 1, 1);
        [SerializeField]
        private Color _hideColor = new Color(1, 1, 1, 0);
        [SerializeField] 
        private Color _showFonColor = new Color(1, 1, 1, 0.5f);

        private List<tk2dSprite> _achiveSprites;
        [SerializeField] 
        private tk2dSprite _bigBG;
        [SerializeField] 
        private tk2dTextMesh _label;
        private Action _onCloseAchiveEvent;

        public string Init(AchievementData achive, Action onCloseAchiveEvent)
        {
            var textAchive = "AchiveRecived";

            _achiveSprites = GetComponentsInChildren<tk2dSprite>().Where(a => a != _bigBG).ToList();
            // Only alpha is set to zero and each sprite's rgb is kept, so a later fade starts from
            // invisible. The big background is excluded from this list.
            _achiveSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, 0));

            _onCloseAchiveEvent = onCloseAchiveEvent;

            return textAchive;
        }

    

        private void SetMedal(GameObject medal, int spriteID)
        {
            medal.renderer.enabled = true;
            medal.GetComponent<tk2dSprite>().SetSprite(spriteID);
        }

        /// <summary>
        /// Runs three 0.2 second fades at the same time: content sprites fade to opaque, the big
        /// background fades only to its show color (half alpha by default), and the label fades to
        /// opaque.
        /// </summary>
        private void TweenAlphaShow()
        {
            StartCoroutine(CommonUtils.LerpSpriteColor(_achiveSprites, 0.2f, _hideColor, _showColor, 0));

            var lstb = new List<tk2dSprite>();

            lstb.Add(_bigBG);

            StartCoroutine(CommonUtils.LerpSpriteColor(lstb, 0.2f, _hideColor, _showFonColor, 0));


            var lstl = new List<tk2dTextMesh>();

            lstl.Add(_label);

            StartCoroutine(CommonUtils.LerpSpriteColor(lstl, 0.2f, _hideColor, _showColor, 0));
        }

        /// <summary>
        /// The 0.34 second background fade matches the wait in DestoryAchiveWindow, so the window
        /// is destroyed just as the fade ends.
        /// </summary>
        protected override void ButtonPressed()
        {
            var lst = new List<tk2dSprite>();

            lst.Add(_bigBG);


            StartCoroutine(CommonUtils.LerpSpriteColor(lst, 0.34f, _showFonColor, _hideColor, 0));


           
           GetComponent<Animator>().SetTrigger("Hide");
           StartCoroutine(DestoryAchiveWindow());
            
        }

        private IEnumerator DestoryAchiveWindow()
        {
            yield return new WaitForSeconds(0.34f);

            // The callback runs before Destroy, so the caller can react while the window object
            // still exists.
            if (_onCloseAchiveEvent != null) _onCloseAchiveEvent();
 
            Destroy(gameObject);
        }

       
    }
}
