// Stand-in for the engine (Unity 4 API, headless): Input, fed by the host (EngineHost.Press,
// MoveTo, Release, PressKey). One finger doubles as the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool _held;
        internal static bool _pendingDown;
        internal static bool _pendingUp;
        internal static bool _downNow;
        internal static bool _upNow;
        internal static bool _moved;
        internal static Vector3 _pointer;
        internal static Vector3 _lastPointer;
        internal static Vector3 _frameDelta;
        internal static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> _keysNow = new HashSet<KeyCode>();

        internal static void Clear()
        {
            _held = _pendingDown = _pendingUp = _downNow = _upNow = _moved = false;
            _pointer = _lastPointer = _frameDelta = Vector3.zero;
            _pendingKeys.Clear();
            _keysNow.Clear();
        }

        internal static void BeginFrame()
        {
            _downNow = _pendingDown;
            _upNow = _pendingUp;
            _pendingDown = _pendingUp = false;
            _keysNow.Clear();
            _keysNow.UnionWith(_pendingKeys);
            _pendingKeys.Clear();
            _frameDelta = _downNow ? Vector3.zero : _pointer - _lastPointer;
            _lastPointer = _pointer;
            _moved = false;
        }

        public static int touchCount
        {
            get { return _held ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            var touch = new Touch();
            touch.position = _pointer;
            touch.deltaPosition = _frameDelta;
            touch.tapCount = 1;
            touch.phase = _downNow ? TouchPhase.Began : (_frameDelta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary);
            if (!_held)
            {
                touch.phase = TouchPhase.Ended;
            }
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

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _upNow;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysNow.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return _keysNow.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }
    }
}
