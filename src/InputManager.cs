/*
 * Wraps a generated input action set and turns its click, click-release and cursor-move callbacks
 * into plain C# events. The actions are built and wired in Awake but are only enabled once the
 * bootstrap reports a finalized level load, so none of these events fire before then.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class InputManager : Singleton<InputManager>
{
    public delegate void Vector2Handler(Vector2 value);

    public Vector2 CurrentCursorPosition { get; private set; }

    private PerfectLunchInputs _inputAction;

    public event CustomDelegates.VoidHandler Clicked;

    public event CustomDelegates.VoidHandler ClickCanceled;

    public event Vector2Handler CursorMoved;

    private PlayerInput _playerInput;

    protected override void Awake()
    {
        base.Awake();

        _inputAction = new PerfectLunchInputs();
        _inputAction.Player.Click.performed += PlayerInput_OnClickPerformed;
        _inputAction.Player.Click.canceled += PlayerInput_OnClickCanceled;
        _inputAction.Player.CursorMove.performed += PlayerInput_OnCursorMovePerformed;
    }

    private void Start()
    {
        BootstrapManager.Instance.LoadLevelFinalized += BootstrapManager_OnLoadLevelFinalized;
    }

    private void OnDestroy()
    {
        _inputAction.Dispose();
    }

    private void BootstrapManager_OnLoadLevelFinalized(LevelData level_data)
    {
        _inputAction.Enable();
    }

    private void PlayerInput_OnClickPerformed(InputAction.CallbackContext ctx)
    {
        Clicked?.Invoke();
    }

    private void PlayerInput_OnClickCanceled(InputAction.CallbackContext ctx)
    {
        ClickCanceled?.Invoke();
    }

    private void PlayerInput_OnCursorMovePerformed(InputAction.CallbackContext ctx)
    {
        // The stored value stays in screen pixels, while subscribers get the same point converted
        // through the main camera into world space.
        CurrentCursorPosition = ctx.ReadValue<Vector2>();

        CursorMoved?.Invoke(CameraManager.Instance.MainCamera.ScreenToWorldPoint(CurrentCursorPosition));
    }
}
