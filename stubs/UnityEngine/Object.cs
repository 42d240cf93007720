// A plain stand-in for the Unity engine: objects, components and behaviours, only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects register in Engine's scene and behaviour lists as they are made; Clone and the Find
    /// methods are how prefabs are copied in and looked up.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        //a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Rotation is ignored here, and only a GameObject original works: Unity also clones the
        /// GameObject of a component passed in and returns the copy's component, while here that
        /// cast throws.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Clone(position);
        }

        /// <summary>
        /// Destroys at once, unlike Unity, which waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                bool wasActive = go.active;
                foreach (Component c in go.components.ToArray())
                {
                    Engine.Remove(c, wasActive);
                }
                go.destroyed = true;
                Engine.scene.Remove(go);
            }
            else
            {
                Component c = (Component)obj;
                Engine.Remove(c, c.gameObject.active);
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            //there is only one scene
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly bool inScene;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        //prefabs are GameObjects kept out of the scene
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        internal bool active
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = active;
            activeSelf = value;
            if (wasActive && !active)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        Engine.Disable(b);
                        Engine.StopCoroutines(b);
                    }
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
            }
            return c;
        }

        //an active copy in the scene, each component copied field by field, pointed at the copy and woken anew
        internal GameObject Clone(Vector3 position)
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer };
            copy.transform.position = position;
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { [this] = copy, [transform] = copy.transform };
            foreach (Component c in components)
            {
                if (c != transform)
                {
                    Component k = (Component)c.Copy();
                    k.gameObject = copy;
                    map[c] = k;
                    copy.components.Add(k);
                }
            }
            foreach (Component k in copy.components)
            {
                for (Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(k) is Object o && map.TryGetValue(o, out Object mine))
                        {
                            f.SetValue(k, mine);
                        }
                    }
                }
                if (k is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    Engine.behaviours.Add(b);
                }
            }
            return copy;
        }

        //Find and the tag searches see only active objects in the scene
        public static GameObject Find(string name)
        {
            return Engine.scene.Find(g => g.active && g.name == name);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.Find(g => g.active && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.FindAll(g => g.active && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;

        public void SetParent(Transform p)
        {
            parent = p;
        }

        public void Rotate(Vector3 eulers)
        {
            //the text view draws no rotation
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        /// <summary>
        /// Writes to the console here; Unity's print goes to the log through Debug.Log.
        /// </summary>
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class YieldInstruction
    {
        internal float seconds;
    }

    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class HideInInspector : Attribute { }
}
