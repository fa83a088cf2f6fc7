// Stand-in for Unity: plain 2D physics. Bodies move by their velocity, slowed by their drag; circle
// and axis-aligned box colliders follow their object's position and scale; touching colliders send
// OnTriggerEnter2D or OnCollisionEnter2D and bounce elastically. No rotation of bodies, no joints,
// no friction. Written from the scripts' calls, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;

        /// <summary>
        /// Every body weighs 1 here.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    /// <summary>
    /// This stub names only the Default layer, so every other name gives -1, while Unity also names
    /// its built-in layers such as TransparentFX, Ignore Raycast, Water and UI.
    /// </summary>
    public static class LayerMask
    {
        /// <summary>
        /// Only the Default layer, 0, is named here.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : -1; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> sTouching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest non-trigger collider on the mask's layers that the ray meets within distance;
        /// one that the ray starts inside is not counted.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Only collider and point are filled in this stub, while Unity's RaycastHit2D also
            // reports distance, normal and fraction.
            RaycastHit2D hit = new RaycastHit2D();
            direction = direction.normalized;
            foreach (Collider2D collider in Colliders())
            {
                // With Unity's default settings, where Physics2D.queriesHitTriggers and
                // queriesStartInColliders are both true, a ray also hits triggers and colliders it
                // starts inside; this stub skips both.
                float along = collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0 || Inside(collider, origin) ? -1 : Along(collider, origin, direction);
                if (along >= 0 && along <= distance)
                {
                    distance = along;
                    hit.collider = collider;
                    hit.point = origin + direction * along;
                }
            }
            return hit;
        }

        /// <summary>
        /// Bodies move in steps short enough that none passes through a wall or a character, then
        /// slow by their drag.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject gameObject in Engine.InPlay())
            {
                if (gameObject.GetComponent<Rigidbody2D>() != null)
                {
                    bodies.Add(gameObject.GetComponent<Rigidbody2D>());
                }
            }
            float fastest = 0;
            foreach (Rigidbody2D body in bodies)
            {
                fastest = Math.Max(fastest, body.velocity.magnitude * deltaTime);
            }
            int steps = Math.Max(1, (int)Math.Ceiling(fastest / 0.1f));
            for (int step = 0; step < steps; step++)
            {
                foreach (Rigidbody2D body in bodies)
                {
                    body.transform.position += (Vector3)(body.velocity * (deltaTime / steps));
                }
                Touch(Colliders());
            }
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity = body.velocity * (1 / (1 + body.drag * deltaTime));
            }
        }

        /// <summary>
        /// OnMouseDown goes to the behaviours of each collider under the point.
        /// </summary>
        internal static void MouseDown(Vector2 point)
        {
            foreach (Collider2D collider in Colliders())
            {
                if (Inside(collider, point))
                {
                    // Unity sends OnMouseDown only to the topmost collider under the pointer,
                    // while this stub sends it to every collider that contains the point.
                    Engine.SendTo(collider.gameObject, "OnMouseDown", null);
                }
            }
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject gameObject in Engine.InPlay())
            {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                if (collider != null && collider.enabled)
                {
                    colliders.Add(collider);
                }
            }
            return colliders;
        }

        /// <summary>
        /// Pairs with a body among them that start to touch send OnTriggerEnter2D, if either is a
        /// trigger, else OnCollisionEnter2D; solid pairs bounce elastically.
        /// </summary>
        static void Touch(List<Collider2D> colliders)
        {
            sTouching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    Vector2 normal, point;
                    float depth;
                    if ((bodyA == null && bodyB == null) || a.mDestroyed || b.mDestroyed || !Contact(a, b, out normal, out depth, out point))
                    {
                        sTouching.Remove((a, b));
                        continue;
                    }
                    bool started = sTouching.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (started)
                        {
                            Engine.SendTo(a.gameObject, "OnTriggerEnter2D", b);
                            Engine.SendTo(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        continue;
                    }
                    Vector2 velocityA = bodyA == null ? Vector2.zero : bodyA.velocity;
                    Vector2 velocityB = bodyB == null ? Vector2.zero : bodyB.velocity;
                    float inverseA = bodyA == null ? 0 : 1, inverseB = bodyB == null ? 0 : 1;
                    a.transform.position -= (Vector3)(normal * (depth * inverseA / (inverseA + inverseB)));
                    b.transform.position += (Vector3)(normal * (depth * inverseB / (inverseA + inverseB)));
                    float closing = Vector2.Dot(velocityA - velocityB, normal);
                    if (closing > 0)
                    {
                        // The factor 2 makes every solid bounce fully elastic, whereas Unity's
                        // default bounciness of 0 would only cancel the closing speed.
                        float impulse = 2 * closing / (inverseA + inverseB);
                        if (bodyA != null)
                        {
                            bodyA.velocity = velocityA - normal * (impulse * inverseA);
                        }
                        if (bodyB != null)
                        {
                            bodyB.velocity = velocityB + normal * (impulse * inverseB);
                        }
                    }
                    if (started)
                    {
                        Engine.SendTo(a.gameObject, "OnCollisionEnter2D", Collision(b.gameObject, point, velocityB - velocityA));
                        Engine.SendTo(b.gameObject, "OnCollisionEnter2D", Collision(a.gameObject, point, velocityA - velocityB));
                    }
                }
            }
        }

        static Collision2D Collision(GameObject other, Vector2 point, Vector2 relativeVelocity)
        {
            Collision2D collision = new Collision2D();
            collision.gameObject = other;
            collision.contacts = new ContactPoint2D[] { new ContactPoint2D { point = point } };
            collision.relativeVelocity = relativeVelocity;
            return collision;
        }

        static float Radius(CircleCollider2D circle)
        {
            Vector3 scale = circle.transform.localScale;
            return circle.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }

        static Vector2 HalfSize(BoxCollider2D box)
        {
            Vector3 scale = box.transform.localScale;
            return new Vector2(box.size.x * Math.Abs(scale.x), box.size.y * Math.Abs(scale.y)) / 2;
        }

        /// <summary>
        /// Whether two colliders overlap: the normal from a to b, how deep, and where they touch.
        /// Two boxes never do here: no body in the game has one.
        /// </summary>
        static bool Contact(Collider2D a, Collider2D b, out Vector2 normal, out float depth, out Vector2 point)
        {
            normal = point = Vector2.zero;
            depth = 0;
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                bool touching = Contact(b, a, out normal, out depth, out point);
                normal = -normal;
                return touching;
            }
            if (!(a is CircleCollider2D))
            {
                return false;
            }
            Vector2 centre = a.transform.position;
            Vector2 closest = b.transform.position;
            float radius = Radius((CircleCollider2D)a), reach = radius;
            if (b is BoxCollider2D)
            {
                Vector2 half = HalfSize((BoxCollider2D)b);
                closest = new Vector2(Math.Clamp(centre.x, closest.x - half.x, closest.x + half.x), Math.Clamp(centre.y, closest.y - half.y, closest.y + half.y));
            }
            else
            {
                reach += Radius((CircleCollider2D)b);
            }
            Vector2 between = closest - centre;
            float distance = between.magnitude;
            if (distance >= reach)
            {
                return false;
            }
            normal = distance > 1e-5f ? between / distance : new Vector2(1, 0);
            depth = reach - distance;
            point = centre + normal * radius;
            return true;
        }

        static bool Inside(Collider2D collider, Vector2 point)
        {
            Vector2 offset = point - (Vector2)collider.transform.position;
            if (collider is CircleCollider2D)
            {
                return offset.magnitude < Radius((CircleCollider2D)collider);
            }
            Vector2 half = HalfSize((BoxCollider2D)collider);
            return Math.Abs(offset.x) < half.x && Math.Abs(offset.y) < half.y;
        }

        /// <summary>
        /// How far along the ray it meets the collider from outside, or -1.
        /// </summary>
        static float Along(Collider2D collider, Vector2 origin, Vector2 direction)
        {
            Vector2 centre = collider.transform.position;
            if (collider is CircleCollider2D)
            {
                float radius = Radius((CircleCollider2D)collider);
                Vector2 offset = origin - centre;
                float b = Vector2.Dot(offset, direction);
                float discriminant = b * b - (Vector2.Dot(offset, offset) - radius * radius);
                float along = discriminant < 0 ? -1 : -b - (float)Math.Sqrt(discriminant);
                return along >= 0 ? along : -1;
            }
            Vector2 half = HalfSize((BoxCollider2D)collider);
            float near = 0, far = float.MaxValue;
            float[] from = { origin.x, origin.y }, dir = { direction.x, direction.y }, low = { centre.x - half.x, centre.y - half.y }, high = { centre.x + half.x, centre.y + half.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(dir[axis]) < 1e-6f)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / dir[axis], t2 = (high[axis] - from[axis]) / dir[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }
}
