/*
 * Sets the player's colour form from GameManager's three channel flags. CheckForChange maps the
 * flags to a ColorType, SearchColor finds the matching ColorPlayer asset, and ChangeForColor swaps
 * the visible child, the collider and the rigidbody settings. The Activate and Deactivate calls
 * then arm at most one power. FixedUpdate reads the power flags for magenta flight, and
 * OnCollisionEnter2D reads them for red walls and cyan blocks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class Player : MonoBehaviour
{
    [SerializeField] List<ColorPlayer> _colorsPlayer;

    /// <summary>
    /// Minimum upward speed enforced on each physics step while flying.
    /// </summary>
    [SerializeField]private float _velocityMagenta;

    private Rigidbody2D _rb;
    private CircleCollider2D _collider;

    public ColorType currentPower;
    
    private bool _canBreakRedWall;
    private bool _canFly;
    private bool _canMoveBlocks;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _collider = GetComponent<CircleCollider2D>();
    }

    void Start()
    {
        CheckForChange();
    }

    void FixedUpdate()
    {
        if (_canFly)
        {
            // Any motion whose vertical speed is at or below _velocityMagenta is raised to that
            // value; with _velocityMagenta at 2, a velocity of (3, -5) becomes (3, 2). A body at
            // rest is left alone.
            if (_rb.linearVelocity.y <= _velocityMagenta && _rb.linearVelocity != Vector2.zero)
            {
                _rb.linearVelocity = new Vector2(_rb.linearVelocityX, _velocityMagenta);
                
            }
        }
    }

    public void CheckForChange()
    {
        bool red = GameManager.instance.isRedOn;
        bool green = GameManager.instance.isGreenOn;
        bool blu = GameManager.instance.isBlueOn;

        // Each of the eight flag combinations picks one colour: red and blue give Magenta, red and
        // green give Yellow, green and blue give Cyan, all three (the final else) give White, and
        // none gives Black.
        if (!red && !green && !blu)
        {
            SearchColor(ColorType.Black);
            DeactivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();

        }
        else if (red && !green && !blu)
        {
            SearchColor(ColorType.Red);
            // Activate runs after SearchColor so it sees the updated currentPower; if no asset
            // matched, currentPower keeps its old value and the power stays off.
            ActivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();
        }
        else if (!red && green && !blu)
        {
            SearchColor(ColorType.Green);
            DeactivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();

        }
        else if (!red && !green && blu)
        {
            SearchColor(ColorType.Blue);
            DeactivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();

        }
        else if (red && !green && blu)
        {
            SearchColor(ColorType.Magenta);
            DeactivateRedPower();
            ActivateMagentaPower();
            DeactivateCyanPower();

        }
        else if (red && green && !blu)
        {
            SearchColor(ColorType.Yellow);
            DeactivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();

        }
        else if (!red && green && blu)
        {
            SearchColor(ColorType.Cyan);
            DeactivateRedPower();
            DeactivateMagentaPower();
            ActivateCyanPower();

        }
        else
        {
            SearchColor(ColorType.White);
            DeactivateRedPower();
            DeactivateMagentaPower();
            DeactivateCyanPower();

        }
    }

    private void SearchColor(ColorType colorType)
    {
        if(_colorsPlayer.Count == 0) { return; }
        for (int i = 0; i < _colorsPlayer.Count; i++)
        {
            // Every entry whose type matches is applied in list order, so with duplicates the last
            // one wins, and no match leaves the player unchanged.
            if (_colorsPlayer[i].type == colorType)
            {
                ChangeForColor(_colorsPlayer[i]);
            }
        }
    }
    void ChangeForColor(ColorPlayer colorPlayer)
    {
        ActivateChildren(colorPlayer);

        currentPower = colorPlayer.type;

        // currentPower is set just above, so ResetPowers re-arms the new colour's power, but only
        // when velocity is exactly zero.
        if (_rb.linearVelocity == Vector2.zero)
            ResetPowers();

        if (colorPlayer.physicsMaterial != null)
        {
            _collider.sharedMaterial = colorPlayer.physicsMaterial;
        }

        // A hitbox of 0 keeps the current radius and a null material keeps the current one, while
        // mass and gravity scale are always overwritten.
        if (colorPlayer.hitbox != 0)
        {
            _collider.radius = colorPlayer.hitbox;
        }

        _rb.mass = colorPlayer.weight;

        _rb.gravityScale = colorPlayer.gravity;
    }

    void ActivateChildren(ColorPlayer colorPlayer)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform child = gameObject.transform.GetChild(i);

            // Children named ENV stay as they are, and every other child is hidden before the
            // chosen form is shown.
            if (child.name == "ENV")
                continue;

            child.gameObject.SetActive(false);
        }
        // Transform.Find searches the children by name, so the player needs a child named like
        // colorPlayer.child; the child that is shown is handed to AnimatorManager.
        Transform activeChild = gameObject.transform.Find(colorPlayer.child.name);
        activeChild.gameObject.SetActive(true);
        AnimatorManager.instance.GetChildAnim(activeChild.gameObject);


    }

    public void ActivateRedPower()
    {
        // The flag is set and then cleared unless currentPower is Red, so it is true only in red
        // form; the Magenta and Cyan methods follow the same rule.
        _canBreakRedWall = true;
        if(currentPower != ColorType.Red)
        {
            _canBreakRedWall = false;
        }
    }

    void DeactivateRedPower()
    {
        _canBreakRedWall = false;
    }

    public void ActivateMagentaPower()
    {
        _canFly = true;
        if (currentPower != ColorType.Magenta)
        {
            _canFly = false;
        }
    }

    void DeactivateMagentaPower()
    {
        _canFly = false;
    }

    public void ActivateCyanPower()
    {
        _canMoveBlocks = true;
        if(currentPower != ColorType.Cyan)
        {
            _canMoveBlocks = false;
        }
    }

    void DeactivateCyanPower()
    {
        _canMoveBlocks = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("RedWall") && _canBreakRedWall)
        {
            // A RedWall-tagged object must carry a RedWall component. Breaking one sets velocity
            // to (0, -1) and uses up the power until ResetPowers re-arms it.
            collision.gameObject.GetComponent<RedWall>().Destroy();

            _rb.linearVelocity = Vector2.down;
            _canBreakRedWall = false;
        }

        // Touching a CyanWall makes it dynamic in cyan form and static otherwise.
        if(collision.gameObject.CompareTag("CyanWall") && _canMoveBlocks)
        {
            collision.gameObject.GetComponent<CyanWall>().MoveObj();
        }
        else if (collision.gameObject.CompareTag("CyanWall") && !_canMoveBlocks)
        {
            collision.gameObject.GetComponent<CyanWall>().BlockObj();
        }

    }
    public void ResetPowers()
    {
        // Only Red, Magenta and Cyan have powers, so any other colour leaves the flags as they
        // are.
        switch (currentPower)
        {
            case ColorType.Red: //Red Power
                ActivateRedPower();
                break;

            case ColorType.Magenta: //Magenta Power
                ActivateMagentaPower();
                break;

            case ColorType.Cyan: //Cyan Power
                ActivateCyanPower();
                break;
        }
    }
}
