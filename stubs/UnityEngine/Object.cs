// Stand-in for the engine (Unity 4 API, headless): the base of every engine object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;

        internal bool _destroyed;
        internal int _id = ++_nextId;
        private string _name = string.Empty;

        public virtual string name
        {
            // A destroyed object still returns its name here, whereas Unity throws when a
            // destroyed object's properties are read.
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        #region Unity's null

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        // Two references compare by identity; against null a destroyed object counts as null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null))
            {
                return IsNull(b);
            }
            if (ReferenceEquals(b, null))
            {
                return IsNull(a);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (ReferenceEquals(o, null) && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        #endregion

        #region Static API

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            EngineHost.DestroyNow(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject;
            var c = target as Component;
            if (c != null)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject._dontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            return EngineHost.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Instantiate(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineHost.Instantiate(original, null, null);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (var c in go._components)
                {
                    if (type.IsInstanceOfType(c) && !c._destroyed)
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        #endregion
    }
}
