// Stand-in for the engine (Unity 4 API, headless): Input, fed by the host (EngineHost.Press,
// MoveTo, Release, PressKey). One finger doubles as the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static bool _held;
        internal static bool _pendingDown;
        internal static bool _downNow;
        internal static Vector3 _pointer;
        internal static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> _keysNow = new HashSet<KeyCode>();

        internal static void Clear()
        {
            _held = _pendingDown = _downNow = false;
            _pointer = Vector3.zero;
            _pendingKeys.Clear();
            _keysNow.Clear();
        }

        internal static void BeginFrame()
        {
            _downNow = _pendingDown;
            _pendingDown = false;
            _keysNow.Clear();
            _keysNow.UnionWith(_pendingKeys);
            _pendingKeys.Clear();
        }

        public static int touchCount
        {
            get { return _held ? 1 : 0; }
        }

        /// <summary>
        /// The index is ignored and the one pointer is always returned, even when touchCount is 0;
        /// Unity throws for an index out of range.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            var touch = new Touch();
            touch.position = _pointer;
            return touch;
        }

        public static Vector3 mousePosition
        {
            get { return _pointer; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _downNow;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysNow.Contains(key);
        }
    }
}
