using UnityEngine;

namespace Assets.Scripts.Com.Sound
{
    public class SceneSoundAudioSource : MonoBehaviour
    {
        private AudioSource _source;

        [SerializeField]
        private bool _isPlaying;

        /// <summary>
        /// Adds a new AudioSource, so call this once per object. CurrentClipID must be a valid
        /// index into Clips.
        /// </summary>
        public void Init(SceneSound sound)
        {
            _source = gameObject.AddComponent<AudioSource>();
            _source.playOnAwake = sound.PlayOnAwake;
            _source.clip = sound.Clips[sound.CurrentClipID];
            _source.volume = sound.Volume;
            _source.loop = sound.Loop;
            if (sound.PlayOnAwake)
                Play(sound.Clips[sound.CurrentClipID]);
        }

        /// <summary>
        /// The same clip is not restarted while it plays; a different clip interrupts the current
        /// one.
        /// </summary>
        public void Play(AudioClip clip)
        {
            if (_source.clip == clip)
            {
                if (!_isPlaying)
                {
                    _isPlaying = true;
                    SoundStart(clip);
                }
            }
            else
            {
                _isPlaying = true;
                SoundStart(clip);
            }
        }

        private void SoundStart(AudioClip clip)
        {
            _source.clip = clip;
            _source.Play();
            _isPlaying = true;
            // Looping clips never end on their own, so only one-shot clips schedule the flag
            // reset, replacing the one of an earlier clip. Invoke finds SoundEnd by its name, so
            // renaming it breaks this.
            CancelInvoke("SoundEnd");
            if (!_source.loop)
                Invoke("SoundEnd", _source.clip.length);
        }

        private void SoundEnd()
        {
            _isPlaying = false;
        }

        public void Stop()
        {
            _source.Stop();
            _isPlaying = false;
        }
    }
}
