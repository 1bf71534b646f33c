/*
 * Animates the end-of-game panel: it shows the currency count from the running GameController,
 * fades in the shadow and scales up the background. It then plays the end sound and reveals each
 * text in turn before scaling the remaining objects together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class GameEndScreen : MonoBehaviour
    {
        [SerializeField]
        private GameObject _bg;
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private tk2dTextMesh _currencyLabel;
        [SerializeField]
        private List<GameObject> _scalableObjs = new List<GameObject>();
        [SerializeField]
        private List<GameObject> _texts = new List<GameObject>();

        private void Start()
        {
            _currencyLabel.text = SceneManager<GameController>.Instance.CurrencyCount.ToString();
            StartCoroutine(GameEndScreenAnimation());
        }

        /// <summary>
        /// Texts start 0.2 s apart after a 0.1 s lead, so with three texts the scalable objects
        /// begin scaling at 0.7 s.
        /// </summary>
        private IEnumerator GameEndScreenAnimation()
        {
            _shadow.SetAlpha(0.5f, 0.5f);
            LeanTween.scale(_bg, Vector3.one, 0.3f);
            yield return new WaitForSeconds(0.1f);
            SceneSoundManager.PlayLocalizableSound("Audio.Game.End");
            for (int i = 0; i < _texts.Count; i++)
            {
                _texts[i].SetActive(true);
                LeanTween.scale(_texts[i], Vector3.one, 0.3f);
                yield return new WaitForSeconds(0.2f);
            }
            _scalableObjs.ForEach(a => LeanTween.scale(a, Vector3.one, 0.3f));
            yield return new WaitForSeconds(0.3f);
        }
    }
}
