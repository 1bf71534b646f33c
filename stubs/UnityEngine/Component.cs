// Stand-in for the engine (Unity 4 API, headless): Component and Behaviour.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        // Life cycle bookkeeping (kept here so Instantiate does not copy it).
        internal bool _awakened;
        internal bool _enableSent;
        internal bool _started;
        internal int _order;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject == null ? null : _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject == null ? base.name : _gameObject.name; }
            set
            {
                if (_gameObject != null)
                {
                    _gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return _gameObject.tag; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool CompareTag(string tagName)
        {
            return _gameObject.CompareTag(tagName);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>(false);
        }

    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (_gameObject != null)
                {
                    EngineHost.RefreshBehaviour(this);
                }
            }
        }
    }
}
