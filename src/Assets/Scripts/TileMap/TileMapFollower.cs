/*
 * Each frame moves this object to the player's x at a fixed y of -0.584, and the Vector2
 * assignment sets z to 0.
 */
using UnityEngine;

[RequireComponent(typeof(Transform))]
public class TileMapFollower : MonoBehaviour
{
    [SerializeField] private GameObject _player;
    void Update()
    {
        gameObject.transform.position = new Vector2(_player.transform.position.x, -0.584f);
        
    }
}
