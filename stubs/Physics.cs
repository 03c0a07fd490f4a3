// Stand-in of the Unity engine's 2D physics: axis-aligned boxes, gravity, push-out, and the collision and
// trigger messages. No rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        /// <summary>Host-facing.</summary>
        public float mass = 1, gravityScale = 1;

        /// <summary>An impulse: the velocity changes by force over mass.</summary>
        public void AddForce(Vector3 force, ForceMode2D mode) => velocity += force * (1 / mass);
    }

    public class Collider2D : Component
    {
    }

    /// <summary>Host-facing: a box of size around the position plus offset; a trigger is not solid.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = new Vector3(1, 1), offset;
        public bool isTrigger;

        internal Vector3 Center => transform.position + offset;

        /// <summary>How far the two boxes reach into each other along x and y; negative is a gap.</summary>
        internal (float x, float y) Overlap(BoxCollider2D other)
        {
            Vector3 a = Center, b = other.Center;
            return ((size.x + other.size.x) / 2 - Math.Abs(a.x - b.x), (size.y + other.size.y) / 2 - Math.Abs(a.y - b.y));
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f, Touch = 1e-3f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Boxes() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).ToList();

        /// <summary>Every box of an active object that meets the circle; touching counts.</summary>
        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius) =>
            Boxes().Where(box =>
            {
                var c = box.Center;
                float dx = Math.Max(Math.Abs(point.x - c.x) - box.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - c.y) - box.size.y / 2, 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();

        internal static void Clear()
        {
            touching.Clear();
            overlapping.Clear();
        }

        internal static void Step(float dt)
        {
            var boxes = Boxes();
            foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity.y -= Gravity * body.gravityScale * dt;
                body.transform.position += body.velocity * dt;
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (var other in boxes.Where(o => !o.isTrigger && o.gameObject != body.gameObject))
                {
                    var (ox, oy) = own.Overlap(other);
                    if (ox <= 0 || oy <= 0) continue;
                    if (ox < oy)
                    {
                        body.transform.position += new Vector3(own.Center.x < other.Center.x ? -ox : ox, 0);
                        body.velocity.x = 0;
                        continue;
                    }
                    bool landed = own.Center.y > other.Center.y;
                    body.transform.position += new Vector3(0, landed ? oy : -oy);
                    body.velocity.y = 0;
                    if (landed) body.velocity.x = 0;
                }
            }

            var touchingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var overlappingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    var (ox, oy) = a.Overlap(b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (ox > 0 && oy > 0) overlappingNow.Add((a, b));
                    }
                    else if (ox >= -Touch && oy >= -Touch) touchingNow.Add((a, b));
                }
            foreach (var (a, b) in overlappingNow.Except(overlapping))
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touchingNow.Except(touching))
            {
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
            }
            foreach (var (a, b) in touching.Except(touchingNow))
            {
                Engine.Send(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                Engine.Send(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
            }
            touching = touchingNow;
            overlapping = overlappingNow;
        }
    }
}
