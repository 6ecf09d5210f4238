// Stand-in for Unity (UnityEngine): Transform and RectTransform.
// Plain 2D model: a world position is the parent's world position plus localPosition scaled by the parent's
// scale and turned by its rotation about z, up the chain; a world rotation is the sum of the euler angles
// up the chain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Transform and RectTransform as a tree of parent and child nodes, each
    /// holding local position, euler angles and scale; world position, rotation and scale are
    /// computed up the parent chain. SetParent relinks a node, optionally recomputing its local
    /// values so the world values stay, and calls Engine when the object's live state changes.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Vector3 localEuler;
        internal Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.TransformPoint(localPos); }
            set { localPos = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }

        // A point of this transform's local space in the world: scaled, turned about z, moved, up the chain.
        private Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + Turn(new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z), localEuler.z);
            return parentRef == null ? q : parentRef.TransformPoint(q);
        }

        private Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = Turn((parentRef == null ? w : parentRef.InverseTransformPoint(w)) - localPos, -localEuler.z);
            return new Vector3(
                localScl.x != 0 ? p.x / localScl.x : 0f,
                localScl.y != 0 ? p.y / localScl.y : 0f,
                localScl.z != 0 ? p.z / localScl.z : 0f);
        }

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r);
            float s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScl;
                for (Transform t = parentRef; (object)t != null; t = t.parentRef)
                {
                    s.x *= t.localScl.x;
                    s.y *= t.localScl.y;
                    s.z *= t.localScl.z;
                }
                return s;
            }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(WorldEuler()); }
            set
            {
                Vector3 e = value.eulerAngles;
                if (parentRef != null)
                {
                    e -= parentRef.WorldEuler();
                }
                localEuler = Quaternion.Normalize(e);
            }
        }

        internal Vector3 WorldEuler()
        {
            Vector3 e = localEuler;
            for (Transform t = parentRef; (object)t != null; t = t.parentRef)
            {
                e += t.localEuler;
            }
            return Quaternion.Normalize(e);
        }

        // In 2D (turns about z) turning in self or world space is the same.
        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        /// <summary>
        /// relativeTo is ignored here, and the angles are added to the local euler angles one
        /// component at a time. Unity instead composes the turn as a quaternion, in self or world
        /// space, so the two agree only for turns about z alone.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            localEuler = Quaternion.Normalize(localEuler + eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // worldPositionStays keeps the world position, rotation and scale; otherwise the local values are kept.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == parentRef || ((object)p != null && p.destroyed))
            {
                return;
            }
            for (Transform t = p; (object)t != null; t = t.parentRef)
            {
                if (t == this)
                {
                    return;
                }
            }
            bool wasLive = go.Live;
            Vector3 worldPos = position;
            Vector3 worldEuler = WorldEuler();
            Vector3 worldScale = lossyScale;

            Detach();
            if (p != null)
            {
                AttachTo(p);
            }
            if (worldPositionStays)
            {
                position = worldPos;
                localEuler = p == null ? worldEuler : Quaternion.Normalize(worldEuler - p.WorldEuler());
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(
                    ps.x != 0 ? worldScale.x / ps.x : localScl.x,
                    ps.y != 0 ? worldScale.y / ps.y : localScl.y,
                    ps.z != 0 ? worldScale.z / ps.z : localScl.z);
            }

            if (p != null && p.go.isPrefab != go.isPrefab && !go.destroyed)
            {
                Engine.SetPrefabState(this, p.go.isPrefab);
            }
            bool nowLive = go.Live;
            if (nowLive && !wasLive)
            {
                Engine.AwakeTree(go);
            }
            else if (wasLive && !nowLive)
            {
                Engine.StopInactiveCoroutines();
            }
        }

        internal void Detach()
        {
            if (parentRef != null)
            {
                parentRef.children.Remove(this);
                parentRef = null;
            }
        }

        // Links under p keeping the local values; no life cycle (used while copying and building).
        internal void AttachTo(Transform p)
        {
            Detach();
            parentRef = p;
            p.children.Add(this);
        }

        internal virtual void CopyLocal(Transform src)
        {
            localPos = src.localPos;
            localEuler = src.localEuler;
            localScl = src.localScl;
        }

        // A direct child by name ("a/b" walks down).
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.go.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetAsFirstSibling()
        {
            if (parentRef != null)
            {
                parentRef.children.Remove(this);
                parentRef.children.Insert(0, this);
            }
        }

        // The children at the time of the call.
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    // anchoredPosition is the local x and y.
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Unlike Unity, where anchoredPosition places the pivot relative to the anchors, here
        /// anchors and pivot play no part.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal override void CopyLocal(Transform src)
        {
            base.CopyLocal(src);
            RectTransform r = src as RectTransform;
            if ((object)r != null)
            {
                sizeDelta = r.sizeDelta;
            }
        }
    }
}
