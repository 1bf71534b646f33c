/*
 * Serializable inspector settings for one named sound, plus runtime state kept on it by
 * SceneSoundManager: the created source component, the current clip index, the played flag and the
 * pending end coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Sound
{
    [System.Serializable]
    public class SceneSound
    {
        public string Name;
        public bool PlayOnAwake;
        public bool Loop;
        
        public float Volume = 1f;
        
        public List<AudioClip> Clips = new List<AudioClip>();

        public int CurrentClipID;

        [HideInInspector]
        public SceneSoundAudioSource ScriptAudioSource;

        [HideInInspector]
        public bool IsPlayed;

        [HideInInspector]
        public IEnumerator SoundEndRoutine;

        public bool IsOnlyRu;
    }
}
