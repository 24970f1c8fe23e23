// Stand-in for Unity's Input System package: InputActions bound to control paths, fed by a simulated
// mouse and keyboard (Devices, the stand-in's own entry).
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem;

public enum InputActionPhase { Started, Performed, Canceled }

public class InputControl
{
    public string name;
}

public class InputAction
{
    internal static readonly List<InputAction> enabled = new();
    readonly List<string> _bindings = new();
    public readonly string name;
    public event Action<CallbackContext> started, performed, canceled;

    public InputAction(string name, string binding)
    {
        this.name = name;
        AddBinding(binding);
    }

    public void AddBinding(string path) => _bindings.Add(path);
    public void Enable() { if (!enabled.Contains(this)) enabled.Add(this); }
    public void Disable() => enabled.Remove(this);

    internal static void Trigger(string path, object value, params InputActionPhase[] phases)
    {
        var control = new InputControl { name = path[(path.IndexOf('/') + 1)..] };
        foreach (var a in enabled.ToArray())
            if (a._bindings.Contains(path))
                foreach (var p in phases)
                    (p == InputActionPhase.Started ? a.started : p == InputActionPhase.Performed ? a.performed : a.canceled)
                        ?.Invoke(new CallbackContext { phase = p, control = control, value = value });
    }

    public struct CallbackContext
    {
        public InputActionPhase phase;
        public InputControl control;
        internal object value;
        public bool started => phase == InputActionPhase.Started;
        public bool performed => phase == InputActionPhase.Performed;
        public bool canceled => phase == InputActionPhase.Canceled;
        /// <summary>
        /// A value of another type gives default here, unlike the Input System, which throws.
        /// </summary>
        public T ReadValue<T>() where T : struct => value is T v ? v : default;
    }
}

public static class Devices
{
    public static void MoveMouse(Vector2 screenPosition) => InputAction.Trigger("<Mouse>/position", screenPosition, InputActionPhase.Performed);
    public static void Press(string path) => InputAction.Trigger(path, 1f, InputActionPhase.Started, InputActionPhase.Performed);
    public static void Release(string path) => InputAction.Trigger(path, 0f, InputActionPhase.Canceled);
}
