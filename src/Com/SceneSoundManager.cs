/*
 * Plays named scene sounds through static methods that all work on the most recently awakened
 * instance. Awake builds a child object with a SceneSoundAudioSource for each serialized
 * SceneSound, and AddSound does the same for sounds added later. The play methods choose a clip
 * index, start that clip, and run a coroutine that clears IsPlayed after the clip's length. A
 * separate, lazily created "Voice" AudioSource plays localized clips looked up by key and returns
 * their length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Sound;
using SmartLocalization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Com
{
    public class SceneSoundManager : MonoBehaviour
    {
        /// <summary>
        /// Set in every Awake, so the latest manager wins. Every static method reads through it and
        /// needs an Awake to have run first.
        /// </summary>
        private static SceneSoundManager _instance;

        [SerializeField]
        private List<SceneSound> _sounds = new List<SceneSound>();

        private AudioSource _audioSource;

        private void Awake()
        {
            _instance = this;
            GlobalConsts.SoundStateUpdate();
            foreach (var sound in _sounds)
            {
                InitSound(sound);
            }
        }

        //-----------------------------------------------------
        //-----------Методы для работы со звуками--------------
        //-----------------------------------------------------

        public static void AddSound(SceneSound sound)
        {
            _instance._sounds.Add(sound);
            InitSound(sound);
        }
        //Метод инициализирует источник звука
        private static void InitSound(SceneSound sound)
        {
            // Each sound gets its own child object named after it, so sounds play independently
            // and are destroyed along with the manager.
            var gameObj = new GameObject();
            gameObj.transform.parent = _instance.transform;
            gameObj.name = sound.Name;
            sound.ScriptAudioSource = gameObj.AddComponent<SceneSoundAudioSource>();
            sound.ScriptAudioSource.Init(sound);
        }

        //Метод ищет звук по имени
        private static SceneSound FindSoundByName(string soundName)
        {
            // An unknown name yields null, and the public methods below then throw
            // NullReferenceException when they use it.
            return _instance._sounds.Find(a => a.Name == soundName);
        }

        //Метод обрабатыает всю логику запуска клипа
        private static void SoundPlay(SceneSound sound, int id)
        {
            // IsPlayed is set here and cleared by the SoundEnd coroutine after the clip's length.
            // It is tracked apart from the source's own playing flag. An earlier play's SoundEnd
            // is stopped, so it cannot clear the flag of this one.
            sound.IsPlayed = true;
            // The index must fall within Clips; an out-of-range ID makes the list indexer throw
            // ArgumentOutOfRangeException.
            sound.CurrentClipID = id;
            sound.ScriptAudioSource.Play(sound.Clips[sound.CurrentClipID]);
            if (sound.SoundEndRoutine != null)
                _instance.StopCoroutine(sound.SoundEndRoutine);
            sound.SoundEndRoutine = _instance.SoundEnd(sound);
            _instance.StartCoroutine(sound.SoundEndRoutine);
        }

        //Метод обрабатыает всю логику остановки
        private static void SoundStop(SceneSound sound)
        {
            // Stops the source at once; a SoundEnd coroutine still pending only sets IsPlayed to
            // false again when it finishes.
            sound.IsPlayed = false;
            sound.ScriptAudioSource.Stop();
        }

        //Метод, который задерживает снятие Played на сумму длины клипа
        private IEnumerator SoundEnd(SceneSound sound)
        {
            // WaitForSeconds follows scaled time, so with Time.timeScale at zero IsPlayed stays
            // true.
            yield return new WaitForSeconds(sound.Clips[sound.CurrentClipID].length);
            sound.IsPlayed = false;
        }

        //Метод запускает произвольный аудиоклип, соответствующий переданному имени
        public static void SoundPlay(string name)
        {
            SceneSound sound = FindSoundByName(name);
            // Replays the current clip without advancing the index.
            SoundPlay(sound, sound.CurrentClipID);
        }

        public static void SoundPlayWithID(string name, int ID)
        {
            SceneSound sound = FindSoundByName(name);
            SoundPlay(sound, ID);
        }

        //Метод запускает случайный аудиоклип, соответствующий переданному имени
        public static void SoundPlayRandom(string name)
        {
            SceneSound sound = FindSoundByName(name);
            // Integer Random.Range excludes its upper bound: with 3 clips it returns 0, 1 or 2.
            // With no clips it returns 0, and the indexing in SoundPlay then throws.
            SoundPlay(sound, Random.Range(0, sound.Clips.Count));
        }

        //Метод запускает следующий аудиоклип, соответствующий переданному имени
        public static void SoundPlayNext(string name)
        {
            SceneSound sound = FindSoundByName(name);
            // Wraps around: with 3 clips and CurrentClipID 2, the index becomes 3, resets to 0,
            // and clip 0 plays.
            sound.CurrentClipID++;
            if (sound.CurrentClipID >= sound.Clips.Count)
                sound.CurrentClipID = 0;
            SoundPlay(sound, sound.CurrentClipID);
        }

        //Метод выполняет остановку проигрывания аудиоклипа
        public static void SoundStop(string name)
        {
            SceneSound sound = FindSoundByName(name);
            SoundStop(sound);
        }

        //Метод возвращает длину проигрываемого клипа
        public static float GetCurrentClipLength(string name)
        {
            SceneSound sound = FindSoundByName(name);
            return sound.Clips[sound.CurrentClipID].length;
        }

        //Метод возвращает True если клип проигрывается в данный момент
        public static bool IsPlayed(string name)
        {
            SceneSound sound = FindSoundByName(name);
            // Reads the coroutine-managed flag, not the AudioSource state, so it turns false after
            // one clip length even when the source loops.
            return sound.IsPlayed;
        }

        //-----------------------------------------------------
        //-----------Методы для работы с локализацией----------
        //-----------------------------------------------------

        public static float PlayLocalizableSound(string key)
        {
            // Returns the clip length in seconds, or 0 when the key is unknown or has no clip, so
            // the result can serve as a wait time either way.
            if (LanguageManager.Instance.HasKey(key))
            {
                var clipToPlay = LanguageManager.Instance.GetAudioClip(key);
                if (clipToPlay != null)
                {
                    // The voice source is created on first use and then reused. PlayOneShot lets
                    // overlapping voice lines mix instead of cutting each other off.
                    if (_instance._audioSource == null)
                    {
                        var gameObj = new GameObject("Voice");
                        gameObj.transform.parent = _instance.transform;
                        _instance._audioSource = gameObj.AddComponent<AudioSource>();
                    }
                    _instance._audioSource.PlayOneShot(clipToPlay);
                    return clipToPlay.length;
                }
            }
            return 0f;
        }

        public static float PlayLocalizableGameWrong()
        {
            var items = new[]
            {
                "Audio.Game.Wrong1", 
                "Audio.Game.Wrong2", 
                "Audio.Game.Wrong3"
            }
                .ToList();
            // Plays the key that GetRandomItem returns from these three and passes back its
            // length, or 0.
            return PlayLocalizableSound(items.GetRandomItem());
        }

        public static float PlayLocalizableGamePrise()
        {
            var items = new[]
            {
                "Audio.Game.Prise1", 
                "Audio.Game.Prise2", 
                "Audio.Game.Prise3",
                "Audio.Game.Prise4", 
                "Audio.Game.Prise5", 
                "Audio.Game.Prise6"
            }
                .ToList();
            return PlayLocalizableSound(items.GetRandomItem());
        }

        public static float PlayLocalizableRoomStart()
        {
            var items = new []
            {
                "Audio.Room.RoomStart1", 
                "Audio.Room.RoomStart2", 
                "Audio.Room.RoomStart3"
            }
                .ToList();
            return PlayLocalizableSound(items.GetRandomItem());
        }

        public static void StopLocalizableSound()
        {
            if (_instance._audioSource != null)
            {
                // Only the voice source is stopped; sounds started through SoundPlay keep playing.
                _instance._audioSource.Stop();
            }
        }
    }
}
