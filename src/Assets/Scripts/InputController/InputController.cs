/*
 * Singleton that turns the generated Gameplay action callbacks into plain C# events that other
 * scripts subscribe to. It runs at execution order -2, so instance is set before default-order
 * scripts look it up. OnEnable and OnDisable turn the actions on or off and attach or detach this
 * object as their callback target.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[DefaultExecutionOrder(-2)]
public class InputController : MonoBehaviour, InputSystem.IGameplayActions
{
    public static InputController instance;
    private InputSystem _inputSystem;
    public System.Action onPause;
    public System.Action onClickStarted;
    public System.Action onClickCanceled;
    public System.Action onRedInteraction;
    public System.Action onGreenInteraction;
    public System.Action onBlueInteraction;
    public System.Action<Vector2> onMousePosition;

    private void Awake()
    {
        _inputSystem = new InputSystem();

        // The first instance claims the singleton, and any later copy destroys its whole
        // GameObject.
        if (instance == null)
        {
            instance = this;
            return;
        }
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnEnable()
    {
        _inputSystem.Enable();
        _inputSystem.Gameplay.SetCallbacks(this);
    }

    private void OnDisable()
    {
        _inputSystem.Disable();
        _inputSystem.Gameplay.RemoveCallbacks(this);
    }

    public void OnMousePosition(InputAction.CallbackContext context)
    {
        onMousePosition?.Invoke(context.ReadValue<Vector2>());
    }

    public void OnLeftClick(InputAction.CallbackContext context)
    {
        // Press and release arrive as separate phases, so started and canceled each raise their
        // own event, and the performed phase is ignored.
        if (context.started)
        {
            onClickStarted?.Invoke();
        }
        if (context.canceled)
        {
            onClickCanceled?.Invoke();
        }
    }
    public void OnRGBColors(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            // The key is told apart by control name: a is red, s is green and d is blue, and any
            // other control in the binding raises nothing.
            if(context.control.name == "a")
            {
                onRedInteraction?.Invoke();
            }
            if (context.control.name == "s")
            {
                onGreenInteraction?.Invoke();
            }
            if (context.control.name == "d")
            {
                onBlueInteraction?.Invoke();
            }
        }
    }

    public void OnPause(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            onPause?.Invoke();
        }
    }
}
