// Stand-in for the Unity engine's 2D physics (Rigidbody2D, BoxCollider2D, Physics2D, LayerMask): bodies
// move by their velocity, overlapping boxes of which one is a trigger get OnTrigger*2D, and rays test
// the boxes of the masked layers. No forces, gravity or collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // A box of size centred on its object.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            // Transform scale and rotation do not change the box, unlike Unity, where the collider
            // scales and turns with its object.
            return Mathf.Abs(a.x - b.x) * 2 < size.x + o.size.x && Mathf.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "", "", "", "", "", "", "", "Ground", "Player", "Block", "Blocked" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        internal static readonly List<Tuple<BoxCollider2D, BoxCollider2D>> contacts = new List<Tuple<BoxCollider2D, BoxCollider2D>>();

        static IEnumerable<T> Active<T>() where T : Component
        {
            return Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>());
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>().ToArray())
                if (!body.isKinematic) body.transform.position += (Vector3)(body.velocity * dt);

            BoxCollider2D[] boxes = Active<BoxCollider2D>().Where(b => b.enabled).ToArray();
            List<Tuple<BoxCollider2D, BoxCollider2D>> now = new List<Tuple<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                        now.Add(Tuple.Create(boxes[i], boxes[j]));
            Tuple<BoxCollider2D, BoxCollider2D>[] before = contacts.ToArray();
            contacts.Clear();
            contacts.AddRange(now);
            foreach (Tuple<BoxCollider2D, BoxCollider2D> pair in now)
                Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (Tuple<BoxCollider2D, BoxCollider2D> pair in before)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit2D");
        }

        static void Send(Tuple<BoxCollider2D, BoxCollider2D> pair, string message)
        {
            if (pair.Item1 && pair.Item2) pair.Item1.SendMessage(message, pair.Item2);
            if (pair.Item1 && pair.Item2) pair.Item2.SendMessage(message, pair.Item1);
        }

        // The nearest box of the masked layers along the ray; a box around the origin is hit at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Active<BoxCollider2D>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 c = box.transform.position;
                float enter = 0, exit = distance;
                if (!Slab(origin.x, direction.x, c.x - box.size.x / 2, c.x + box.size.x / 2, ref enter, ref exit)) continue;
                if (!Slab(origin.y, direction.y, c.y - box.size.y / 2, c.y + box.size.y / 2, ref enter, ref exit)) continue;
                if (enter < nearest) { nearest = enter; best = new RaycastHit2D { collider = box, point = origin + direction * enter }; }
            }
            return best;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
