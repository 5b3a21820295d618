// Stand-in for the engine's Component: something attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>
        /// Set only around the one construction in Create, so a component made any other way gets a
        /// null owner.
        /// </summary>
        [ThreadStatic] private static GameObject _nextOwner;
        private readonly GameObject _gameObject;

        public Component()
        {
            _gameObject = _nextOwner;
            _nextOwner = null;
        }

        // The owner is known before the component's own field initializers and constructor run.
        internal static Component Create(Type type, GameObject owner)
        {
            _nextOwner = owner;
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                _nextOwner = null;
            }
        }

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        internal override string NameValue
        {
            get => _gameObject.name;
            set => _gameObject.name = value;
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool include_inactive = false) => _gameObject.GetComponentsInChildren<T>(include_inactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }
}
