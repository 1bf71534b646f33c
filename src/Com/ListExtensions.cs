using System.Collections.Generic;

namespace Assets.Scripts.Com
{
    public static class ListExtensions
    {
        /// <summary>
        /// A random element, or the type's default for an empty list.
        /// </summary>
        public static T GetRandomItem<T>(this List<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Takes a random element out of the list and returns it; the type's default for an empty
        /// list.
        /// </summary>
        public static T RemoveRandomItem<T>(this List<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            var index = UnityEngine.Random.Range(0, list.Count);
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }

        public static bool IsNullOrEmpty<T>(this List<T> list)
        {
            return list == null || list.Count == 0;
        }
    }
}
