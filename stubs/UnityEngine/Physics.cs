// A plain stand-in for the Unity engine: 2D physics with unit boxes, line casts and triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is treated as a one-unit box centred on its transform, whatever its size or
    /// offset, and only the first Collider2D of each active object counts, unlike Unity.
    /// </summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public Vector2 position
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Moves at once, unlike Unity, where MovePosition takes effect in the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        //the first enabled collider on a masked layer along the segment
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Enters(start, end, c.transform.position, out float t) && t < nearest)
                {
                    nearest = t;
                    hit.transform = c.transform;
                }
            }
            return hit;
        }

        //where the segment enters the open unit box around the centre, as a fraction of its length
        static bool Enters(Vector2 start, Vector2 end, Vector2 centre, out float enter)
        {
            float[] a = { start.x, start.y }, b = { end.x, end.y }, c = { centre.x, centre.y };
            float leave = 1;
            enter = 0;
            for (int i = 0; i < 2; i++)
            {
                float d = b[i] - a[i];
                if (d == 0)
                {
                    if (Math.Abs(a[i] - c[i]) >= 0.5f)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (c[i] - 0.5f - a[i]) / d, t2 = (c[i] + 0.5f - a[i]) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter < leave;
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject g in Engine.scene)
            {
                Collider2D c = g.GetComponent<Collider2D>();
                if (g.active && c != null && c.enabled)
                {
                    found.Add(c);
                }
            }
            return found;
        }

        //OnTriggerEnter2D on a moving body's behaviours when it first overlaps a trigger
        internal static void Step()
        {
            // Only the moving body's behaviours hear OnTriggerEnter2D, and no exit message is
            // sent; Unity sends the enter message to both objects and also sends OnTriggerExit2D.
            List<Collider2D> colliders = Colliders();
            foreach (Collider2D body in colliders)
            {
                Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
                if (rb == null)
                {
                    continue;
                }
                foreach (Collider2D trigger in colliders)
                {
                    Vector3 d = trigger.transform.position - body.transform.position;
                    bool overlaps = trigger.isTrigger && trigger != body && Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1;
                    if (!overlaps)
                    {
                        rb.touching.Remove(trigger);
                    }
                    else if (rb.touching.Add(trigger))
                    {
                        foreach (Component k in body.gameObject.components.ToArray())
                        {
                            if (k is MonoBehaviour b && !b.destroyed)
                            {
                                Engine.Send(b, "OnTriggerEnter2D", trigger);
                            }
                        }
                    }
                }
            }
        }
    }
}
