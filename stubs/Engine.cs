// Stand-in for Unity (UnityEngine): Engine, the runner's side of the stand-in: the frame step, the life cycle,
// the scene registry and the live objects. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        // Live scene objects and components (destroyed ones are dropped at the end of each frame).
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<AudioSource> audioSources = new List<AudioSource>();
        internal static readonly List<Camera> cameras = new List<Camera>();

        private static readonly List<GameObject> prefabs = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<AudioSource> pendingPlays = new List<AudioSource>();
        private static readonly List<MonoBehaviour> updateList = new List<MonoBehaviour>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static AsyncOperation pendingLoad;
        private static int buildDepth;
        private static bool anyDead;
        private static double physicsTime;

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int startFrame;
            public bool waiting;
            public double resumeAt;
            public bool done;
        }

        // Number of frames stepped since the last Reset.
        public static int Frame { get; private set; }

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }

        // The scene last loaded (null before any).
        public static string SceneName { get; private set; }

        public static event Action<AudioSource> SoundPlayed;
        public static event Action<string> SceneLoaded;

        // All live scene objects, active or not, in creation order (prefabs are not listed).
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                for (int i = 0; i < objects.Count; i++)
                {
                    if (!objects[i].destroyed)
                    {
                        yield return objects[i];
                    }
                }
            }
        }

        public static void Step(params KeyCode[] held)
        {
            Step((IEnumerable<KeyCode>)held);
        }

        // One frame, in Unity's order: input, time, Start, fixed physics steps with their messages, Update,
        // coroutines, audio time, scene loading, then the objects given to Destroy.
        public static void Step(IEnumerable<KeyCode> held)
        {
            Input.SetHeld(held);
            Time.BeginFrame(Frame + 1);
            RunStarts();
            PlayPendingSounds();
            RunPhysics();
            RunUpdates();
            RunCoroutines();
            RunAudio();
            RunSceneLoad();
            RunDestroyQueue();
            Compact();
            Frame++;
        }

        // Back to a blank engine: every object and prefab destroyed, scenes and event handlers dropped,
        // input, time, Random (seed 0), gravity and the layer matrix back to their defaults.
        // Application.dataPath, persistentDataPath and version, and the layer names, are kept.
        public static void Reset()
        {
            DestroyScene();
            foreach (GameObject p in prefabs)
            {
                MarkDestroyed(p);
            }
            prefabs.Clear();
            scenes.Clear();
            SceneName = null;
            pendingLoad = null;
            SoundPlayed = null;
            SceneLoaded = null;
            Input.Clear();
            Time.Reset();
            // Random is reseeded with 0 on every Reset, so runs repeat exactly; Unity seeds it
            // differently on each launch.
            Random.InitState(0);
            Physics2D.ResetSettings();
            Screen.Reset();
            QualitySettings.Reset();
            QuitRequested = false;
            Frame = 0;
            physicsTime = 0;
            buildDepth = 0;
            anyDead = false;
        }

        // The project's layer names (its settings), index = layer number; kept by Reset.
        public static void SetLayerNames(params string[] names)
        {
            LayerMask.layerNumbers.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != null)
                {
                    LayerMask.layerNumbers[names[i]] = i;
                }
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Synchronous: destroys every scene object, then runs the scene's builder inside Build.
        public static void LoadScene(string name)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered (Engine.RegisterScene).");
            }
            DestroyScene();
            pendingLoad = null;
            SceneName = name;
            // Unlike Unity's SceneManager.LoadScene, which finishes on the next frame, the new
            // scene's objects here exist, and are awake, when this call returns.
            Build(build);
            if (SceneLoaded != null)
            {
                SceneLoaded(name);
            }
        }

        // Runs build with Awake held back, then wakes what it made (as a scene load does): the builder can
        // set the scripts' fields after AddComponent and they are seen in Awake.
        internal static void Build(Action build)
        {
            buildDepth++;
            try
            {
                build();
            }
            finally
            {
                buildDepth--;
            }
            if (buildDepth == 0)
            {
                AwakePending();
            }
        }

        // A prefab: an asset outside the scene. It and the objects put under it (transform.SetParent) get no
        // Awake, Start, Update or physics and are not found by Find; Instantiate copies it into the scene.
        public static GameObject CreatePrefab(string name)
        {
            var g = new GameObject(name, typeof(Transform), false);
            g.isPrefab = true;
            prefabs.Add(g);
            return g;
        }

        internal static void RaiseSoundPlayed(AudioSource source)
        {
            if (SoundPlayed != null)
            {
                SoundPlayed(source);
            }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered (Engine.RegisterScene).");
            }
            pendingLoad = new AsyncOperation();
            pendingLoad.sceneName = name;
            return pendingLoad;
        }

        // ---- registry ----

        internal static void RegisterObject(GameObject g)
        {
            objects.Add(g);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
            }
            else if (c is Collider2D)
            {
                colliders.Add((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Add((Rigidbody2D)c);
            }
            else if (c is AudioSource)
            {
                audioSources.Add((AudioSource)c);
            }
            else if (c is Camera)
            {
                cameras.Add((Camera)c);
            }
        }

        private static void UnregisterComponent(Component c)
        {
            if (c is MonoBehaviour)
            {
                behaviours.Remove((MonoBehaviour)c);
            }
            else if (c is Collider2D)
            {
                colliders.Remove((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Remove((Rigidbody2D)c);
            }
            else if (c is AudioSource)
            {
                audioSources.Remove((AudioSource)c);
            }
            else if (c is Camera)
            {
                cameras.Remove((Camera)c);
            }
        }

        internal static void RegisterTree(Transform t)
        {
            objects.Add(t.go);
            foreach (Component c in t.go.components)
            {
                RegisterComponent(c);
            }
            foreach (Transform child in t.children)
            {
                RegisterTree(child);
            }
        }

        // Moves a hierarchy into a prefab (out of the scene) or out of one (into the scene).
        internal static void SetPrefabState(Transform t, bool prefab)
        {
            SetPrefabFlags(t, prefab);
            if (prefab)
            {
                StopInactiveCoroutines();
            }
            else if (t.go.activeInHierarchy)
            {
                AwakeTree(t.go);
            }
        }

        private static void SetPrefabFlags(Transform t, bool prefab)
        {
            GameObject g = t.go;
            if (g.isPrefab != prefab)
            {
                g.isPrefab = prefab;
                if (prefab)
                {
                    objects.Remove(g);
                    foreach (Component c in g.components)
                    {
                        UnregisterComponent(c);
                    }
                }
                else
                {
                    objects.Add(g);
                    foreach (Component c in g.components)
                    {
                        RegisterComponent(c);
                    }
                }
            }
            foreach (Transform child in t.children)
            {
                SetPrefabFlags(child, prefab);
            }
        }

        // ---- life cycle ----

        internal static void AwakeComponent(Component c)
        {
            if (buildDepth > 0 || c.awoken || c.destroyed)
            {
                return;
            }
            c.awoken = true;
            c.OnAwake();
        }

        // Awake for the components of the active part of a hierarchy that were not woken yet.
        internal static void AwakeTree(GameObject root)
        {
            if (buildDepth > 0 || !root.Live)
            {
                return;
            }
            var list = new List<Component>();
            CollectActive(root.transformRef, list);
            foreach (Component c in list)
            {
                if (!c.awoken && !c.destroyed && c.go.Live)
                {
                    AwakeComponent(c);
                }
            }
        }

        private static void CollectActive(Transform t, List<Component> list)
        {
            if (!t.go.activeSelf)
            {
                return;
            }
            list.AddRange(t.go.components);
            foreach (Transform child in t.children)
            {
                CollectActive(child, list);
            }
        }

        private static void AwakePending()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject g = objects[i];
                if (g.destroyed || !g.Live)
                {
                    continue;
                }
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.awoken && !c.destroyed && (object)c.go == g && g.Live)
                    {
                        AwakeComponent(c);
                    }
                }
            }
        }

        internal static void QueuePlayOnAwake(AudioSource source)
        {
            pendingPlays.Add(source);
        }

        private static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started || b.destroyed || !b.awoken || !b.enabled || !b.go.Live)
                {
                    continue;
                }
                b.started = true;
                b.Messages.Invoke(b, MessageTable.Start, null);
            }
        }

        private static void PlayPendingSounds()
        {
            if (pendingPlays.Count == 0)
            {
                return;
            }
            AudioSource[] batch = pendingPlays.ToArray();
            pendingPlays.Clear();
            foreach (AudioSource a in batch)
            {
                if (!a.destroyed && a.enabled && !a.isPlaying && a.go.Live)
                {
                    a.Play();
                }
            }
        }

        // floor(accumulated scaled time / FrameStep) fixed steps; none while timeScale is 0.
        private static void RunPhysics()
        {
            physicsTime += Time.deltaTime;
            int steps = (int)Math.Floor(physicsTime / FrameStep + 1e-4);
            if (steps <= 0)
            {
                return;
            }
            physicsTime = Math.Max(0.0, physicsTime - steps * (double)FrameStep);
            for (int i = 0; i < steps; i++)
            {
                // Each fixed step is FrameStep (1/60 s) here, while Unity's default fixed timestep
                // is 0.02 s.
                Physics2D.Simulate(FrameStep);
            }
        }

        // The behaviours started, enabled and active when the Updates begin; one destroyed, disabled or
        // deactivated meanwhile is skipped.
        private static void RunUpdates()
        {
            updateList.Clear();
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && !b.destroyed && b.enabled && b.Messages.Has(MessageTable.Update) && b.go.Live)
                {
                    updateList.Add(b);
                }
            }
            for (int i = 0; i < updateList.Count; i++)
            {
                MonoBehaviour b = updateList[i];
                if (!b.destroyed && b.enabled && b.go.Live)
                {
                    b.CallUpdate();
                }
            }
            updateList.Clear();
        }

        private static void RunAudio()
        {
            for (int i = 0; i < audioSources.Count; i++)
            {
                AudioSource a = audioSources[i];
                if (a.isPlaying && !a.destroyed && a.enabled && a.go.Live)
                {
                    a.time += Time.unscaledDeltaTime;
                }
            }
        }

        private static void RunSceneLoad()
        {
            AsyncOperation op = pendingLoad;
            if (op == null)
            {
                return;
            }
            // Progress grows by 0.1 for each frame instead of tracking real loading. The load
            // happens on the tenth RunSceneLoad after the call: ticks 1 to 9 reach 0.9, and the
            // next one loads.
            if (op.progress < 0.9f - 0.0001f)
            {
                op.ticks++;
                op.progress = Math.Min(0.9f, op.ticks * 0.1f);
                return;
            }
            pendingLoad = null;
            LoadScene(op.sceneName);
            op.progress = 1f;
            op.isDone = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException("routine");
            }
            // As in Unity, nothing runs on an inactive (or destroyed) object.
            if (owner.destroyed || (object)owner.go == null || !owner.go.Live)
            {
                return null;
            }
            var r = new Routine();
            r.owner = owner;
            r.startFrame = Time.frameCount;
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        // Runs the routine to its next yield: null (or anything else) = next frame, WaitForSeconds = that many
        // seconds of scaled time, an IEnumerator = run it first.
        private static void Advance(Routine r)
        {
            try
            {
                while (true)
                {
                    IEnumerator top = r.stack.Peek();
                    if (!top.MoveNext())
                    {
                        r.stack.Pop();
                        if (r.stack.Count == 0)
                        {
                            r.done = true;
                            return;
                        }
                        continue;
                    }
                    if (r.owner.destroyed || !r.owner.go.Live)
                    {
                        r.done = true;
                        return;
                    }
                    object y = top.Current;
                    WaitForSeconds w = y as WaitForSeconds;
                    if (w != null)
                    {
                        r.waiting = true;
                        r.resumeAt = Time.timeD + w.seconds;
                        return;
                    }
                    IEnumerator nested = y as IEnumerator;
                    if (nested != null)
                    {
                        r.stack.Push(nested);
                        continue;
                    }
                    // Any other yielded value, such as a Coroutine or an AsyncOperation, resumes
                    // on the next frame here, whereas Unity waits for it to finish.
                    r.waiting = false;
                    return;
                }
            }
            catch
            {
                r.done = true;
                // Unity logs an exception thrown in a coroutine and stops only that coroutine.
                // Here it escapes from Step or StartCoroutine to the caller.
                throw;
            }
        }

        private static void RunCoroutines()
        {
            int n = routines.Count;
            for (int i = 0; i < n; i++)
            {
                Routine r = routines[i];
                if (r.done)
                {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.go.Live)
                {
                    r.done = true;
                    continue;
                }
                if (r.startFrame == Time.frameCount || (r.waiting && Time.timeD < r.resumeAt - 1e-6))
                {
                    continue;
                }
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // Unity stops a script's coroutines when its object is deactivated.
        internal static void StopInactiveCoroutines()
        {
            foreach (Routine r in routines)
            {
                if (!r.done && (r.owner.destroyed || !r.owner.go.Live))
                {
                    r.done = true;
                }
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsAlive(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        private static void RunDestroyQueue()
        {
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                DestroyNow(destroyQueue[i]);
            }
            destroyQueue.Clear();
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            GameObject g = obj as GameObject;
            if ((object)g != null)
            {
                g.transformRef.Detach();
                MarkDestroyed(g);
                return;
            }
            if (obj is Transform)
            {
                // Unity refuses to destroy a Transform; destroy its GameObject instead.
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                c.go.components.Remove(c);
                c.destroyed = true;
                anyDead = true;
                return;
            }
            obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            anyDead = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in g.transformRef.children)
            {
                MarkDestroyed(child.go);
            }
        }

        private static void DestroyScene()
        {
            foreach (GameObject g in objects)
            {
                if (!g.destroyed)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            audioSources.Clear();
            cameras.Clear();
            routines.Clear();
            destroyQueue.Clear();
            pendingPlays.Clear();
            updateList.Clear();
            Physics2D.ClearContacts();
            anyDead = false;
        }

        private static void Compact()
        {
            if (!anyDead)
            {
                return;
            }
            anyDead = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(c => c.destroyed);
            audioSources.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
        }
    }
}
