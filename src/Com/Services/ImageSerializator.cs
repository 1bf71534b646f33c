using System.IO;
using UnityEngine;

namespace Assets.Scripts.Com.Services
{
    public class ImageSerializator
    {
        public static bool IsImageExists(string fileName)
        {
            string fullPath = GetImageFullPath(fileName);
            return File.Exists(fullPath);
        }

        public static void SaveImage(string fileName, Texture2D image, bool isReloaded)
        {
            string path = GetImageFullPath(fileName);

            // An existing file with isReloaded false is left as it is, even if the texture
            // differs.
            if (IsImageExists(fileName))
            {
                if (isReloaded)
                {
                    File.Delete(path); // Reload is unsaved image

                    var pngShot = image.EncodeToPNG();
                    File.WriteAllBytes(path, pngShot);
                }
                return; // Image is saved
            }

            var shot = image.EncodeToPNG();
            File.WriteAllBytes(path, shot);
        }

        public static string GetImagePathForLoad(string fileName)
        {
            return "file://" + GetImageFullPath(fileName);
        }

        public static Sprite LoadSpriteFromTexture(Texture2D image, float pixelPerMeter)
        {
            return Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f), pixelPerMeter);
        }

        private static string GetImageFullPath(string fileName)
        {
            return CacheManager.CacheFolderPath + "/" + fileName + ".png";
        }
    }
}
