// Stand-in for the engine's Object: names, destroyed-as-null comparison, Instantiate (deep copy of serialized state), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool IsDestroyed;

        public string name
        {
            get => NameValue;
            set => NameValue = value;
        }

        internal virtual string NameValue
        {
            get => _name;
            set => _name = value;
        }

        private static bool IsNull(Object o) => o is null || o.IsDestroyed;

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => World.DestroyLater(obj);
        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject game_object = target as GameObject ?? (target as Component)?.gameObject;
            if (game_object != null)
                game_object.transform.root.gameObject.KeepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>(bool include_inactive = false) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject root in World.Roots.ToArray())
            {
                if (!root.InWorld)
                    continue;
                foreach (GameObject game_object in root.Walk(include_inactive))
                {
                    if (game_object is T as_t)
                        found.Add(as_t);
                    foreach (Component component in game_object.Components)
                        if (component is T t)
                            found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Clone(original, parent, null, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)NewInstance(original.GetType());
                CopySerialized(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root;
            World.Suspended++;
            try
            {
                root = CopyTree(source, parent, map);
                foreach (KeyValuePair<object, object> pair in map)
                    if (pair.Key is Component component && component is not Transform)
                        CopySerialized(component, pair.Value, map);
            }
            finally
            {
                World.Suspended--;
            }
            root.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation;
            }
            World.Activate(root);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            Transform from = source.transform;
            var copy = new GameObject(source.name, from.GetType()) { layer = source.layer };
            // A prefab asset's root comes out active, so its copy wakes when placed in the world.
            copy.ActiveSelf = source.IsPrefabRoot || source.ActiveSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = from.localPosition;
            copy.transform.localRotation = from.localRotation;
            copy.transform.localScale = from.localScale;
            if (from is RectTransform rect)
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            map[source] = copy;
            map[from] = copy.transform;
            foreach (Component component in source.Components)
                if (component is not Transform)
                    map[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in from.Children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static readonly Dictionary<Type, List<FieldInfo>> _serializedFields = new();

        private static List<FieldInfo> SerializedFields(Type type)
        {
            if (_serializedFields.TryGetValue(type, out List<FieldInfo> fields))
                return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        fields.Add(field);
            return _serializedFields[type] = fields;
        }

        internal static void CopySerialized(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
                field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        // References into the copied tree point at the copies; plain [Serializable] data is copied deeply.
        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object unity_object:
                    return map.TryGetValue(unity_object, out object mapped) ? mapped : unity_object;
                case Array array:
                    Array new_array = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        new_array.SetValue(CopyValue(array.GetValue(i), map), i);
                    return new_array;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && !type.IsEnum && type.Assembly != typeof(object).Assembly)
            {
                object copy = NewInstance(type);
                CopySerialized(value, copy, map);
                return copy;
            }
            // Any other reference type, such as a Dictionary, is handed to the copy as the same
            // object, so the original and the copy share it. Unity does not serialize such fields,
            // so its copy keeps what its own constructor and field initializers made.
            return value;
        }

        private static object NewInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }
    }
}
