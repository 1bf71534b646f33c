using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Alpha of 2D Toolkit sprites and text meshes, at once or faded over time. A fade runs as a
    /// coroutine on the receiver; a new alpha change on the same receiver stops its running fade.
    /// </summary>
    public static class AlphaExtensions
    {
        private static readonly Dictionary<MonoBehaviour, IEnumerator> _fades = new Dictionary<MonoBehaviour, IEnumerator>();

        public static void SetAlpha(this tk2dSprite sprite, float alpha)
        {
            StopFade(sprite);
            sprite.color = WithAlpha(sprite.color, alpha);
        }

        public static void SetAlpha(this tk2dSprite sprite, float time, float alpha)
        {
            sprite.ChangeAlpha(time, sprite.color.a, alpha);
        }

        public static void ChangeAlpha(this tk2dSprite sprite, float time, float fromAlpha, float toAlpha)
        {
            StartFade(sprite, time, fromAlpha, toAlpha, a => sprite.color = WithAlpha(sprite.color, a));
        }

        public static void SetAlpha(this tk2dTextMesh label, float alpha)
        {
            StopFade(label);
            label.color = WithAlpha(label.color, alpha);
        }

        public static void SetAlpha(this tk2dTextMesh label, float time, float alpha)
        {
            StartFade(label, time, label.color.a, alpha, a => label.color = WithAlpha(label.color, a));
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        private static void StartFade(MonoBehaviour receiver, float time, float fromAlpha, float toAlpha, Action<float> setAlpha)
        {
            StopFade(receiver);

            // No time, or an inactive receiver that cannot run a coroutine: the end alpha at once.
            if (time <= 0f || !receiver.gameObject.activeInHierarchy)
            {
                setAlpha(toAlpha);
                return;
            }

            setAlpha(fromAlpha);
            var fade = Fade(receiver, time, fromAlpha, toAlpha, setAlpha);
            _fades[receiver] = fade;
            receiver.StartCoroutine(fade);
        }

        private static void StopFade(MonoBehaviour receiver)
        {
            IEnumerator fade;
            if (_fades.TryGetValue(receiver, out fade))
            {
                _fades.Remove(receiver);
                receiver.StopCoroutine(fade);
            }
        }

        private static IEnumerator Fade(MonoBehaviour receiver, float time, float fromAlpha, float toAlpha, Action<float> setAlpha)
        {
            var elapsed = 0f;
            while (elapsed < time)
            {
                yield return null;
                elapsed += Time.deltaTime;
                setAlpha(Mathf.Lerp(fromAlpha, toAlpha, elapsed / time));
            }
            _fades.Remove(receiver);
        }
    }
}
