using System.Collections.Generic;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Sound;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Pieces the level builders share. Art is left blank: a sprite is a tk2dSprite with no texture.
    /// </summary>
    public static class Parts
    {
        private const string BlankClipPath = "Audio/Blank";

        /// <summary>
        /// The distance between the pages of a scroll.
        /// </summary>
        public const float PageWidth = 10f;

        /// <summary>
        /// The orthographic size of the levels' cameras (a tablet's; the phone layout sets its own).
        /// </summary>
        public const float CameraSize = 7.68f;

        private static readonly List<GameObject> _roots = new List<GameObject>();

        /// <summary>
        /// A root object of the level being built. It stays inactive until Activate, so its scripts
        /// wake up only once every field is wired, as they do when the engine loads a saved level.
        /// </summary>
        public static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            _roots.Add(go);
            return go;
        }

        /// <summary>
        /// Activates the roots made since the last call, in the order they were made.
        /// </summary>
        public static void Activate()
        {
            var roots = new List<GameObject>(_roots);
            _roots.Clear();
            roots.ForEach(a => a.SetActive(true));
        }

        public static GameObject Child(Transform parent, string name)
        {
            return Wire.Child(parent, name, Vector3.zero);
        }

        public static tk2dSprite Sprite(Transform parent, string name)
        {
            return Child(parent, name).AddComponent<tk2dSprite>();
        }

        public static List<tk2dSprite> Sprites(Transform parent, string name, int count)
        {
            var sprites = new List<tk2dSprite>();
            for (int i = 1; i <= count; i++)
            {
                sprites.Add(Sprite(parent, name + i));
            }
            return sprites;
        }

        public static tk2dTextMesh Label(Transform parent, string name, string text)
        {
            var label = Child(parent, name).AddComponent<tk2dTextMesh>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A label that shows the text of a localization key.
        /// </summary>
        public static T LocalizedLabel<T>(Transform parent, string name, string key) where T : LocalizationLabel
        {
            var label = Label(parent, name, string.Empty);
            return label.gameObject.AddComponent<T>()
                .Set("_key", key)
                .Set("_labels", new List<tk2dTextMesh> { label });
        }

        /// <summary>
        /// Something a person taps: a box collider, a blank sprite and the script.
        /// </summary>
        public static T Button<T>(Transform parent, string name, Vector3 localPosition) where T : Component
        {
            var go = Wire.Child(parent, name, localPosition);
            go.AddComponent<BoxCollider>();
            go.AddComponent<tk2dSprite>();
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Makes a scroll draggable (a collider over its pages) and gives it a dot per page under
        /// dotsParent; the pages are the scroll's children, PageWidth apart.
        /// </summary>
        public static T Scroll<T>(T scroll, Transform dotsParent, int pageCount) where T : SoftClosingScroll
        {
            scroll.gameObject.AddComponent<BoxCollider>().size = new Vector3(PageWidth * pageCount * 2, 10, 1);
            var dots = new List<tk2dSprite>();
            for (int i = 0; i < pageCount; i++)
            {
                var dot = Wire.Child(dotsParent, "PageDot" + (i + 1), new Vector3((i - (pageCount - 1) / 2f) * 0.5f, -6.5f, 0));
                dots.Add(dot.AddComponent<tk2dSprite>());
            }
            return scroll.Set("_scrollPages", dots);
        }

        /// <summary>
        /// The camera's swipe of the room: it moves the room within the border, which it works out
        /// from the room's width (or takes as given where the level's script replaces that).
        /// </summary>
        public static T CameraSwype<T>(T swype, Transform room, float roomWidth, float scrollBorder) where T : AbstractCameraSwype
        {
            return swype.Set("_roomTransform", room)
                .Set("_roomWidth", roomWidth)
                .Set("_scrolBorderX", scrollBorder);
        }

        /// <summary>
        /// The level's camera: tagged MainCamera, orthographic, with a tk2dCamera.
        /// </summary>
        public static tk2dCamera MainCamera(GameObject go)
        {
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -10);
            var camera = go.AddComponent<tk2dCamera>();
            camera.CameraSettings.orthographicSize = CameraSize;
            go.GetComponent<Camera>().orthographic = true;
            return camera;
        }

        /// <summary>
        /// A root with the SceneSoundManager and the named sounds, each with two blank clips.
        /// </summary>
        public static SceneSoundManager Sounds(params string[] names)
        {
            var clip = Resources.Load(BlankClipPath) as AudioClip;
            var sounds = new List<SceneSound>();
            foreach (var name in names)
            {
                sounds.Add(new SceneSound
                {
                    Name = name,
                    Loop = name == "Fon_Music",
                    Clips = new List<AudioClip> { clip, clip }
                });
            }
            return Root("SceneSoundManager").AddComponent<SceneSoundManager>().Set("_sounds", sounds);
        }

        /// <summary>
        /// The battery counter (a CurrencyView without a collider): the object tagged "BatteryEndofPath" that earned batteries fly to.
        /// </summary>
        public static GameObject BatteryCounter(Transform parent, Vector3 localPosition)
        {
            var go = Wire.Child(parent, "Batteries", localPosition);
            go.tag = "BatteryEndofPath";
            go.AddComponent<tk2dSprite>();
            go.AddComponent<CurrencyView>().Set("_currencyLabel", Label(go.transform, "BatteriesCount", string.Empty));
            return go;
        }
    }
}
