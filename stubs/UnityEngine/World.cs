// Stand-in for the engine's player loop internals: the world's roots, lifecycle messages and deferred destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> Roots = new(); // creation order, prefab roots included
        private static readonly List<MonoBehaviour> _awoken = new(); // awake order
        private static readonly List<MonoBehaviour> _startQueue = new();
        private static readonly List<Object> _pendingDestroy = new();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new();
        private static List<GameObject> _built; // objects created while a scene builder runs
        internal static int Suspended; // > 0: no messages (scene builder, Instantiate in progress)
        internal static int Frame;

        internal static void Created(GameObject game_object)
        {
            Roots.Add(game_object);
            _built?.Add(game_object);
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour && Suspended == 0 && behaviour.gameObject.InWorld
                && behaviour.gameObject.activeInHierarchy)
                Wake(behaviour);
        }

        internal static void ActivityChanged(GameObject game_object, bool was_active)
        {
            bool is_active = game_object.activeInHierarchy;
            if (!was_active && is_active)
                Activate(game_object);
            else if (was_active && !is_active)
                Deactivate(game_object);
        }

        internal static void EnabledChanged(MonoBehaviour behaviour)
        {
            if (Suspended > 0 || !behaviour.Awoken || !behaviour.gameObject.InWorld || !behaviour.gameObject.activeInHierarchy)
                return;
            if (behaviour.enabled)
                Wake(behaviour);
            else
                Disable(behaviour);
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.EnabledState)
                return;
            behaviour.EnabledState = false;
            Call(behaviour, "OnDisable");
        }

        // Awake (first time) then OnEnable, one behaviour at a time.
        private static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                _awoken.Add(behaviour);
                _startQueue.Add(behaviour);
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.EnabledState && !behaviour.IsDestroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.EnabledState = true;
                Call(behaviour, "OnEnable");
            }
        }

        private static void WakeComponents(GameObject game_object)
        {
            foreach (Component component in game_object.Components.ToArray())
            {
                if (!game_object.activeInHierarchy || !game_object.InWorld)
                    return;
                if (component is MonoBehaviour behaviour && !behaviour.IsDestroyed)
                    Wake(behaviour);
            }
        }

        internal static void Activate(GameObject game_object)
        {
            if (Suspended > 0 || !game_object.InWorld || !game_object.activeInHierarchy)
                return;
            WakeComponents(game_object);
            foreach (Transform child in game_object.transform.Children.ToArray())
                Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject game_object)
        {
            foreach (Component component in game_object.Components.ToArray())
                if (component is MonoBehaviour behaviour)
                {
                    Coroutine.StopAll(behaviour);
                    Disable(behaviour);
                }
            foreach (Transform child in game_object.transform.Children.ToArray())
                Deactivate(child.gameObject);
        }

        // No message runs inside the builder; afterwards every active object wakes in creation order.
        internal static void Build(Action builder)
        {
            List<GameObject> outer = _built;
            var built = new List<GameObject>();
            _built = built;
            Suspended++;
            try
            {
                builder();
            }
            finally
            {
                Suspended--;
                _built = outer;
            }
            if (Suspended > 0)
            {
                outer?.AddRange(built);
                return;
            }
            foreach (GameObject game_object in built)
                WakeComponents(game_object);
            foreach (GameObject root in Roots.ToArray())
                Activate(root);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in _startQueue.ToArray())
            {
                if (behaviour.IsDestroyed)
                {
                    _startQueue.Remove(behaviour);
                    continue;
                }
                if (!behaviour.enabled || !behaviour.gameObject.InWorld || !behaviour.gameObject.activeInHierarchy)
                    continue;
                _startQueue.Remove(behaviour);
                behaviour.Started = true;
                if (Call(behaviour, "Start") is System.Collections.IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
        }

        internal static void RunUpdates()
        {
            foreach (MonoBehaviour behaviour in _awoken.ToArray())
                if (behaviour.Started && !behaviour.IsDestroyed && behaviour.enabled && behaviour.gameObject.InWorld
                    && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
            _awoken.RemoveAll(behaviour => behaviour.IsDestroyed);
        }

        internal static void DestroyLater(Object target)
        {
            if (target != null && !_pendingDestroy.Contains(target))
                _pendingDestroy.Add(target);
        }

        internal static void FlushDestroys()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object[] batch = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object target in batch)
                    DestroyNow(target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null)
                return;
            switch (target)
            {
                case GameObject game_object:
                    TearDown(game_object);
                    if (game_object.IsDestroyed)
                        return;
                    Transform transform = game_object.transform;
                    if (transform.ParentRef is null)
                        Roots.Remove(game_object);
                    else
                        transform.ParentRef.Children.Remove(transform);
                    MarkDestroyed(game_object);
                    break;
                case Transform:
                    Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject.");
                    break;
                case Component component:
                    if (component is MonoBehaviour behaviour)
                        Farewell(behaviour);
                    component.gameObject.Components.Remove(component);
                    component.IsDestroyed = true;
                    break;
                // Other objects are only marked destroyed and get no message here, while Unity
                // sends OnDisable and OnDestroy to a destroyed ScriptableObject.
                default:
                    target.IsDestroyed = true;
                    break;
            }
        }

        private static void Farewell(MonoBehaviour behaviour)
        {
            Coroutine.StopAll(behaviour);
            Disable(behaviour);
            if (behaviour.Awoken)
            {
                behaviour.Awoken = false;
                Call(behaviour, "OnDestroy");
            }
        }

        private static void TearDown(GameObject game_object)
        {
            foreach (Component component in game_object.Components.ToArray())
                if (component is MonoBehaviour behaviour)
                    Farewell(behaviour);
            foreach (Transform child in game_object.transform.Children.ToArray())
                TearDown(child.gameObject);
        }

        private static void MarkDestroyed(GameObject game_object)
        {
            game_object.IsDestroyed = true;
            foreach (Component component in game_object.Components)
                component.IsDestroyed = true;
            foreach (Transform child in game_object.transform.Children)
                MarkDestroyed(child.gameObject);
        }

        // Drops everything without messages.
        internal static void Reset()
        {
            foreach (GameObject root in Roots)
                MarkDestroyed(root);
            Roots.Clear();
            _awoken.Clear();
            _startQueue.Clear();
            _pendingDestroy.Clear();
            _built = null;
            Suspended = 0;
            Frame = 0;
            Coroutine.Reset();
        }

        // Finds the most derived declaration of a message at any access level; errors are logged, as the engine does.
        internal static object Call(MonoBehaviour target, string method, params object[] arguments)
        {
            MethodInfo info = FindMethod(target.GetType(), method, arguments.Length);
            if (info is null)
                return null;
            try
            {
                return info.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException?.ToString(), target);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string method, int parameter_count)
        {
            if (_methods.TryGetValue((type, method, parameter_count), out MethodInfo found))
                return found;
            for (Type t = type; found is null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo info in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (info.Name == method && info.GetParameters().Length == parameter_count)
                        found = info;
            return _methods[(type, method, parameter_count)] = found;
        }
    }
}
