using System;
using UnityEngine.InputSystem;

/// <summary>
/// Written by hand in the shape of the class the input system generates from an actions asset.
/// </summary>
public class PerfectLunchInputs : IDisposable
{
    public class PlayerActions
    {
        public InputAction Click { get; } = new(name: "Click", type: InputActionType.Button, binding: "<Mouse>/leftButton");

        public InputAction CursorMove { get; } = new(name: "CursorMove", type: InputActionType.Value, binding: "<Mouse>/position");
    }

    public PlayerActions Player { get; } = new();

    public void Enable()
    {
        Player.Click.Enable();
        Player.CursorMove.Enable();
    }

    public void Dispose()
    {
        Player.Click.Dispose();
        Player.CursorMove.Dispose();
    }
}
