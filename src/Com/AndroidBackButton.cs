using System;
using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Watches the Android back key (Escape) and raises OnClick when it goes down. No scene holds
    /// one: the first subscriber creates it through SingletonMonoBehaviour, and it is kept across
    /// level loads.
    /// </summary>
    public class AndroidBackButton : SingletonMonoBehaviour<AndroidBackButton>
    {
        private static Action _onClick = delegate { };

        /// <summary>
        /// Every subscriber is called; each one decides for itself whether the key is meant for it.
        /// </summary>
        public static event Action OnClick
        {
            add
            {
                // Reading Instance creates the watcher if there is none yet.
                var watcher = Instance;
                _onClick += value;
            }
            remove
            {
                _onClick -= value;
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _onClick();
            }
        }
    }
}
