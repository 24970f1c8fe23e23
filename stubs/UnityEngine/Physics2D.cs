// Stand-in for Unity's 2D physics: axis-aligned boxes, gravity, impulses, collision and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum RigidbodyType2D { Dynamic, Static }
public enum ForceMode2D { Impulse }

public class PhysicsMaterial2D : Object { }

public class Collision2D
{
    public GameObject gameObject;
}

public class Rigidbody2D : Component
{
    public Vector2 linearVelocity;
    public float mass = 1, gravityScale = 1;
    public RigidbodyType2D bodyType;
    public float linearVelocityX { get => linearVelocity.x; set => linearVelocity.x = value; }
    public void AddForce(Vector2 force, ForceMode2D mode) => linearVelocity += force / mass;
}

public abstract class Collider2D : Component
{
    public bool isTrigger;
    public PhysicsMaterial2D sharedMaterial;
    internal abstract Vector2 half { get; }

    // Touching edges do not overlap.
    internal bool Overlaps(Vector2 at, Collider2D other) =>
        Mathf.Abs(at.x - other.transform.position.x) < half.x + other.half.x && Mathf.Abs(at.y - other.transform.position.y) < half.y + other.half.y;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new(1, 1);
    internal override Vector2 half => size / 2;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    /// <summary>
    /// A circle is tested as its bounding square here, unlike Unity, which uses the true circle.
    /// </summary>
    internal override Vector2 half => new(radius, radius);
}

public static class Physics2D
{
    public static Vector2 gravity = new(0, -9.81f);
    internal static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static Collider2D OverlapPoint(Vector2 point) => Engine.Active<Collider2D>().FirstOrDefault(c =>
        Mathf.Abs(point.x - c.transform.position.x) <= c.half.x && Mathf.Abs(point.y - c.transform.position.y) <= c.half.y);

    // A dynamic body falls and moves; where it would overlap a solid collider it stays, and stops.
    internal static void Step(float dt)
    {
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var rb in Engine.Active<Rigidbody2D>())
        {
            if (rb == null || rb.bodyType != RigidbodyType2D.Dynamic) continue;
            rb.linearVelocity += gravity * (rb.gravityScale * dt);
            Vector2 next = (Vector2)rb.transform.position + rb.linearVelocity * dt;
            var self = rb.GetComponent<Collider2D>();
            var others = self == null || self.isTrigger ? new Collider2D[0] : Engine.Active<Collider2D>().Where(c => c != self).ToArray();
            var solids = others.Where(c => !c.isTrigger && self.Overlaps(next, c)).ToArray();
            // Any solid overlap keeps the body in place and zeroes its whole velocity, unlike
            // Unity, which resolves the contact and lets the body slide.
            if (solids.Length == 0) rb.transform.position = next;
            else rb.linearVelocity = Vector2.zero;
            foreach (var c in solids) Contact(now, self, c, "OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject }, new Collision2D { gameObject = self.gameObject });
            foreach (var c in others.Where(c => c.isTrigger && self.Overlaps(rb.transform.position, c))) Contact(now, self, c, "OnTriggerEnter2D", c, self);
        }
        contacts = now;
    }

    // Messages both sides once, when the contact begins.
    static void Contact(HashSet<(Collider2D, Collider2D)> now, Collider2D self, Collider2D other, string message, object toSelf, object toOther)
    {
        now.Add((self, other));
        // Only enter messages exist here, whereas Unity also sends Stay and Exit messages.
        if (contacts.Contains((self, other))) return;
        foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, message, toSelf);
        foreach (var m in other.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, message, toOther);
    }
}
