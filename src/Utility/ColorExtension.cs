/*
 * Color helpers. WithA copies a color with a new alpha, and GetVector3 drops the alpha so rgb can
 * be measured as a vector, as the lightning fade does when it checks the magnitude.
 */
using UnityEngine;

namespace Assets.Scripts.Utility
{
    public static class ColorExtension
    {
        public static Color WithA(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        public static Vector3 GetVector3(this Color color)
        {
            return new Vector3(color.r, color.g, color.b);
        }
    }
}
