/*
 * Persists objects as indented JSON text files in an AppCache folder under Unity's persistent data
 * path. LoadJson and SaveJson both map a relative name to "<folder>/<name>.txt" and share one
 * settings object, so a file written by one is read back by the other under the same rules.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace Assets.Scripts.Com.Services
{
    public class CacheManager
    {
        private const string CacheFolderName = "AppCache";
        /// <summary>
        /// With TypeNameHandling.Auto, $type is written where the runtime type differs from the
        /// declared type, so polymorphic fields round-trip. Enums are stored as names, not numbers.
        /// </summary>
        private static JsonSerializerSettings defaultSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Converters =
            {
                new StringEnumConverter()
            }
        };

        public static string CacheFolderPath
        {
            get
            {
                string result = string.Format("{0}/{1}", Application.persistentDataPath, CacheFolderName);
                // Every access checks for the folder and creates it, so callers need not.
                if (!Directory.Exists(result))
                    Directory.CreateDirectory(result);
                return result;
            }
        }

        public static T LoadJson<T>(string pathToLoad)
        {
            string path = string.Format("{0}/{1}.txt", CacheFolderPath, pathToLoad);
            if (File.Exists(path))
            {
                var sr = new StreamReader(path);
                var fileContents = sr.ReadToEnd();
                sr.Close();
                return JsonConvert.DeserializeObject<T>(fileContents, defaultSettings);
            }
            // A missing file returns default(T): null for reference types, zero for value types.
            return default(T);
        }

        public static void SaveJson<T>(string pathToSave, T data)
        {
            string path = string.Format("{0}/{1}.txt", CacheFolderPath, pathToSave);
            // StreamWriter overwrites any existing file. Any subfolders in the name must already
            // exist.
            var sw = new StreamWriter(path);
            sw.Write(JsonConvert.SerializeObject(data, Formatting.Indented, defaultSettings));
            sw.Close();
        }
    }
}
