// Stand-in for Unity's 2D physics (UnityEngine.Physics2D, Rigidbody2D, BoxCollider2D, Collision2D):
// gravity, push-out of solid boxes along the shallower axis, collision and trigger messages, and a
// point Raycast. Boxes are axis-aligned: rotation is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
                return null;
            }
        }

        internal Vector2 half
        {
            get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static Dictionary<(BoxCollider2D, BoxCollider2D), Vector2> touching = new Dictionary<(BoxCollider2D, BoxCollider2D), Vector2>();

        /// <summary>
        /// Unlike Unity's Physics2D.Raycast, which casts along the given direction up to distance
        /// and returns the nearest hit, this ignores direction and distance. It returns the first
        /// enabled box in the layer mask whose area contains origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D { collider = Boxes().FirstOrDefault(b => (layerMask & 1 << b.gameObject.layer) != 0 && Overlap(b, origin, default).x >= 0 && Overlap(b, origin, default).y >= 0) };
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var rb in Engine.Active<Rigidbody2D>().Where(rb => !rb.isKinematic))
            {
                rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
            }
            List<Action> messages = new List<Action>(), triggers = new List<Action>();
            var now = new Dictionary<(BoxCollider2D, BoxCollider2D), Vector2>();
            var boxes = Boxes();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D ra = a.body, rb = b.body;
                    if (ra == rb) continue;
                    var o = Overlap(a, b.transform.position, b.half);
                    if (o.x <= 0 || o.y <= 0) continue;
                    // Overlaps involving a trigger send only OnTriggerStay2D, on every frame they
                    // overlap, and nothing is pushed apart. Unity also sends OnTriggerEnter2D on
                    // the first frame and OnTriggerExit2D when the boxes part; these are never
                    // sent here.
                    if (a.isTrigger || b.isTrigger)
                    {
                        triggers.Add(() => Engine.SendAll(a.gameObject, "OnTriggerStay2D", b));
                        triggers.Add(() => Engine.SendAll(b.gameObject, "OnTriggerStay2D", a));
                        continue;
                    }
                    if (rb != null && !rb.isKinematic) (a, b, ra, rb) = (b, a, rb, ra);
                    if (ra == null || ra.isKinematic) continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    Vector2 point = Point(a, b);
                    if (o.x < o.y)
                    {
                        ra.transform.position = ra.transform.position + new Vector3(Mathf.Sign(d.x) * o.x, 0, 0);
                        if (ra.velocity.x * Mathf.Sign(d.x) < 0) ra.velocity.x = 0;
                    }
                    else
                    {
                        ra.transform.position = ra.transform.position + new Vector3(0, Mathf.Sign(d.y) * o.y, 0);
                        if (ra.velocity.y * Mathf.Sign(d.y) < 0) ra.velocity.y = 0;
                    }
                    now[(a, b)] = point;
                }
            foreach (var pair in now)
                Collide(messages, pair.Key, pair.Value, touching.ContainsKey(pair.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (var pair in touching.Where(p => !now.ContainsKey(p.Key)))
                Collide(messages, pair.Key, pair.Value, "OnCollisionExit2D");
            touching = now;
            messages.Concat(triggers).ToList().ForEach(m => m());
        }

        static void Collide(List<Action> messages, (BoxCollider2D a, BoxCollider2D b) pair, Vector2 point, string name)
        {
            var contacts = new[] { new ContactPoint2D { point = point } };
            messages.Add(() => Engine.SendAll(pair.a.gameObject, name, new Collision2D { gameObject = pair.b.gameObject, transform = pair.b.transform, contacts = contacts }));
            messages.Add(() => Engine.SendAll(pair.b.gameObject, name, new Collision2D { gameObject = pair.a.gameObject, transform = pair.a.transform, contacts = contacts }));
        }

        static List<BoxCollider2D> Boxes() { return Engine.Active<BoxCollider2D>().Where(b => b.enabled).ToList(); }

        /// <summary>
        /// How far a box and a rectangle overlap on each axis; negative where they are apart.
        /// </summary>
        static Vector2 Overlap(BoxCollider2D a, Vector2 center, Vector2 half)
        {
            Vector2 p = a.transform.position, h = a.half;
            return new Vector2(h.x + half.x - Math.Abs(p.x - center.x), h.y + half.y - Math.Abs(p.y - center.y));
        }

        static Vector2 Point(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 p = a.transform.position, q = b.transform.position, h = a.half, k = b.half;
            return new Vector2((Math.Max(p.x - h.x, q.x - k.x) + Math.Min(p.x + h.x, q.x + k.x)) / 2,
                (Math.Max(p.y - h.y, q.y - k.y) + Math.Min(p.y + h.y, q.y + k.y)) / 2);
        }
    }
}
