/*
 * Persistent singleton base. Instance finds an existing T in the scene or creates a "~"-prefixed
 * object for it. The first instance to wake survives scene loads, and later copies destroy
 * themselves. Once the kept instance is destroyed, Instance no longer recreates it. Subclasses put
 * setup in OnAwake and cleanup in OnReleaseResource.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        /// <summary>
        /// Static fields exist separately for each closed generic type, so every T has its own
        /// instance and flag.
        /// </summary>
        private static bool _isDestroyed = false;
        
        public static T Instance
        {
            get
            {
                if (_instance == null && !_isDestroyed)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        var go = new GameObject("~" + typeof(T).Name);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject); return;
            }

            _instance = this as T;
            DontDestroyOnLoad(gameObject);
            OnAwake();
        }

        void OnDestroy()
        {
            // A copy that destroyed itself in Awake leaves the instance and its resources alone.
            if (_instance != this)
            {
                return;
            }
            _isDestroyed = true;
            OnReleaseResource();
        }

        protected virtual void OnAwake() { }
        protected virtual void OnReleaseResource() { }
    }
}
