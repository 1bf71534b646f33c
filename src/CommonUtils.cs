/*
 * Coroutines that wait for a delay and then fade tk2d sprites or text meshes from one color to
 * another over a given time. The caller runs them with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonUtils : MonoBehaviour
{
    public static IEnumerator LerpSpriteColor(List<tk2dSprite> sprites, float time, Color startColor, Color endColor, float delay)
    {
        yield return new WaitForSeconds(delay);

        float elapsedTime = 0f;
        while (elapsedTime < time)
        {
            // The blend factor elapsedTime/time stays below 1 inside the loop: for a time of 0.5
            // at 60 fps, the color moves about 1/30 each frame. The final assignment after the
            // loop sets the exact end color, and a time of 0 or less jumps straight to it.
            sprites.ForEach(a => a.color = Color.Lerp(startColor, endColor, elapsedTime / time));

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        sprites.ForEach(a => a.color = endColor);
    }

    public static IEnumerator LerpSpriteColor(List<tk2dTextMesh> labels, float time, Color startColor, Color endColor, float delay)
    {
        yield return new WaitForSeconds(delay);

        float elapsedTime = 0f;
        while (elapsedTime < time)
        {
            labels.ForEach(a => a.color = Color.Lerp(startColor, endColor, elapsedTime / time));

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        labels.ForEach(a => a.color = endColor);
    }
}
