// Stand-in for the engine's own part: the host API that the example and the tests use to play the engine.
//
// Host (static, namespace UnityEngine):
//   Step(delta_time = 1/60)        one frame: Time advances; pending Starts (in awake order); Physics.UpdateTriggers();
//                                  Update on active enabled behaviours; coroutines; tweens; deferred Destroys.
//   Run(seconds, delta_time)       steps frames until that much time has passed.
//   RegisterScene(name, builder)   SceneManager.LoadScene(name) destroys the world roots not kept by
//                                  DontDestroyOnLoad, then runs the builder. No message runs inside a builder;
//                                  afterwards Awake+OnEnable run for its active objects in creation order.
//   MakePrefab(game_object)        makes a root a prefab asset: never gets messages, survives scene loads, is
//                                  copied by Object.Instantiate. Build prefabs inside a builder (or inactive), so
//                                  they never wake before being marked.
//   SetSerialized(target, member, value)  sets a field or an auto-property's backing field (any access level).
//   MoveMouse / SetMouseButton / SetKey   feed the input stand-in ("f1", "ctrl", "alt", "shift"...).
//   QuitRequested, LastOpenedUrl   set by Application.Quit() / Application.OpenURL(url).
//   Errors                         every Debug.LogError message in order.
//   Reset()                        drops the whole world (prefabs and DontDestroyOnLoad objects too, no messages),
//                                  scene builders, time, errors and the state of every stand-in module; PlayerPrefs
//                                  then live in a fresh temporary data folder, and the previous reset's one is deleted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<string> _errors = new();
        private static string _dataFolder;

        public static bool QuitRequested { get; internal set; }
        public static string LastOpenedUrl => Application.LastOpenedUrl;
        public static IReadOnlyList<string> Errors => _errors;

        public static void Step(float delta_time = 1f / 60f)
        {
            World.Frame++;
            Time.Now += delta_time;
            Time.deltaTime = delta_time;
            Time.unscaledDeltaTime = delta_time;
            World.RunStarts();
            Physics.UpdateTriggers();
            World.RunUpdates();
            Coroutine.Tick();
            DG.Tweening.TweenManager.Update(delta_time, delta_time);
            World.FlushDestroys();
        }

        public static void Run(float seconds, float delta_time = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / delta_time - 1e-4);
            for (int i = 0; i < frames; i++)
                Step(delta_time);
        }

        public static void RegisterScene(string name, Action builder) => SceneManager.Builders[name] = builder;

        public static void MakePrefab(GameObject game_object)
        {
            game_object.transform.SetParent(null, false);
            game_object.IsPrefabRoot = true;
        }

        public static void SetSerialized(object target, string member, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo field = type.GetField(member, flags) ?? type.GetField($"<{member}>k__BackingField", flags);
                if (field is null)
                    continue;
                if (value is IConvertible && !field.FieldType.IsInstanceOfType(value))
                    value = field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
                field.SetValue(target, value);
                return;
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static void MoveMouse(Vector2 screen_position) => InputSystem.InputState.MoveMouse(screen_position);
        public static void SetMouseButton(bool is_down) => InputSystem.InputState.SetMouseButton(is_down);
        public static void SetKey(string key_name, bool is_down) => InputSystem.InputState.SetKey(key_name, is_down);

        public static void Reset()
        {
            World.Reset();
            SceneManager.Builders.Clear();
            Time.Now = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Random.Seed(0);
            _errors.Clear();
            QuitRequested = false;
            Application.LastOpenedUrl = null;
            InputSystem.InputState.Reset();
            DG.Tweening.TweenManager.Reset();
            I2.Loc.LocalizationManager.Reset();
            PlayerPrefs.Reset();
            if (_dataFolder != null && Directory.Exists(_dataFolder))
                Directory.Delete(_dataFolder, true);
            Application.persistentDataPath = _dataFolder = Directory.CreateTempSubdirectory("lunchbox-game-").FullName;
            QualitySettings.Reset();
            EventSystems.EventSystem.current = null;
        }

        internal static void RecordError(string message)
        {
            _errors.Add(message);
            Console.Out.WriteLine("ERROR: " + message);
        }

        // Calls the method on every enabled behaviour of the object that declares it (any access level).
        internal static void SendMessage(GameObject target, string method, object argument)
        {
            foreach (Component component in target.Components.ToArray())
                if (component is MonoBehaviour behaviour && behaviour.enabled && !behaviour.IsDestroyed)
                    World.Call(behaviour, method, argument);
        }
    }
}
