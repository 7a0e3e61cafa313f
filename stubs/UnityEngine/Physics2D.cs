// Stand-in for the Unity engine's 2D physics (not the engine): rigidbodies moved each fixed step,
// overlapping collider boxes reported as collision messages. The only collision response: a
// falling body comes to rest on top of a collider that has no rigidbody.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CapsuleDirection2D { Vertical, Horizontal }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal virtual Vector2 BoxSize => size;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Tested as an axis-aligned square of side twice the radius, so boxes touching its corners
    /// count as contacts where Unity's circle would not.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 BoxSize => new Vector2(radius * 2, radius * 2);
    }

    /// <summary>
    /// Collides as its full size box in this stub: direction is ignored and the rounded ends are
    /// not shaped, unlike Unity's capsule.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
        public CapsuleDirection2D direction;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static void Reset() => touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>One fixed step: move bodies, then send Enter/Stay/Exit for overlapping pairs.</summary>
        internal static void Step()
        {
            foreach (Rigidbody2D rb in Engine.Find<Rigidbody2D>().ToList())
            {
                rb.velocity.y -= 9.81f * rb.gravityScale * Time.fixedDeltaTime;
                rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
            }
            List<Collider2D> all = Engine.Find<Collider2D>().Where(c => c.enabled).ToList();
            var boxes = all.Select(c => Box(c)).ToList();
            var bodies = all.Select(c => c.attachedRigidbody).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!Overlap(boxes[i], boxes[j])) continue;
                    var pair = (all[i], all[j]);
                    now.Add(pair);
                    string msg = touching.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Vector2 point = (boxes[i].center + boxes[j].center) / 2f;
                    Deliver(all[i], all[j], msg, point);
                    Deliver(all[j], all[i], msg, point);
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                Vector2 point = (Box(pair.Item1).center + Box(pair.Item2).center) / 2f;
                if (!pair.Item1.IsDead && !pair.Item2.IsDead)
                {
                    Deliver(pair.Item1, pair.Item2, "OnCollisionExit2D", point);
                    Deliver(pair.Item2, pair.Item1, "OnCollisionExit2D", point);
                }
            }
            touching = now;
            // A falling body stops and is lifted onto the highest top it overlaps among colliders with no rigidbody.
            var still = all.Where(c => c.enabled && !c.IsDead && c.attachedRigidbody == null).Select(Box).ToList();
            foreach (Rigidbody2D rb in Engine.Find<Rigidbody2D>().Where(b => b.gravityScale != 0 && b.velocity.y <= 0).ToList())
            {
                var lifts = Engine.Find<Collider2D>().Where(c => c.enabled && ReferenceEquals(c.attachedRigidbody, rb)).Select(Box)
                    .SelectMany(b => still.Where(g => Overlap(b, g)).Select(g => g.center.y + g.half.y - (b.center.y - b.half.y))).ToList();
                if (lifts.Count == 0) continue;
                rb.velocity.y = 0;
                rb.transform.position += new Vector3(0, lifts.Max(), 0);
            }
        }

        static (Vector2 center, Vector2 half) Box(Collider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            Vector2 size = c.BoxSize;
            Vector2 center = (Vector2)c.transform.position + new Vector2(c.offset.x * s.x, c.offset.y * s.y);
            return (center, new Vector2(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2));
        }

        static bool Overlap((Vector2 center, Vector2 half) a, (Vector2 center, Vector2 half) b) =>
            System.Math.Abs(a.center.x - b.center.x) <= a.half.x + b.half.x && System.Math.Abs(a.center.y - b.center.y) <= a.half.y + b.half.y;

        /// <summary>To the receiver's object and, when its rigidbody sits on another object, to that one too.</summary>
        static void Deliver(Collider2D self, Collider2D other, string msg, Vector2 point)
        {
            var col = new Collision2D { collider = other, otherCollider = self, contacts = new[] { new ContactPoint2D { point = point } } };
            Engine.SendToObject(self.gameObject, msg, col);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && !rb.IsDead) Engine.SendToObject(rb.gameObject, msg, col);
        }
    }
}
