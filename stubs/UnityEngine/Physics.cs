// Stand-in of the Unity engine (not Unity itself): plain 2D physics. Bodies fall and move by their
// velocity; colliders are boxes and circles from the transform (rotation is not counted, and the
// z axis does not part them); overlaps with a trigger send OnTriggerEnter2D / OnTriggerExit2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        Vector2? moveTo;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        // A body of unit mass.
        public void AddForce(Vector2 force) { velocity = velocity + force * UnityHost.FrameTime; }

        public void MovePosition(Vector2 position) { moveTo = position; }

        internal void Step(float dt)
        {
            if (moveTo.HasValue)
            {
                transform.position = new Vector3(moveTo.Value.x, moveTo.Value.y, transform.position.z);
                moveTo = null;
                return;
            }
            if (!isKinematic)
                velocity = velocity + Physics2D.gravity * (gravityScale * dt);
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal virtual Vector2 extents { get { return new Vector2(0.5f, 0.5f); } }

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 e = extents;
                return new Bounds(transform.position, new Vector3(Math.Abs(e.x * scale.x) * 2f, Math.Abs(e.y * scale.y) * 2f, float.PositiveInfinity));
            }
        }

        internal virtual bool Overlaps(Collider2D other) { return other is CircleCollider2D ? other.Overlaps(this) : bounds.Intersects(other.bounds); }

        internal virtual bool Contains(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, 0f)); }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        Vector2? boxSize;

        // Like Unity, a new box fits the sprite of the object's SpriteRenderer.
        public Vector2 size
        {
            get
            {
                SpriteRenderer sr = boxSize.HasValue ? null : GetComponent<SpriteRenderer>();
                return boxSize ?? (sr != null && sr.sprite != null ? sr.sprite.size : Vector2.one);
            }
            set { boxSize = value; }
        }

        internal override void OnAdded() { boxSize = size; }

        internal override Vector2 extents { get { return size * 0.5f; } }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void OnAdded()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null)
                radius = Math.Max(sr.sprite.size.x, sr.sprite.size.y) * 0.5f;
        }

        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

        internal override Vector2 extents { get { Vector3 s = transform.lossyScale; float r = WorldRadius; return new Vector2(r / Math.Max(Math.Abs(s.x), 1e-6f), r / Math.Max(Math.Abs(s.y), 1e-6f)); } }

        internal override bool Contains(Vector2 point) { return Vector2.Distance(point, transform.position) <= WorldRadius; }

        internal override bool Overlaps(Collider2D other)
        {
            Vector2 c = transform.position;
            if (other is CircleCollider2D)
                return Vector2.Distance(c, other.transform.position) <= WorldRadius + ((CircleCollider2D)other).WorldRadius;
            Bounds b = other.bounds;
            Vector2 nearest = new Vector2(Mathf.Clamp(c.x, b.min.x, b.max.x), Mathf.Clamp(c.y, b.min.y, b.max.y));
            return Vector2.Distance(c, nearest) <= WorldRadius;
        }
    }

    /// <summary>
    /// The empty body leaves this collider with the base class's unit box of half-extents 0.5. In
    /// Unity an edge collider is a line through its points and has no area.
    /// </summary>
    public sealed class EdgeCollider2D : Collider2D
    {
    }

    internal static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();
        }

        // The collider a click at this point lands on: the nearest to the camera, then the one drawn on top.
        internal static Collider2D FrontmostAt(Vector3 point)
        {
            return Colliders().Where(c => c.Contains(point))
                .OrderBy(c => c.transform.position.z)
                .ThenByDescending(c => { Renderer r = c.GetComponent<Renderer>(); return r == null ? int.MinValue : r.sortingOrder; })
                .ThenByDescending(c => c.id)
                .FirstOrDefault();
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                if (!body.destroyed)
                    body.Step(Time.deltaTime);
            List<Collider2D> colliders = Colliders();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger is reported here, even when neither
                    // object has a Rigidbody2D, which Unity requires before it sends trigger
                    // messages. This stub also sends no OnTriggerStay2D.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                        now.Add(a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            foreach (Tuple<Collider2D, Collider2D> pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove(pair);
                Send(pair, "OnTriggerExit2D");
            }
            foreach (Tuple<Collider2D, Collider2D> pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                touching.Add(pair);
                Send(pair, "OnTriggerEnter2D");
            }
        }

        static void Send(Tuple<Collider2D, Collider2D> pair, string message)
        {
            if (pair.Item1.Live && pair.Item2.Live || message == "OnTriggerExit2D")
            {
                if (pair.Item1.gameObject.activeInHierarchy)
                    Engine.SendToScripts(pair.Item1.gameObject, message, pair.Item2, true, true);
                if (pair.Item2.gameObject.activeInHierarchy)
                    Engine.SendToScripts(pair.Item2.gameObject, message, pair.Item1, true, true);
            }
        }

        internal static void Reset() { touching.Clear(); }
    }
}
