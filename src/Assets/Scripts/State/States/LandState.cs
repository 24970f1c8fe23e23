/*
 * Landing state after a flight. It plays the landing audio and animation, keeps Button clicks
 * working, and moves to FreeState once AnimatorManager reports isLanded or the body has fully
 * stopped.
 */
using UnityEngine;

public class LandState : BaseState
{
    private Rigidbody2D _rb;
    private Vector2 _mousePosition;

    public LandState(GameManager gameManager) : base(gameManager) { }

    public override void Enter()
    {
        AudioManager.instance.PlayLanding();
        _rb = gameManager.player.GetComponent<Rigidbody2D>();
        AnimatorManager.instance.PlayLanding();
        AnimatorManager.instance.StartCoroutineLand(0.2f);
        InputController.instance.onClickStarted += ClickedPlayer;
        InputController.instance.onMousePosition += MousePosition;
    }

    public override void Exit()
    {
        // Leaving re-arms the current colour's power, such as a red power spent on a wall during
        // flight.
        gameManager.player.ResetPowers();
        InputController.instance.onClickStarted -= ClickedPlayer;
        InputController.instance.onMousePosition -= MousePosition;
    }

    public override void NextState()
    {
    }

    public override void Update()
    {

        if (AnimatorManager.instance.isLanded || _rb.linearVelocity == Vector2.zero)
        {
            gameManager.ChangeState(new FreeState(gameManager));
        }

    }
    void ClickedPlayer()
    {
        Collider2D clickedObj = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(_mousePosition));
        if (clickedObj == null)
        {
            return;
        }
        // Only buttons respond here, and clicking the player does not start a new drag until
        // FreeState.
        if (clickedObj.CompareTag("Button"))
        {
            clickedObj.gameObject.GetComponent<ButtonScript>().onEnter?.Invoke();
        }
    }

    void MousePosition(Vector2 position)
    {
        _mousePosition = position;
    }
}
