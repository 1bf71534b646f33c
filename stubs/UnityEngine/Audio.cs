// Stand-in for the engine (Unity 4 API, headless): AudioClip (length read from a WAV file) and
// AudioSource, which plays nothing but keeps its state on the simulated clock.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return frequency == 0 ? 0f : (float)samples / frequency; }
        }

        /// <summary>
        /// channels, _3D and stream are ignored in this stub; Unity keeps the channel count in
        /// AudioClip.channels.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            var clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.frequency = frequency;
            return clip;
        }

        // Reads the "fmt " and "data" chunks of a PCM WAV file.
        internal static AudioClip FromWav(byte[] data)
        {
            int rate = 44100;
            int blockAlign = 2;
            int dataSize = 0;
            int pos = 12;
            while (pos + 8 <= data.Length)
            {
                var id = Encoding.ASCII.GetString(data, pos, 4);
                int size = BitConverter.ToInt32(data, pos + 4);
                if (id == "fmt ")
                {
                    rate = BitConverter.ToInt32(data, pos + 12);
                    blockAlign = Math.Max((int)BitConverter.ToInt16(data, pos + 20), 1);
                }
                else if (id == "data")
                {
                    dataSize = Math.Min(size, data.Length - pos - 8);
                }
                pos += 8 + size + (size & 1);
            }
            return Create("clip", dataSize / blockAlign, 1, rate, false, false);
        }
    }

    public class AudioListener : Behaviour
    {
        static AudioListener()
        {
            volume = 1f;
        }

        public static float volume { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private double _startTime;
        private bool _playing;

        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// playOnAwake is only stored: this stub does not start the clip when the source wakes,
        /// whereas Unity plays the assigned clip on awake when it is true.
        /// </summary>
        public bool playOnAwake = true;
        public float volume = 1f;

        // Host's part: every clip passed to PlayOneShot, in order.
        public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get
            {
                if (!_playing || clip == null)
                {
                    return false;
                }
                return loop || EngineHost._time - _startTime < clip.length;
            }
        }

        public void Play()
        {
            _playing = clip != null;
            _startTime = EngineHost._time;
        }

        public void Stop()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayedOneShots.Add(clip);
        }
    }
}
