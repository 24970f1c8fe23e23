/*
 * Singleton that shows the active colour channels through a URP Volume's ChannelMixer and the
 * matching on-screen buttons. Each TurnOn method toggles by reading GameManager's flag for its
 * channel. When the flag is off, it enables the channel override, plays the channel's sound and
 * shows its button; when the flag is on, it reverses all three. TurnOff methods only disable, with
 * no sound. Button methods pass clicks to GameManager only while _isTVOn is true.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class RGBManager : MonoBehaviour
{
    public static RGBManager instance;
    [SerializeField] Volume _volume;

    [SerializeField] GameObject greenButton;
    [SerializeField] GameObject redButton;
    [SerializeField] GameObject blueButton;

    ChannelMixer _mixer;

    private void Awake()
    {
        // A second instance destroys its GameObject.
        if (instance == null)
        { // Singleton
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // The serialized _volume is replaced by the first Volume found in the scene.
        _volume = FindAnyObjectByType<Volume>();

    }
    private void Start()
    {
        // The Volume's profile must contain a ChannelMixer, which is marked active so the channel
        // overrides take effect.
        if (_volume.profile.TryGet(out ChannelMixer m))
        {
            _mixer = m;
            _mixer.active = true;
        }
    }

    public void TurnOnRed()
    {
        if (!GameManager.instance.isRedOn)
        {
            // Enabling overrideState makes the profile's own redOutRedIn value apply, and
            // disabling it falls back to the ChannelMixer default; the green and blue methods work
            // the same way.
            _mixer.redOutRedIn.overrideState = true;
            AudioManager.instance.PlayRed();
            redButton.SetActive(true);
            return;
        }
        if(GameManager.instance.isRedOn)
        {
            AudioManager.instance.PlayRed();
            _mixer.redOutRedIn.overrideState = false;
            redButton.SetActive(false);
            return;
        }
    }
    public void TurnOffRed()
    {
        _mixer.redOutRedIn.overrideState = false;
        redButton.SetActive(false);
    }
    public void TurnOnGreen()
    {
        if (!GameManager.instance.isGreenOn)
        {
            _mixer.greenOutGreenIn.overrideState = true;
            AudioManager.instance.PlayGreen();
            greenButton.SetActive(true);
            return;
        }
        if (GameManager.instance.isGreenOn)
        {
            _mixer.greenOutGreenIn.overrideState = false;
            AudioManager.instance.PlayGreen();
            greenButton.SetActive(false);
            return;
        }
    }
    public void TurnOffGreen()
    {
        _mixer.greenOutGreenIn.overrideState = false;
        greenButton.SetActive(false);
    }
    public void TurnOnBlue()
    {
        if (!GameManager.instance.isBlueOn)
        {
            _mixer.blueOutBlueIn.overrideState = true;
            AudioManager.instance.PlayBlue();
            blueButton.SetActive(true);
            return;
        }
        if (GameManager.instance.isBlueOn)
        {
            _mixer.blueOutBlueIn.overrideState = false;
            blueButton.SetActive(false);
            AudioManager.instance.PlayBlue();
            return;
        }
    }
    public void TurnOffBlue()
    {
        _mixer.blueOutBlueIn.overrideState = false;
        blueButton.SetActive(false);
    }
    public void ButtonRed()
    {
        if(GameManager.instance._isTVOn)
        {
            GameManager.instance.RedClicked();
        }
    }
    public void ButtonGreen()
    {
        if (GameManager.instance._isTVOn)
        {
            GameManager.instance.GreenClicked();
        }
    }
    public void ButtonBlu()
    {
        {
            if (GameManager.instance._isTVOn)
            {
                GameManager.instance.BlueClicked();
            }
        }
    }
    
}
