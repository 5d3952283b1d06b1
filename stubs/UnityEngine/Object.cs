// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the
// script attributes, written for this project's scripts. It is not Unity and holds none of Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// This attribute has no effect in this stub; in Unity, adding a script that carries it also
    /// adds the required component.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Copies the name and the position only: the prefabs here have no components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, whereas Unity sets it on the clone.
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            return clone;
        }

        // Removes the object and its children from the level at once.
        public static void Destroy(GameObject obj)
        {
            // Unity delays actual destruction until after the current frame's Update loop.
            foreach (var o in Host.Scene.Where(o => o.IsUnder(obj)).ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                Host.Scene.Remove(o);
            }
            Host.Coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.Scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
            {
                Host.Coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
                return;
            }
            foreach (var o in Host.Scene.Where(o => o.IsUnder(this)).ToList())
            {
                o.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal bool IsUnder(GameObject root)
        {
            for (var t = transform; t is not null; t = t.parent)
            {
                if (ReferenceEquals(t.gameObject, root)) return true;
            }
            return false;
        }

        // Awake, once, for each component, when the object is first active in the hierarchy.
        private void Wake()
        {
            foreach (var c in components.ToList())
            {
                if (!activeInHierarchy || c.awoken) continue;
                c.awoken = true;
                // Only Awake is called here; Unity follows it with OnEnable and later Start.
                Host.Call(c, "Awake");
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Host's Send checks only activeInHierarchy, so a disabled MonoBehaviour still gets Update
        /// and FixedUpdate here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            var routine = new Coroutine { owner = this, name = methodName, body = (IEnumerator)Host.Call(this, methodName) };
            Host.Coroutines.Add(routine);
            Host.Resume(routine);
        }

        public void StopCoroutine(string methodName)
        {
            Host.Coroutines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.name == methodName);
        }
    }

    // No rotation: a child's world position follows its parent's position and scale.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        internal Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get
            {
                return parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            }
            set
            {
                if (parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }
    }
}
