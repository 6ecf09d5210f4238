// Stand-in for Unity (UnityEngine): GameObject, with its components, tag, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>(4);
        internal Transform transformRef;
        // A prefab (made by Engine.CreatePrefab) is an asset: not in the scene, no life cycle, only copied.
        internal bool isPrefab;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, typeof(Transform), true)
        {
        }

        internal GameObject(string name, Type transformType, bool register)
        {
            this.name = name;
            var t = (Transform)Activator.CreateInstance(transformType, true);
            Attach(t);
            transformRef = t;
            if (register)
            {
                Engine.RegisterObject(this);
            }
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        /// <summary>
        /// Any string is stored as the tag in this stub, whereas Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformRef; (object)t != null; t = t.parentRef)
                {
                    if (!t.go.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // In the scene, not destroyed and active in the hierarchy: the objects the life cycle runs on.
        internal bool Live
        {
            get { return !destroyed && !isPrefab && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (destroyed || isPrefab)
            {
                return;
            }
            if (value)
            {
                if (activeInHierarchy)
                {
                    Engine.AwakeTree(this);
                }
            }
            else
            {
                Engine.StopInactiveCoroutines();
            }
        }

        internal void SetActiveFlag(bool value)
        {
            active = value;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adding a RectTransform (or any UI Graphic) turns the object's Transform into a RectTransform, as in Unity.
        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException("componentType");
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transformRef is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                // Any other Transform type, and a RectTransform that is already present, give back
                // the current transform in this stub; Unity instead refuses to add a second
                // Transform and returns null.
                return transformRef;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is UI.Graphic && !(transformRef is RectTransform))
            {
                ReplaceTransform(new RectTransform());
            }
            if (!isPrefab && !destroyed)
            {
                Engine.RegisterComponent(c);
                if (activeInHierarchy)
                {
                    Engine.AwakeComponent(c);
                }
            }
            return c;
        }

        private void ReplaceTransform(Transform nt)
        {
            Transform old = transformRef;
            nt.go = this;
            nt.CopyLocal(old);
            nt.parentRef = old.parentRef;
            if (old.parentRef != null)
            {
                List<Transform> siblings = old.parentRef.children;
                siblings[siblings.IndexOf(old)] = nt;
            }
            foreach (Transform child in old.children)
            {
                child.parentRef = nt;
                nt.children.Add(child);
            }
            old.children.Clear();
            old.parentRef = null;
            components[components.IndexOf(old)] = nt;
            transformRef = nt;
            old.destroyed = true;
        }

        // Finds a component of type T or of a type derived from it (GetComponent<Renderer> finds a SpriteRenderer).
        public T GetComponent<T>()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        // Among the active objects of the scene.
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects)
            {
                if (!g.destroyed && g.name == name && g.Live)
                {
                    return g;
                }
            }
            return null;
        }

        // Among the active objects of the scene.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply finds nothing here and gives null, unlike Unity,
            // which throws for an undefined tag.
            foreach (GameObject g in Engine.objects)
            {
                if (!g.destroyed && g.tag == tag && g.Live)
                {
                    return g;
                }
            }
            return null;
        }
    }
}
