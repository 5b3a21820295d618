// Stand-in for the engine's GameObject: a named node holding components, active state and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        internal bool ActiveSelf = true;
        internal bool IsPrefabRoot;
        internal bool KeepOnLoad;

        public GameObject() : this("New Game Object") { }

        // A RectTransform in the list makes the node a UI node.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transform_type = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Component.Create(transform_type, this);
            Components.Add(transform);
            World.Created(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => ActiveSelf && (transform.ParentRef is null || transform.ParentRef.gameObject.activeInHierarchy);

        internal bool IsPrefab => transform.root.gameObject.IsPrefabRoot;
        internal bool InWorld => !IsDestroyed && !IsPrefab;

        public void SetActive(bool value)
        {
            if (ActiveSelf == value)
                return;
            bool was_active = activeInHierarchy;
            ActiveSelf = value;
            World.ActivityChanged(this, was_active);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform))
                    return transform;
                throw new NotSupportedException("Give the transform type to the GameObject constructor instead.");
            }
            // Only the first type named by each RequireComponent (m_Type0) is added here, while
            // Unity also adds the second and third required types.
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component component = Component.Create(type, this);
            Components.Add(component);
            World.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in Components)
                if (component is T t)
                    return t;
            return default;
        }

        public Component GetComponent(Type type) => Components.Find(type.IsInstanceOfType);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in Components)
                if (component is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool include_inactive = false)
        {
            var found = new List<T>();
            foreach (GameObject game_object in Walk(include_inactive))
                found.AddRange(game_object.GetComponents<T>());
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.ParentRef)
                if (t.gameObject.TryGetComponent(out T component))
                    return component;
            return default;
        }

        // Depth-first, children by sibling index; an inactive node hides its subtree unless asked.
        internal IEnumerable<GameObject> Walk(bool include_inactive)
        {
            if (!include_inactive && !activeInHierarchy)
                yield break;
            yield return this;
            foreach (Transform child in transform.Children.ToArray())
                foreach (GameObject game_object in child.gameObject.Walk(include_inactive))
                    yield return game_object;
        }
    }
}
