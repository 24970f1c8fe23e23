/*
 * Switches its Rigidbody2D between Dynamic, so the Player can push it, and Static, which also
 * stops this component's coroutines.
 */
using UnityEngine;

public class CyanWall : MonoBehaviour
{
    private Rigidbody2D _rb;

    private void Awake()
    {
        _rb = gameObject.GetComponent<Rigidbody2D>();
    }

    public void MoveObj()
    {
        _rb.bodyType = RigidbodyType2D.Dynamic;
    }

    public void BlockObj()
    {
        _rb.bodyType = RigidbodyType2D.Static;
        StopAllCoroutines();
    }

}
