/*
 * Runs the game through one current state object that is updated every frame, and handles the
 * colour toggles, the pause TV and the end of the game. Start needs the InputController and
 * RGBManager instances already set; it hooks their colour events and its own pause toggle, then
 * enters a FreeState. Each colour click calls RGBManager, flips that colour's flag and asks the
 * player to re-check its look.
 */
using UnityEngine;

// After Player.Start has given the ball its look.
[DefaultExecutionOrder(1)]
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Player player;
    public GameObject playerHit;

    public Vector2 minDragThreshold;
    public Vector2 maxDragThreshold;
    public float minForce;
    public float maxForce;

    public bool isRedOn;
    public bool isGreenOn;
    public bool isBlueOn;
    public bool _isTVOn;

    [SerializeField] TVEffect _tv;
    [SerializeField] GameObject _endScreen;

    private BaseState _currentState;

    private void Awake()
    {
        if (instance == null)
        { // Singleton
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        InputController.instance.onRedInteraction += RGBManager.instance.ButtonRed;
        InputController.instance.onGreenInteraction += RGBManager.instance.ButtonGreen;
        InputController.instance.onBlueInteraction += RGBManager.instance.ButtonBlu;
        InputController.instance.onPause += SwitchTV;
        ChangeState(new FreeState(this));
    }

    private void Update()
    {
        _currentState.Update();
    }

    public void ChangeState(BaseState newState)
    {
        // The state is null only on the first call from Start, and the old state exits before the
        // new one enters.
        _currentState?.Exit();
        _currentState = newState;
        _currentState.Enter();
    }

    void SwitchTV()
    {
        // Turning on shows the TV before freezing time, and turning off resumes time before hiding
        // it.
        _isTVOn = !_isTVOn;
        if (_isTVOn)
        {
            _tv.ActivateSelf();
            _tv.TimeFreeze();
        }
        else
        {
            _tv.ResumeTime();
            _tv.DeactivateSelf();
        }
    }

    public void RedClicked()
    {
        RGBManager.instance.TurnOnRed();
        isRedOn = !isRedOn;
        player.CheckForChange();
    }

    public void GreenClicked()
    {
        RGBManager.instance.TurnOnGreen();
        isGreenOn = !isGreenOn;
        player.CheckForChange();
    }

    public void BlueClicked()
    {
        RGBManager.instance.TurnOnBlue();
        isBlueOn = !isBlueOn;
        player.CheckForChange();
    }

    public void EndGame()
    {
        _endScreen.SetActive(true);
        TimeFreeze();
    }

    public void TimeFreeze()
    {
        // A scale of 0 makes the frame delta 0, which halts FixedUpdate, physics and timed waits
        // while Update keeps running.
        Time.timeScale = 0;
    }

    public void TimeRealease()
    {
        Time.timeScale = 1;
    }
}
