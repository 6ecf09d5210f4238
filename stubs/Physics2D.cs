// Stand-in for Unity (UnityEngine): 2D physics with plain axis-aligned boxes (a turned box is taken as the
// box that bounds it).
// Each fixed step: gravity, dynamic bodies move along x then y and are pushed out of solid colliders
// (that axis's velocity becomes 0; a body resting on a surface slides against its friction), kinematic bodies move by their velocity; then trigger and collision
// messages go to the scripts on both sides (the collider's object and its Rigidbody2D's object).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        // Force (mass 1): velocity += force * the fixed step.
        public void AddForce(Vector2 force)
        {
            velocity += force * Engine.FrameStep;
        }

        // The colliders attached to this body during the current fixed step.
        internal readonly List<Collider2D> stepColliders = new List<Collider2D>();

        internal override void CopyFrom(Component src)
        {
            var rb = (Rigidbody2D)src;
            gravityScale = rb.gravityScale;
            bodyType = rb.bodyType;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        // State of the current fixed step.
        internal Rigidbody2D stepBody;
        internal float minX, minY, maxX, maxY;

        internal virtual Vector2 BoxSize
        {
            get { return Vector2.one; }
        }

        // The Rigidbody2D on this object or on the nearest ancestor.
        internal Rigidbody2D FindBody()
        {
            for (Transform t = go.transformRef; (object)t != null; t = t.parentRef)
            {
                List<Component> list = t.go.components;
                for (int i = 0; i < list.Count; i++)
                {
                    Rigidbody2D rb = list[i] as Rigidbody2D;
                    if ((object)rb != null && !rb.destroyed)
                    {
                        return rb;
                    }
                }
            }
            return null;
        }

        // The box: size * |lossy scale|, centred at position + offset * scale, both turned by the world rotation;
        // a turned box is taken as the axis-aligned box that bounds it.
        internal void ComputeBounds()
        {
            Transform t = go.transformRef;
            Vector3 p = t.position;
            Vector3 s = t.lossyScale;
            Vector2 size = BoxSize;
            float angle = t.WorldEuler().z;
            Vector3 off = Transform.Turn(new Vector3(offset.x * s.x, offset.y * s.y, 0f), angle);
            float cos = Math.Abs((float)Math.Cos(angle * Math.PI / 180.0));
            float sin = Math.Abs((float)Math.Sin(angle * Math.PI / 180.0));
            float w = Math.Abs(size.x * s.x) * 0.5f;
            float h = Math.Abs(size.y * s.y) * 0.5f;
            float cx = p.x + off.x;
            float cy = p.y + off.y;
            float hx = cos * w + sin * h;
            float hy = sin * w + cos * h;
            minX = cx - hx;
            maxX = cx + hx;
            minY = cy - hy;
            maxY = cy + hy;
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            var c = (Collider2D)src;
            isTrigger = c.isTrigger;
            offset = c.offset;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 BoxSize
        {
            get { return size; }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            size = ((BoxCollider2D)src).size;
        }
    }

    // Treated as its bounding box.
    public sealed class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 BoxSize
        {
            get { return size; }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            size = ((CapsuleCollider2D)src).size;
        }
    }

    // What a script's OnCollisionEnter2D/Exit2D receives: collider and rigidbody are the other side's.
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Rigidbody2D rigidbody)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
        }

        public Collider2D collider { get; private set; }
        private readonly Rigidbody2D rigidbody;

        // As in Unity: the other side's Rigidbody2D object if it has one, else its collider's object.
        public GameObject gameObject
        {
            get { return (object)rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public static class Physics2D
    {
        // Resting contact: boxes this close count as touching (collision messages).
        private const float Skin = 0.01f;
        private const float Friction = 0.4f;
        // Overlaps shallower than this are not overlaps (no push, no trigger).
        private const float Eps = 0.0001f;

        private static readonly int[] ignoreMasks = new int[32];

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
            {
                throw new ArgumentOutOfRangeException("layer", "Layers are 0..31.");
            }
            if (ignore)
            {
                ignoreMasks[layer1] |= 1 << layer2;
                ignoreMasks[layer2] |= 1 << layer1;
            }
            else
            {
                ignoreMasks[layer1] &= ~(1 << layer2);
                ignoreMasks[layer2] &= ~(1 << layer1);
            }
        }

        internal static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return (ignoreMasks[layer1 & 31] & (1 << (layer2 & 31))) != 0;
        }

        private struct Contact
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public bool trigger;
        }

        private enum Kind
        {
            Enter,
            Stay,
            Exit
        }

        private static Collider2D[] active = new Collider2D[64];
        private static float[] keys = new float[64];
        private static int activeCount;
        private static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        private static Dictionary<long, Contact> nextContacts = new Dictionary<long, Contact>();
        private static readonly List<KeyValuePair<Kind, Contact>> messages = new List<KeyValuePair<Kind, Contact>>();

        internal static void ResetSettings()
        {
            Array.Clear(ignoreMasks, 0, ignoreMasks.Length);
            gravity = new Vector2(0f, -9.81f);
            ClearContacts();
        }

        internal static void ClearContacts()
        {
            contacts.Clear();
            nextContacts.Clear();
            messages.Clear();
            Array.Clear(active, 0, active.Length);
            activeCount = 0;
        }

        internal static void Simulate(float dt)
        {
            CollectColliders();

            List<Rigidbody2D> bodies = Engine.bodies;
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody2D rb = bodies[i];
                if (rb.bodyType == RigidbodyType2D.Kinematic && !rb.destroyed && rb.go.Live)
                {
                    Vector2 v = rb.velocity;
                    if (v.x != 0f || v.y != 0f)
                    {
                        Shift(rb, v.x * dt, v.y * dt);
                        rb.go.transformRef.position += new Vector3(v.x * dt, v.y * dt, 0f);
                    }
                }
            }
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody2D rb = bodies[i];
                if (rb.bodyType == RigidbodyType2D.Dynamic && !rb.destroyed && rb.go.Live)
                {
                    MoveDynamic(rb, dt);
                }
            }

            FindContacts();
            SendMessages();
        }

        private static void CollectColliders()
        {
            List<Rigidbody2D> bodies = Engine.bodies;
            for (int i = 0; i < bodies.Count; i++)
            {
                bodies[i].stepColliders.Clear();
            }
            List<Collider2D> all = Engine.colliders;
            if (active.Length < all.Count)
            {
                active = new Collider2D[all.Count * 2];
                keys = new float[all.Count * 2];
            }
            activeCount = 0;
            for (int i = 0; i < all.Count; i++)
            {
                Collider2D c = all[i];
                if (c.destroyed || !c.enabled || !c.go.Live)
                {
                    c.stepBody = null;
                    continue;
                }
                c.stepBody = c.FindBody();
                c.ComputeBounds();
                active[activeCount++] = c;
                if ((object)c.stepBody != null)
                {
                    c.stepBody.stepColliders.Add(c);
                }
            }
        }

        private static void Shift(Rigidbody2D rb, float dx, float dy)
        {
            List<Collider2D> list = rb.stepColliders;
            for (int i = 0; i < list.Count; i++)
            {
                Collider2D c = list[i];
                c.minX += dx;
                c.maxX += dx;
                c.minY += dy;
                c.maxY += dy;
            }
        }

        /// <summary>
        /// Bodies are never rotated here. In Unity, contacts and torque give a dynamic body angular
        /// velocity unless its rotation is frozen.
        /// </summary>
        private static void MoveDynamic(Rigidbody2D rb, float dt)
        {
            Vector2 g = gravity;
            Vector2 v = rb.velocity;
            v.x += g.x * rb.gravityScale * dt;
            v.y += g.y * rb.gravityScale * dt;

            float dx = v.x * dt;
            float moveX = 0f;
            if (dx != 0f)
            {
                Shift(rb, dx, 0f);
                bool hit;
                moveX = dx + PushOut(rb, true, dx, out hit);
                if (hit)
                {
                    v.x = 0f;
                }
            }
            float dy = v.y * dt;
            float moveY = 0f;
            if (dy != 0f)
            {
                Shift(rb, 0f, dy);
                bool hit;
                moveY = dy + PushOut(rb, false, dy, out hit);
                if (hit)
                {
                    v.y = 0f;
                    if (dy < 0f)
                    {
                        // resting on a surface: its friction slows the sliding (Unity's default material, 0.4)
                        float slow = Friction * Math.Abs(g.y * rb.gravityScale) * dt;
                        // This friction is a fixed value, and no bounce is applied. Unity takes
                        // friction and bounciness from the physics materials of the two colliders.
                        v.x = Math.Abs(v.x) <= slow ? 0f : v.x - Math.Sign(v.x) * slow;
                    }
                }
            }
            rb.velocity = v;
            if (moveX != 0f || moveY != 0f)
            {
                rb.go.transformRef.position += new Vector3(moveX, moveY, 0f);
            }
        }

        // Pushes the body's solid colliders back out of every solid collider of another body or of the scene.
        private static float PushOut(Rigidbody2D rb, bool xAxis, float d, out bool hit)
        {
            hit = false;
            float total = 0f;
            List<Collider2D> own = rb.stepColliders;
            for (int i = 0; i < own.Count; i++)
            {
                Collider2D s = own[i];
                if (s.isTrigger)
                {
                    continue;
                }
                int layer = s.go.layer;
                for (int j = 0; j < activeCount; j++)
                {
                    Collider2D o = active[j];
                    // Another dynamic body acts as a fixed wall here: only rb is moved, and the
                    // other body keeps its position and velocity. Unity pushes both dynamic bodies
                    // apart according to their masses.
                    if (o.isTrigger || (object)o.stepBody == rb || GetIgnoreLayerCollision(layer, o.go.layer) || !Overlaps(s, o))
                    {
                        continue;
                    }
                    float push;
                    if (xAxis)
                    {
                        push = d > 0f ? o.minX - s.maxX : o.maxX - s.minX;
                        Shift(rb, push, 0f);
                    }
                    else
                    {
                        push = d > 0f ? o.minY - s.maxY : o.maxY - s.minY;
                        Shift(rb, 0f, push);
                    }
                    total += push;
                    hit = true;
                }
            }
            return total;
        }

        private static bool Overlaps(Collider2D a, Collider2D b)
        {
            return a.minX < b.maxX - Eps && b.minX < a.maxX - Eps && a.minY < b.maxY - Eps && b.minY < a.maxY - Eps;
        }

        private static bool Touches(Collider2D a, Collider2D b)
        {
            return a.minX <= b.maxX + Skin && b.minX <= a.maxX + Skin && a.minY <= b.maxY + Skin && b.minY <= a.maxY + Skin;
        }

        // A pair needs a dynamic or kinematic body on one side (a Static body counts as none).
        private static bool IsMoving(Rigidbody2D rb)
        {
            return (object)rb != null && rb.bodyType != RigidbodyType2D.Static;
        }

        private static bool IsDynamic(Rigidbody2D rb)
        {
            return (object)rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
        }

        // Sweep over the boxes sorted by their left edge.
        private static void FindContacts()
        {
            int n = activeCount;
            for (int i = 0; i < n; i++)
            {
                keys[i] = active[i].minX;
            }
            Array.Sort(keys, active, 0, n);
            nextContacts.Clear();
            for (int i = 0; i < n; i++)
            {
                Collider2D a = active[i];
                float reach = a.maxX + Skin;
                for (int j = i + 1; j < n; j++)
                {
                    Collider2D b = active[j];
                    if (b.minX > reach)
                    {
                        break;
                    }
                    Rigidbody2D ra = a.stepBody;
                    Rigidbody2D rb = b.stepBody;
                    if ((object)ra == rb || !(IsMoving(ra) || IsMoving(rb)) || GetIgnoreLayerCollision(a.go.layer, b.go.layer))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? !Overlaps(a, b) : (!(IsDynamic(ra) || IsDynamic(rb)) || !Touches(a, b)))
                    {
                        continue;
                    }
                    bool aFirst = a.id < b.id;
                    var c = new Contact();
                    c.a = aFirst ? a : b;
                    c.b = aFirst ? b : a;
                    c.bodyA = aFirst ? ra : rb;
                    c.bodyB = aFirst ? rb : ra;
                    c.trigger = trigger;
                    nextContacts[((long)c.a.id << 32) | (uint)c.b.id] = c;
                }
            }
        }

        private static void SendMessages()
        {
            messages.Clear();
            foreach (KeyValuePair<long, Contact> kv in nextContacts)
            {
                Contact old;
                if (!contacts.TryGetValue(kv.Key, out old))
                {
                    messages.Add(new KeyValuePair<Kind, Contact>(Kind.Enter, kv.Value));
                }
                else if (old.trigger != kv.Value.trigger)
                {
                    messages.Add(new KeyValuePair<Kind, Contact>(Kind.Exit, old));
                    messages.Add(new KeyValuePair<Kind, Contact>(Kind.Enter, kv.Value));
                }
                else if (kv.Value.trigger)
                {
                    messages.Add(new KeyValuePair<Kind, Contact>(Kind.Stay, kv.Value));
                }
            }
            foreach (KeyValuePair<long, Contact> kv in contacts)
            {
                if (!nextContacts.ContainsKey(kv.Key))
                {
                    messages.Add(new KeyValuePair<Kind, Contact>(Kind.Exit, kv.Value));
                }
            }
            Dictionary<long, Contact> swap = contacts;
            contacts = nextContacts;
            nextContacts = swap;
            nextContacts.Clear();

            KeyValuePair<Kind, Contact>[] batch = messages.ToArray();
            messages.Clear();
            foreach (KeyValuePair<Kind, Contact> m in batch)
            {
                Contact c = m.Value;
                if (c.trigger)
                {
                    int msg = m.Key == Kind.Enter ? MessageTable.TriggerEnter
                        : m.Key == Kind.Stay ? MessageTable.TriggerStay : MessageTable.TriggerExit;
                    Deliver(c.a, c.bodyA, msg, c.b);
                    Deliver(c.b, c.bodyB, msg, c.a);
                }
                else
                {
                    // OnCollisionStay2D is never sent: a solid contact gets only Enter and Exit.
                    // Unity sends Stay on every fixed step while the colliders remain in contact.
                    int msg = m.Key == Kind.Exit ? MessageTable.CollisionExit : MessageTable.CollisionEnter;
                    Deliver(c.a, c.bodyA, msg, new Collision2D(c.b, c.bodyB));
                    Deliver(c.b, c.bodyB, msg, new Collision2D(c.a, c.bodyA));
                }
            }
        }

        // To the scripts on the collider's object and on its body's object (disabled scripts too, as in Unity).
        private static void Deliver(Collider2D self, Rigidbody2D body, int msg, object arg)
        {
            SendToObject(self.go, msg, arg);
            if ((object)body != null && (object)body.go != self.go)
            {
                SendToObject(body.go, msg, arg);
            }
        }

        private static void SendToObject(GameObject g, int msg, object arg)
        {
            if (!g.Live)
            {
                return;
            }
            List<Component> list = g.components;
            MonoBehaviour[] receivers = null;
            int count = 0;
            for (int i = 0; i < list.Count; i++)
            {
                MonoBehaviour mb = list[i] as MonoBehaviour;
                if ((object)mb != null && mb.Messages.Has(msg))
                {
                    if (receivers == null)
                    {
                        receivers = new MonoBehaviour[list.Count];
                    }
                    receivers[count++] = mb;
                }
            }
            for (int i = 0; i < count; i++)
            {
                if (!receivers[i].destroyed)
                {
                    receivers[i].Messages.Invoke(receivers[i], msg, arg);
                }
            }
        }
    }
}
