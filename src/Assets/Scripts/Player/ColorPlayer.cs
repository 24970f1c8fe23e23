/*
 * Asset holding one colour's player tuning; Player looks entries up by type and skips a null
 * material or a zero hitbox.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ColorPlayer", menuName = "Scriptable Objects/ColorPlayer")]
public class ColorPlayer : ScriptableObject
{
    public ColorType type;
    public PhysicsMaterial2D physicsMaterial;
    public float hitbox;
    public float weight;
    public float gravity;
    public GameObject child;
}
