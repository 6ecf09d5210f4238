// Stand-in for Unity (UnityEngine): Component, Behaviour, MonoBehaviour, coroutine yields and the message table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return (object)go == null ? null : go.transformRef; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        // A component's name is its GameObject's name.
        public override string name
        {
            get { return (object)go == null ? base.name : go.name; }
            set
            {
                if ((object)go == null)
                {
                    base.name = value;
                }
                else
                {
                    go.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        // Instantiate: copies the component's own state from the original (scripts: see Cloner).
        internal virtual void CopyFrom(Component src)
        {
        }

        // Run once when the component's object is first active in the scene.
        internal virtual void OnAwake()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal override void CopyFrom(Component src)
        {
            enabled = ((Behaviour)src).enabled;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        private MessageTable table;
        private Action update;

        internal MessageTable Messages
        {
            get { return table ?? (table = MessageTable.For(GetType())); }
        }

        // Runs the routine to its first yield now; Engine.Step resumes it after the Updates of each frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal override void OnAwake()
        {
            Messages.Invoke(this, MessageTable.Awake, null);
        }

        internal void CallUpdate()
        {
            if (update == null)
            {
                update = Messages.Bind(this, MessageTable.Update);
            }
            update();
        }
    }

    public class YieldInstruction
    {
    }

    // Waits the given seconds of scaled time (Time.deltaTime).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine()
        {
        }
    }

    // The messages a script may define, found by name (private ones and inherited ones too), cached per type.
    internal sealed class MessageTable
    {
        internal const int Awake = 0, Start = 1, Update = 2, TriggerEnter = 3, TriggerStay = 4, TriggerExit = 5,
            CollisionEnter = 6, CollisionExit = 7;

        private static readonly string[] names =
        {
            "Awake", "Start", "Update", "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D",
            "OnCollisionEnter2D", "OnCollisionExit2D"
        };

        private static readonly Type[] argTypes =
        {
            null, null, null, typeof(Collider2D), typeof(Collider2D), typeof(Collider2D),
            typeof(Collision2D), typeof(Collision2D)
        };

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, MessageTable> cache = new Dictionary<Type, MessageTable>();

        private readonly MethodInfo[] methods = new MethodInfo[names.Length];
        private readonly bool[] withArg = new bool[names.Length];

        internal static MessageTable For(Type type)
        {
            MessageTable table;
            if (!cache.TryGetValue(type, out table))
            {
                table = new MessageTable(type);
                cache[type] = table;
            }
            return table;
        }

        private MessageTable(Type type)
        {
            for (int m = 0; m < names.Length; m++)
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo mi = null;
                    if (argTypes[m] != null)
                    {
                        mi = t.GetMethod(names[m], Flags, null, new[] { argTypes[m] }, null);
                        withArg[m] = mi != null;
                    }
                    if (mi == null)
                    {
                        mi = t.GetMethod(names[m], Flags, null, Type.EmptyTypes, null);
                    }
                    if (mi != null)
                    {
                        methods[m] = mi;
                        break;
                    }
                }
            }
        }

        internal bool Has(int message)
        {
            return methods[message] != null;
        }

        // Exceptions thrown by the script are not wrapped, so they reach the caller of Engine.Step as they are.
        internal void Invoke(MonoBehaviour target, int message, object arg)
        {
            MethodInfo mi = methods[message];
            if (mi == null)
            {
                return;
            }
            // Unity catches an exception thrown by a script's message, logs it and goes on with
            // the other scripts and the rest of the frame; in this stub the exception leaves
            // Invoke and ends Engine.Step instead.
            object result = mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, withArg[message] ? new[] { arg } : null, null);
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                target.StartCoroutine(routine);
            }
        }

        internal Action Bind(MonoBehaviour target, int message)
        {
            MethodInfo mi = methods[message];
            if (mi == null)
            {
                return () => { };
            }
            if (mi.ReturnType == typeof(void) && !withArg[message])
            {
                return (Action)Delegate.CreateDelegate(typeof(Action), target, mi);
            }
            return () => Invoke(target, message, null);
        }
    }
}
