/*
 * Plays a one-shot hint that shows its sprites, shrinks to 0.6 scale, moves to a fixed trash
 * basket position and then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class HelpTrashBasket : MonoBehaviour
    {
        public static float _showTimeDelay = 5f;
        private List<tk2dSprite> _sprites;
        private Vector2 TrashBasketCoords = new Vector2(1.38f, -4.73f);

        private void Start()
        {
            _sprites = GetComponentsInChildren<tk2dSprite>().ToList();
            StartCoroutine(ShowHand(0f));
        }

        /// <summary>
        /// Sprites stay hidden for startDelay (0 when called from Start). The whole run lasts
        /// startDelay plus 1.5 s, with Destroy coming 0.2 s after the 0.5 s move ends.
        /// </summary>
        private IEnumerator ShowHand(float startDelay)
        {
            _sprites.ForEach(a => a.renderer.enabled = false);
            yield return new WaitForSeconds(startDelay);
            _sprites.ForEach(a => a.renderer.enabled = true);
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(gameObject, 
                iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.3f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(gameObject,
                iTween.Hash("x", TrashBasketCoords.x, "y", TrashBasketCoords.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.7f);
            Destroy(gameObject);
        }
    }
}
