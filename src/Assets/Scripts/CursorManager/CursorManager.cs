/*
 * Swaps the system cursor between a normal and a grab texture, both with their hotspot at the
 * top-left corner; the first instance becomes the static one.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    public static CursorManager instance;
    [SerializeField] Texture2D _normalCursor;
    [SerializeField] Texture2D _grabCursor;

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

    public void SetGrabCursor()
    {
        Cursor.SetCursor(_grabCursor, Vector2.zero, CursorMode.Auto);
    }

    public void SetNormalCursor()
    {
        Cursor.SetCursor(_normalCursor, Vector2.zero, CursorMode.Auto);
    }
}
