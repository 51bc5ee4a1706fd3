// Stand-in for the Unity engine: objects, components and their hierarchy, only as far as the
// scripts in src/ and the example host use them. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a game object's whole hierarchy with its components; references into the copied
        /// hierarchy point at the copies. The copy joins the scene and is woken at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)(Object)original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            Engine.Activate(copy);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name. Unity's Instantiate adds "(Clone)" to the copied
            // root's name.
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copies[original] = copy;
            copies[original.components[0]] = copy.components[0];
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (RectTransform child in original.GetComponent<RectTransform>().children)
            {
                Copy(child.gameObject, copies).GetComponent<RectTransform>().SetParent(copy.GetComponent<RectTransform>());
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied unless marked NonSerialized. Unity copies only
                    // serialized ones, meaning public fields or fields marked SerializeField.
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), copies));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object reference && copies.TryGetValue(reference, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                {
                    copied.SetValue(Remap(copied.GetValue(i), copies), i);
                }
                return copied;
            }
            return value;
        }

        /// <summary>
        /// Takes a game object and its children out of the scene, with their coroutines and pending
        /// animation events.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Takes only game objects and removes them at once. Unity's Destroy also accepts
            // components and delays the destruction until after the current frame's update loop.
            GameObject gameObject = (GameObject)obj;
            gameObject.GetComponent<RectTransform>().SetParent(null);
            Engine.Remove(gameObject);
        }

        /// <summary>
        /// Components of that type on active scene objects, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        internal bool destroyed;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                RectTransform parent = GetComponent<RectTransform>().parent;
                return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public RectTransform transform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>
        /// Joins the scene at once; while the host builds the scene no message is sent.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(RectTransform));
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The object itself first, then its children depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (RectTransform child in GetComponent<RectTransform>().children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
            else if (!wasActive && activeInHierarchy)
            {
                Engine.Activate(this);
            }
        }

        /// <summary>
        /// Active scene objects only.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, null, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return Engine.StartCoroutine(this, methodName, (IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }
    }

    public class RectTransform : Component
    {
        [NonSerialized]
        public RectTransform parent;

        [NonSerialized]
        internal List<RectTransform> children = new List<RectTransform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Vector3 position
        {
            // A plain sum of local positions up the parent chain. Unity's world position also
            // applies each parent's rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public void SetParent(RectTransform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
    }
}
