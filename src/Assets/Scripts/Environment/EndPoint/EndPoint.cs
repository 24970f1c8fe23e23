/*
 * Ends the game the first time a Player-tagged object enters its trigger, and isActivated latches
 * so EndGame runs only once.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour
{
    private bool isActivated;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isActivated)
        {

            isActivated = true;
            GameManager.instance.EndGame();
        }

    }
}
