/*
 * Sprite button driven by Unity's mouse messages: hovering shows higlightedColor, pressing shows
 * pressedColor and fires onEnter, releasing returns to the highlight, and leaving restores
 * normalColor.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonScript : MonoBehaviour
{
    [SerializeField] Color normalColor;
    public Color higlightedColor;
    public Color pressedColor;

    SpriteRenderer _renderer;
    public UnityEvent onEnter;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown()
    {
        _renderer.color = pressedColor;
        onEnter?.Invoke();
    }
    private void OnMouseEnter()
    {
        _renderer.color = higlightedColor;
    }
    private void OnMouseExit()
    {
        _renderer.color = normalColor;
    }
    private void OnMouseUp()
    {
        _renderer.color = higlightedColor;
    }
}
