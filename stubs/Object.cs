// Stand-in for Unity (UnityEngine): Object (null semantics, Destroy, Instantiate) and SerializeField.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        private static int nextId;

        internal readonly int id = ++nextId;
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return id;
        }

        internal static bool IsAlive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a);
            bool bNull = !IsAlive(b);
            if ((object)a == null || (object)b == null)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        // Destroyed at the end of the current frame (Engine.Step); children go with their parent.
        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        // The copy keeps the original's local position and rotation and has no parent.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, default(Vector3), default(Quaternion));
        }

        // The copy becomes a child of parent, with the original's local position and rotation.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, default(Vector3), default(Quaternion));
        }

        // position and rotation are world values.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }
    }

    // Instantiate: a deep copy of a GameObject and its children.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> scriptFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null or destroyed.");
            }
            GameObject srcRoot = original as GameObject;
            if ((object)srcRoot == null && original is Component)
            {
                srcRoot = ((Component)original).gameObject;
            }
            // Instantiating any other Object, such as a Material, throws here. Unity's Instantiate
            // also copies other Object types, such as materials and ScriptableObjects.
            if ((object)srcRoot == null)
            {
                throw new ArgumentException("Only a GameObject or a Component can be instantiated: " + original.GetType().Name);
            }

            bool prefab = (object)parent != null && parent.gameObject.isPrefab;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copyRoot = CopyTree(srcRoot, prefab, map, pairs);
            copyRoot.name = srcRoot.name + "(Clone)";

            foreach (var pair in pairs)
            {
                pair.Value.CopyFrom(pair.Key);
                if (pair.Key is MonoBehaviour)
                {
                    CopyScriptFields(pair.Key, pair.Value, map);
                }
            }

            if ((object)parent != null)
            {
                copyRoot.transform.AttachTo(parent);
            }
            if (placed)
            {
                copyRoot.transform.position = position;
                copyRoot.transform.rotation = rotation;
            }

            if (!prefab)
            {
                Engine.RegisterTree(copyRoot.transform);
                if (copyRoot.activeInHierarchy)
                {
                    Engine.AwakeTree(copyRoot);
                }
            }
            return original is GameObject ? copyRoot : map[original];
        }

        private static GameObject CopyTree(GameObject src, bool prefab, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform srcT = src.transform;
            var copy = new GameObject(src.name, srcT.GetType(), false);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.SetActiveFlag(src.activeSelf);
            copy.isPrefab = prefab;
            copy.transform.CopyLocal(srcT);
            map[src] = copy;
            map[srcT] = copy.transform;

            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var dst = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(dst);
                map[c] = dst;
                pairs.Add(new KeyValuePair<Component, Component>(c, dst));
            }
            foreach (Transform child in srcT.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, prefab, map, pairs);
                childCopy.transform.AttachTo(copy.transform);
            }
            return copy;
        }

        // Unity copies a script's public and [SerializeField] fields (inherited ones too).
        private static void CopyScriptFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] result;
            if (scriptFields.TryGetValue(type, out result))
            {
                return result;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] fields are not copied, as in Unity
                    if (f.IsInitOnly || f.IsNotSerialized)
                    {
                        continue;
                    }
#pragma warning restore SYSLIB0050
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            scriptFields[type] = result;
            return result;
        }

        // An Object inside the copied hierarchy is replaced by its copy; lists and arrays get new containers.
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array result = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        result.SetValue(Remap(result.GetValue(i), map), i);
                    }
                }
                return result;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var source = (IList)value;
                var result = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object item in source)
                {
                    // List items that are not Objects are shared with the original rather than
                    // copied. Unity gives the copy its own instance of each item of a serializable
                    // class.
                    result.Add(item is Object ? Remap(item, map) : item);
                }
                return result;
            }
            // Any other value is shared by reference with the original, including an instance of a
            // plain [Serializable] class or of a type Unity does not serialize, such as a
            // Dictionary. Unity gives the copy its own instance of a serializable class and leaves
            // unserializable fields at their defaults.
            return value;
        }
    }
}
