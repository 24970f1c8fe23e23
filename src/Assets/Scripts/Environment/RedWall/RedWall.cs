/*
 * Lets other code remove the wall by destroying its whole object.
 */
using UnityEngine;

public class RedWall : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
