/*
 * Flight state after a launch impulse. It plays the flying audio and animation, lets Button clicks
 * through, and hands over to LandState once the body's velocity is exactly zero.
 */
using UnityEngine;

public class LaunchState : BaseState
{
    private Rigidbody2D _rb;
    private Vector2 _mousePosition;

    public LaunchState(GameManager gameManager) : base(gameManager) { }

    public override void Enter()
    {
        AudioManager.instance.PlayFlying();
        _rb = gameManager.player.GetComponent<Rigidbody2D>();
        AnimatorManager.instance.PlayFlying();
        InputController.instance.onClickStarted += ClickedPlayer;
        InputController.instance.onMousePosition += MousePosition;
    }

    public override void Exit()
    {
        // The landing animation starts as soon as this state is left.
        AnimatorManager.instance.PlayLanding();
        InputController.instance.onClickStarted -= ClickedPlayer;
        InputController.instance.onMousePosition -= MousePosition;
    }

    public override void NextState()
    {
        
    }

    public override void Update()
    {
        // While currentPower is Magenta this check never passes, so the state holds until the form
        // changes; other forms need velocity to be exactly zero.
        if (_rb.linearVelocity == Vector2.zero && gameManager.player.currentPower != ColorType.Magenta)
        {

            gameManager.ChangeState(new LandState(gameManager));
        }
    }

        void ClickedPlayer()
    {
        Collider2D clickedObj = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(_mousePosition));
        if (clickedObj == null)
        {
            return;
        }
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
