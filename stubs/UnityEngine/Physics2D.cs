/*
 * Stand-in for Unity's 2D physics (not Unity's code), done plainly: bodies move each step, with
 * gravity for dynamic ones; box colliders are axis-aligned world boxes. Overlaps with a trigger
 * send OnTriggerEnter2D, Stay2D and Exit2D; solid pairs push the dynamic body out, stop its motion
 * into the other and send OnCollisionEnter2D, Stay2D and Exit2D. Raycast finds the nearest box,
 * triggers and a box that the ray starts in included.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Bounds => (transform.position, transform.position);

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parent) { Rigidbody2D rb = t.GetComponent<Rigidbody2D>(); if (rb != null) return rb; }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// These bounds are always axis-aligned, so a rotated object keeps an unrotated box here.
        /// Unity's BoxCollider2D turns with the object's z rotation.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2;
                Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
                return (c - half, c + half);
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.01f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Collider2D, Collider2D), (bool trigger, ContactPoint2D[] points)> contacts = new();

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        internal static void Reset() { ignored.Clear(); contacts.Clear(); }

        static List<Collider2D> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Colliders())
            {
                var (min, max) = c.Bounds;
                float tMin = 0, tMax = distance;
                if (!Slab(origin.x, d.x, min.x, max.x, ref tMin, ref tMax) || !Slab(origin.y, d.y, min.y, max.y, ref tMin, ref tMax)) continue;
                if (tMin < bestT) { bestT = tMin; best = new RaycastHit2D { collider = c, point = origin + d * tMin }; }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tMin = Mathf.Max(tMin, t1);
            tMax = Mathf.Min(tMax, t2);
            return tMin <= tMax;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.Rotate(0, 0, rb.angularVelocity * dt);
            }

            var now = new Dictionary<(Collider2D, Collider2D), (bool, ContactPoint2D[])>();
            List<Collider2D> all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra is null && rb is null) || ra == rb || ignored.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && ra.bodyType == RigidbodyType2D.Dynamic, dynB = rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
                    if (!trigger && !dynA && !dynB) continue;
                    var (amin, amax) = a.Bounds;
                    var (bmin, bmax) = b.Bounds;
                    float ox = Mathf.Min(amax.x, bmax.x) - Mathf.Max(amin.x, bmin.x);
                    float oy = Mathf.Min(amax.y, bmax.y) - Mathf.Max(amin.y, bmin.y);
                    if (trigger ? ox <= 0 || oy <= 0 : ox < -Skin || oy < -Skin) continue;
                    if (trigger) { now[(a, b)] = (true, null); continue; }

                    // The normal points from b to a; the pair separates along the axis of least overlap.
                    bool alongX = ox < oy;
                    Vector2 normal = alongX ? new Vector2((amin.x + amax.x) >= (bmin.x + bmax.x) ? 1 : -1, 0)
                                            : new Vector2(0, (amin.y + amax.y) >= (bmin.y + bmax.y) ? 1 : -1);
                    float depth = Mathf.Max(alongX ? ox : oy, 0);
                    float shareA = dynA && dynB ? 0.5f : dynA ? 1 : 0;
                    Push(ra, normal, depth * shareA);
                    // Two dynamic bodies each take half of the push here, with no mass involved.
                    // Each one only loses its own speed into the other, with no momentum passed
                    // between them. Unity weighs both the separation and the change of velocity by
                    // each body's mass.
                    Push(rb, -normal, depth * (1 - shareA));
                    ContactPoint2D[] points = alongX
                        ? new[] { Contact(normal.x > 0 ? amin.x : amax.x, Mathf.Max(amin.y, bmin.y), normal), Contact(normal.x > 0 ? amin.x : amax.x, Mathf.Min(amax.y, bmax.y), normal) }
                        : new[] { Contact(Mathf.Max(amin.x, bmin.x), normal.y > 0 ? amin.y : amax.y, normal), Contact(Mathf.Min(amax.x, bmax.x), normal.y > 0 ? amin.y : amax.y, normal) };
                    now[(a, b)] = (false, points);
                }

            foreach (var pair in now)
            {
                string phase = contacts.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D";
                Notify(pair.Key, pair.Value, phase);
            }
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1 != null && pair.Key.Item2 != null) Notify(pair.Key, pair.Value, "Exit2D");
            contacts = now;
        }

        static ContactPoint2D Contact(float x, float y, Vector2 normal) => new ContactPoint2D { point = new Vector2(x, y), normal = normal };

        static void Push(Rigidbody2D body, Vector2 normal, float depth)
        {
            if (body == null || body.bodyType != RigidbodyType2D.Dynamic) return;
            body.transform.position += (Vector3)(normal * depth);
            float into = Vector2.Dot(body.velocity, normal);
            if (into < 0) body.velocity -= normal * into;
        }

        static void Notify((Collider2D a, Collider2D b) pair, (bool trigger, ContactPoint2D[] points) c, string phase)
        {
            if (c.trigger)
            {
                Engine.SendIfAny(pair.a.gameObject, "OnTrigger" + phase, pair.b);
                Engine.SendIfAny(pair.b.gameObject, "OnTrigger" + phase, pair.a);
                return;
            }
            Engine.SendIfAny(pair.a.gameObject, "OnCollision" + phase, new Collision2D { collider = pair.b, contacts = c.points });
            ContactPoint2D[] flipped = c.points.Select(p => new ContactPoint2D { point = p.point, normal = -p.normal }).ToArray();
            Engine.SendIfAny(pair.b.gameObject, "OnCollision" + phase, new Collision2D { collider = pair.a, contacts = flipped });
        }
    }
}
