/*
 * Idle state that starts the AFK animation handling, clears playerHit and waits for a click;
 * clicking the player starts DragState, and clicking a Button-tagged collider invokes its onEnter.
 */
using UnityEngine;

public class FreeState : BaseState
{
    /// <summary>
    /// Screen-space position, converted to world space only when a click arrives.
    /// </summary>
    private Vector2 _mousePosition;

    public FreeState(GameManager gameManager) : base(gameManager) { }

    public override void Enter()
    {
        AnimatorManager.instance.StartCorutineAFK();
        InputController.instance.onClickStarted += ClickedPlayer;
        InputController.instance.onMousePosition += MousePosition;
        gameManager.playerHit = null;
        AnimatorManager.instance.PlayIdle();
    }

    public override void Exit()
    {
        // Removes exactly the handlers that Enter added, so a state that has exited stops reacting
        // to input.
        InputController.instance.onClickStarted -= ClickedPlayer;
        InputController.instance.onMousePosition -= MousePosition;
    }

    public override void NextState()
    {      
    }

    public override void Update()
    {
        
    }

    void ClickedPlayer()
    {
        // OverlapPoint returns one collider at the cursor or null, and a click on empty space does
        // nothing.
        Collider2D clickedObj = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(_mousePosition));
        if (clickedObj == null)
        {
            return;
        }
        if (clickedObj.CompareTag("Player"))
        {
            gameManager.playerHit = clickedObj.gameObject;
            gameManager.ChangeState(new DragState(gameManager));
        }

        else if (clickedObj.CompareTag("Button"))
        {
            clickedObj.gameObject.GetComponent<ButtonScript>().onEnter?.Invoke();
        }
    }

    void MousePosition(Vector2 position)
    {
        _mousePosition = position;
    }
}
