/*
 * Per-scene singleton base. The first instance to wake becomes the static Instance, later
 * duplicates destroy their game object and skip OnAwake, and subclasses hook in through OnAwake
 * and OnStart.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class SceneManager<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; private set; }
        
        void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject); return;
            }

            Instance = this as T;
            OnAwake();
        }

        void Start()
        {
            OnStart();
        }
        
        protected virtual void OnAwake() { }
        protected virtual void OnStart() { }
    }
}
