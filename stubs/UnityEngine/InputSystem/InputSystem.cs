// Stand-in for the input system: the host sets keys, mouse position and left button; enabled actions bound to them fire.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        public bool isPressed { get; internal set; }
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new();

        public KeyControl f1Key { get; } = new();
        public KeyControl ctrlKey { get; } = new();
        public KeyControl altKey { get; } = new();
        public KeyControl shiftKey { get; } = new();
    }

    public class PlayerInput : MonoBehaviour
    {
    }

    public enum InputActionType { Value, Button }

    public class InputAction : IDisposable
    {
        public struct CallbackContext
        {
            internal object Value;

            public TValue ReadValue<TValue>() where TValue : struct => (TValue)Value;
        }

        public string name { get; }
        public InputActionType type { get; }
        public string binding { get; }
        public bool enabled => InputState.EnabledActions.Contains(this);

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            this.name = name;
            this.type = type;
            this.binding = binding;
        }

        // A disposed action stays off: a listener of a destroyed scene may still ask to enable it.
        private bool _isDisposed;
        public void Enable() { if (!enabled && !_isDisposed) InputState.EnabledActions.Add(this); }
        public void Disable() => InputState.EnabledActions.Remove(this);
        public void Dispose() { Disable(); _isDisposed = true; }

        internal void Perform(object value) => performed?.Invoke(new CallbackContext { Value = value });
        internal void Cancel(object value) => canceled?.Invoke(new CallbackContext { Value = value });
    }

    // Driven by Host.MoveMouse / SetMouseButton / SetKey / Reset.
    internal static class InputState
    {
        internal static readonly List<InputAction> EnabledActions = new();
        private static Vector2 _mousePosition;
        private static bool _mouseDown;

        internal static void MoveMouse(Vector2 position)
        {
            _mousePosition = position;
            foreach (var action in Bound("<Mouse>/position")) action.Perform(position);
        }

        internal static void SetMouseButton(bool is_down)
        {
            if (is_down == _mouseDown) return;
            _mouseDown = is_down;
            foreach (var action in Bound("<Mouse>/leftButton"))
            {
                if (is_down) action.Perform(1f);
                else action.Cancel(0f);
            }
        }

        internal static void SetKey(string name, bool is_down)
        {
            var keyboard = Keyboard.current;
            var key = name switch
            {
                "f1" => keyboard.f1Key,
                "ctrl" => keyboard.ctrlKey,
                "alt" => keyboard.altKey,
                "shift" => keyboard.shiftKey,
                _ => throw new ArgumentException($"Unknown key '{name}'"),
            };
            // Only the key state changes here: no action is performed or canceled for a key. In
            // the Input System, actions bound to a key fire when it is pressed or released.
            key.isPressed = is_down;
        }

        internal static void Reset()
        {
            foreach (var key in new[] { "f1", "ctrl", "alt", "shift" }) SetKey(key, false);
            _mousePosition = default;
            _mouseDown = false;
            EnabledActions.Clear();
        }

        // A copy, so handlers may enable or disable actions.
        private static List<InputAction> Bound(string binding) => EnabledActions.FindAll(a => a.binding == binding);
    }
}
