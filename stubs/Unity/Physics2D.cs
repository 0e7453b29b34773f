// Stand-in for the Unity engine, written for this project: 2D physics with boxes, bodies,
// contacts, triggers and casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force, Impulse
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = FreezePositionX | FreezePositionY,
        FreezeAll = FreezePosition | FreezeRotation
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// The world box: centre and half size, scaled by the absolute localScale, rotation ignored.
        /// </summary>
        internal (Vector2 center, Vector2 half) Box()
        {
            var box = (BoxCollider2D)this;
            // Only this object's own localScale counts, so a parent's scale leaves the box
            // unchanged. Unity uses the collider's full world scale and rotation.
            var scale = new Vector2(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
            return ((Vector2)(transform.position + Vector3.Scale(box.offset, scale)), (Vector2)Vector3.Scale(box.size, scale) / 2);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    /// <summary>
    /// A body of mass 1 moved each fixed step by its velocity, gravity and forces.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;
        Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += f / mass;
            }
            else
            {
                force += f;
            }
        }

        internal void Step(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                velocity.x = 0;
            }
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                velocity.y = 0;
            }
            transform.position += (Vector3)(velocity * dt);
        }

        /// <summary>
        /// Pushes the body out of a solid box along the shallower axis and stops it on that axis.
        /// </summary>
        internal void PushOut(Collider2D own, Collider2D other)
        {
            var (a, ha) = own.Box();
            var (b, hb) = other.Box();
            float dx = ha.x + hb.x - Math.Abs(a.x - b.x), dy = ha.y + hb.y - Math.Abs(a.y - b.y);
            if (dx < dy)
            {
                transform.position += new Vector3(a.x < b.x ? -dx : dx, 0);
                velocity.x = 0;
            }
            else
            {
                transform.position += new Vector3(0, a.y < b.y ? -dy : dy);
                velocity.y = 0;
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            contacts.Clear();
            triggers.Clear();
        }

        /// <summary>
        /// One fixed step: bodies move, are pushed out of solid colliders, then contacts and
        /// triggers are reported to both objects.
        /// </summary>
        internal static void Step(float dt)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            var colliders = Colliders();
            foreach (var body in bodies)
            {
                body.Step(dt);
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in bodies)
            {
                foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && Overlap(own, c)))
                    {
                        body.PushOut(own, other);
                        touching.Add(Pair(own, other));
                    }
                }
            }
            var inside = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b)))
                {
                    if (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                    {
                        inside.Add(Pair(a, b));
                    }
                }
            }
            // Passing null for the exit message means OnCollisionExit2D is never sent in this
            // stub. Unity sends it when two colliders stop touching.
            Report(contacts, touching, "OnCollisionEnter2D", "OnCollisionStay2D", null);
            Report(triggers, inside, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D");
        }

        static Collider2D[] Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>();
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (ca, ha) = a.Box();
            var (cb, hb) = b.Box();
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        static void Report(HashSet<(Collider2D, Collider2D)> before, HashSet<(Collider2D, Collider2D)> now, string enter, string stay, string exit)
        {
            foreach (var pair in now)
            {
                if (!before.Contains(pair))
                {
                    Tell(pair, enter);
                }
                Tell(pair, stay);
            }
            foreach (var pair in before.Where(p => exit != null && !now.Contains(p)))
            {
                Tell(pair, exit);
            }
            before.Clear();
            before.UnionWith(now);
        }

        /// <summary>
        /// Each side hears of the other: a collider, or a Collision2D for contacts.
        /// </summary>
        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            bool collision = message.StartsWith("OnCollision");
            Host.SendMessage(pair.a.gameObject, message, collision ? new Collision2D { collider = pair.b } : pair.b);
            Host.SendMessage(pair.b.gameObject, message, collision ? new Collision2D { collider = pair.a } : pair.a);
        }

        /// <summary>
        /// Sweeps a box from origin along direction and returns the nearest collider on the mask's
        /// layers; one that overlaps the start is hit at distance 0.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle argument is ignored, so the swept box never turns. Unity rotates the cast
            // box by angle degrees.
            var hit = new RaycastHit2D { distance = float.MaxValue };
            Vector2 d = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var (center, half) = c.Box();
                half += size / 2;
                float enter = 0, leave = distance;
                if (Slab(origin.x, d.x, center.x, half.x, ref enter, ref leave) && Slab(origin.y, d.y, center.y, half.y, ref enter, ref leave) && enter < hit.distance)
                {
                    hit = new RaycastHit2D { collider = c, distance = enter };
                }
            }
            return hit;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return BoxCast(origin, Vector2.zero, 0, direction, distance, layerMask);
        }

        static bool Slab(float origin, float d, float center, float half, ref float enter, ref float leave)
        {
            if (Math.Abs(d) < 1e-8f)
            {
                return Math.Abs(origin - center) <= half;
            }
            float t1 = (center - half - origin) / d, t2 = (center + half - origin) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }
    }
}
