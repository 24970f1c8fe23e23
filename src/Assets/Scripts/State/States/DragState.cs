/*
 * Slingshot aiming state entered after the player is clicked. While the button is held, it tracks
 * the mouse in world space and draws a line from the player pointing away from the mouse. On
 * release it either applies an impulse and moves to LaunchState or returns to FreeState. Input
 * handlers are added in Enter and removed in Exit.
 */
using UnityEngine;

public class DragState : BaseState
{
    private Vector2 _mousePosition;
    private Vector2 _player2D;
    private Vector2 _distance;
    private LineRenderer _lr;

    public DragState(GameManager gameManager) : base(gameManager) { }

    public override void Enter()
    {
        CursorManager.instance.SetGrabCursor();
        AudioManager.instance.PlayThrow();
        AnimatorManager.instance.StopAFK();
        // Starting the mouse position at the player's position keeps the pull at zero until the
        // first mouse event arrives.
        _mousePosition = gameManager.playerHit.transform.position;
        _lr = gameManager.playerHit.GetComponent<LineRenderer>();

        InputController.instance.onMousePosition += MousePosition;
        InputController.instance.onClickCanceled += RealeseClick;

        ActivateLine();
        AnimatorManager.instance.PlayCharging();
    }

    public override void Exit()
    {
        CursorManager.instance.SetNormalCursor();
        _lr.enabled = false;
        InputController.instance.onMousePosition -= MousePosition;
        InputController.instance.onClickCanceled -= RealeseClick;
    }

    public override void NextState()
    {
    }

    public override void Update()
    {
        _player2D = new Vector2(gameManager.playerHit.transform.position.x, gameManager.playerHit.transform.position.y);
        // The pull points from the mouse to the player, so the shot goes opposite to the drag.
        _distance = _player2D - _mousePosition;
        
        // The drawn length is clamped between the two threshold magnitudes; with magnitudes of 1
        // and 5, a pull of 7 draws length 5 in full red, and a pull of 3 is coloured midway
        // between green and red.
        float maxPower = Mathf.Clamp(_distance.magnitude, gameManager.minDragThreshold.magnitude, gameManager.maxDragThreshold.magnitude);

        Vector2 grabPosition = _player2D + (_distance.normalized * maxPower);

        Vector3 firstpos = new Vector3(_player2D.x, _player2D.y, gameManager.playerHit.transform.position.z);
        Vector3 secondpos = new Vector3(grabPosition.x, grabPosition.y, gameManager.playerHit.transform.position.z);

        _lr.SetPosition(0, firstpos);
        _lr.SetPosition(1, secondpos);

        float lineValue = Mathf.InverseLerp(gameManager.minDragThreshold.magnitude, gameManager.maxDragThreshold.magnitude, maxPower);
        Color color = Color.Lerp(Color.green, Color.red, lineValue);

        _lr.startColor = color;
        _lr.endColor = color;
    }

    void RealeseClick()
    {
        float distanceX = Mathf.Abs(_distance.x);
        float distanceY = Mathf.Abs(_distance.y);
        float minDragX = Mathf.Abs(gameManager.minDragThreshold.x);
        float minDragY = Mathf.Abs(gameManager.minDragThreshold.y);

        // The shot launches if either axis reaches its minimum; otherwise the drag counts as
        // cancelled.
        if (distanceX >= minDragX ||  distanceY >= minDragY)
        {
            // InverseLerp clamps to the range 0 to 1, so a pull beyond the max threshold gives
            // maxForce, and force scales linearly between minForce and maxForce.
            float levelLaunch = Mathf.InverseLerp(gameManager.minDragThreshold.magnitude, gameManager.maxDragThreshold.magnitude, _distance.magnitude);
            float force = Mathf.Lerp(gameManager.minForce, gameManager.maxForce, levelLaunch);

            gameManager.playerHit.GetComponent<Rigidbody2D>().AddForce(_distance.normalized * force, ForceMode2D.Impulse);
            gameManager.ChangeState(new LaunchState(gameManager));
        }
        else
        {
            gameManager.ChangeState(new FreeState(gameManager));
        }
    }

    void MousePosition(Vector2 position)
    {
        _mousePosition = Camera.main.ScreenToWorldPoint(position);
    }

    void ActivateLine()
    {
        _lr.positionCount = 2;
        _lr.useWorldSpace = true;
        _lr.enabled = true;
    }
}
