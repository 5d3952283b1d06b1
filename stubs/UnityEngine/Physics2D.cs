// Stand-in for UnityEngine's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D, Physics2D,
// RaycastHit2D): axis-aligned boxes and circles, gravity, push-out from static colliders and trigger messages.
// It is not Unity's physics and holds none of Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
            }
        }

        // Half the width and half the height, in the world.
        internal abstract Vector2 Extents { get; }

        // The Rigidbody2D on its object or on the nearest parent that has one.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t is not null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body is not null) return body;
                }
                return null;
            }
        }

        public bool IsTouchingLayers(LayerMask layerMask)
        {
            return Live().Any(c => !ReferenceEquals(c.gameObject, gameObject) && layerMask.Contains(c.gameObject.layer) && Touching(this, c));
        }

        internal abstract float Distance(Vector2 point);

        internal static IEnumerable<Collider2D> Live()
        {
            return Host.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
        }

        // Touching or overlapping.
        internal static bool Touching(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D) return b.Distance(a.Center) <= a.Extents.x;
            if (b is CircleCollider2D) return a.Distance(b.Center) <= b.Extents.x;
            return Overlap(a.Center.x, a.Extents.x, b.Center.x, b.Extents.x) >= 0f && Overlap(a.Center.y, a.Extents.y, b.Center.y, b.Extents.y) >= 0f;
        }

        internal static float Overlap(float a, float aExtent, float b, float bExtent)
        {
            return aExtent + bExtent - Math.Abs(a - b);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Extents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(scale.x) * size.x / 2f, Math.Abs(scale.y) * size.y / 2f);
            }
        }

        internal override float Distance(Vector2 point)
        {
            Vector2 c = Center, e = Extents;
            float dx = Math.Max(Math.Abs(point.x - c.x) - e.x, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - e.y, 0f);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                return new Vector2(r, r);
            }
        }

        internal override float Distance(Vector2 point)
        {
            Vector2 c = Center;
            float dx = point.x - c.x, dy = point.y - c.y;
            return Math.Max((float)Math.Sqrt(dx * dx + dy * dy) - Extents.x, 0f);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private const float SkinWidth = 0.0001f;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The first collider in the mask on the segment, walked in steps of 0.01; a zero direction tests the origin alone.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask layerMask)
        {
            // Unity finds the exact first contact and fills point and distance. This walk can step
            // past a collider thinner than 0.01 and fills only collider.
            Vector2 step = direction.normalized * 0.01f;
            for (float travelled = 0f; travelled <= distance; travelled += 0.01f)
            {
                var hit = Collider2D.Live().FirstOrDefault(c => layerMask.Contains(c.gameObject.layer) && c.Distance(origin) <= 0f);
                if (hit is not null || step.x == 0f && step.y == 0f) return new RaycastHit2D { collider = hit };
                origin += step;
            }
            return new RaycastHit2D();
        }

        // One physics step, then the trigger messages.
        internal static void Simulate(float step)
        {
            foreach (var body in Host.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity += gravity * body.gravityScale * step;
                Move(body, true, body.velocity.x * step);
                Move(body, false, body.velocity.y * step);
            }

            var live = Collider2D.Live().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && !ReferenceEquals(a.attachedRigidbody, b.attachedRigidbody) && Collider2D.Touching(a, b)) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                Host.Message("OnTriggerEnter2D", a, b);
                Host.Message("OnTriggerEnter2D", b, a);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                Host.Message("OnTriggerExit2D", a, b);
                Host.Message("OnTriggerExit2D", b, a);
            }
            touching = now;
        }

        // Moves the body along one axis, then pushes its solid colliders out of the static ones along that axis.
        private static void Move(Rigidbody2D body, bool alongX, float delta)
        {
            body.transform.position += alongX ? new Vector3(delta, 0f, 0f) : new Vector3(0f, delta, 0f);
            var solids = Collider2D.Live().Where(c => !c.isTrigger).ToList();
            foreach (var own in solids.Where(c => ReferenceEquals(c.attachedRigidbody, body)))
            {
                // Only colliders with no Rigidbody2D act as walls here. In Unity, a body also
                // collides with other dynamic and kinematic bodies.
                foreach (var wall in solids.Where(c => c.attachedRigidbody is null))
                {
                    Vector2 a = own.Center, aExtents = own.Extents, b = wall.Center, bExtents = wall.Extents;
                    // Circles are pushed out as squares with a side of twice their radius, unlike
                    // Unity, which uses the round shape.
                    if (Collider2D.Overlap(a.x, aExtents.x, b.x, bExtents.x) <= SkinWidth || Collider2D.Overlap(a.y, aExtents.y, b.y, bExtents.y) <= SkinWidth) continue;
                    float ownCenter = alongX ? a.x : a.y, wallCenter = alongX ? b.x : b.y;
                    float reach = alongX ? aExtents.x + bExtents.x : aExtents.y + bExtents.y;
                    float push = (ownCenter < wallCenter ? wallCenter - reach : wallCenter + reach) - ownCenter;
                    body.transform.position += alongX ? new Vector3(push, 0f, 0f) : new Vector3(0f, push, 0f);
                    if (alongX) body.velocity.x = 0f;
                    else body.velocity.y = 0f;
                }
            }
        }
    }
}
