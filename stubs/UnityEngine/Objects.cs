// Stand-in of Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): a plain hierarchy kept in the loaded scene, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) { return aNull && bNull; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Gives just the name, unlike Unity, whose ToString adds the type in parentheses.
            return name;
        }

        /// <summary>Deep-copies a GameObject with its children and components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied in this stub: any other original makes the cast give
            // null and the call throw, whereas Unity also instantiates components and assets.
            GameObject copy = (original as GameObject).Copy(null);
            Engine.AwakeTree(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to
            // objects made this way.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) { return; }
            active = value;
            if (value) { Engine.AwakeTree(this); } else { Engine.StopInactiveCoroutines(); }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T t) { return t; }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Matches by exact name only, while Unity also accepts a slash-separated hierarchy
            // path.
            return Engine.Objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { active = active, tag = tag };
            copy.transform.SetParent(parent);
            copy.transform.position = transform.position;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) { continue; }
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                Engine.Added(cc);
            }
            foreach (Transform child in transform) { child.gameObject.Copy(copy.transform); }
            return copy;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; name = value.name; }
        }

        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>() where T : class
        {
            return owner.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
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

        internal override Component Clone()
        {
            MonoBehaviour m = (MonoBehaviour)base.Clone();
            m.awoken = false;
            m.started = false;
            return m;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) { routine.stopped = true; }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            (parentTransform != null ? parentTransform.children : Engine.Roots).Remove(this);
            parentTransform = newParent;
            (newParent != null ? newParent.children : Engine.Roots).Add(this);
            if (gameObject.activeInHierarchy) { Engine.AwakeTree(gameObject); } else { Engine.StopInactiveCoroutines(); }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>A child by name, or a path "a/b" of children below this one.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) { return null; }
            }
            return t;
        }

        List<Transform> Siblings { get { return parentTransform != null ? parentTransform.children : Engine.Roots; } }

        public int GetSiblingIndex()
        {
            return Siblings.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
