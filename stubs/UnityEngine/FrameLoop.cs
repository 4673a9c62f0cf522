// Host frame loop of the Unity stand-in (not a Unity API): plays the engine's part - the player loop (Awake/OnEnable,
// Start, FixedUpdate with physics, Update, agents, Invoke, coroutines, deferred Destroy, scene loads), scene builders
// and prefab assets made in code. Not Unity's source; written from the game's calls and the host contract.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal sealed class Scene
        {
            public readonly string name;
            public Scene(string name) { this.name = name; }
        }

        internal sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();

        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly List<(string name, LoadSceneMode mode, bool unload)> pendingScenes = new List<(string, LoadSceneMode, bool)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Scene> loadedScenes = new List<Scene>();
        static Scene activeScene = new Scene("");
        static float fixedAccumulator;

        // Where new GameObjects go: a scene (null = the active one), or the assets; "loading" while a builder runs.
        internal struct Context { public Scene scene; public bool asset, loading; public List<GameObject> loaded; }
        static Context ctx;

        // ---- host API ----
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static GameObject Prefab(string name, Action<GameObject> build) => MakePrefab(name, build, typeof(Transform));
        public static GameObject PrefabUI(string name, Action<GameObject> build) => MakePrefab(name, build, typeof(RectTransform));

        static GameObject MakePrefab(string name, Action<GameObject> build, Type root)
        {
            Context saved = ctx;
            ctx = new Context { asset = true };
            try
            {
                var go = new GameObject(name, root);
                build?.Invoke(go);
                Resources.Prefabs[name] = go;
                return go;
            }
            finally { ctx = saved; }
        }

        public static void RunFrame(float realSeconds)
        {
            Time.frameCount++;
            Time.unscaledTime += realSeconds;
            float dt = realSeconds * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.timeSinceLevelLoad += dt;
            Advertisements.Advertisement.Deliver();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.awoken && !mb.started && !mb.destroyed && mb.isActiveAndEnabled && IsLive(mb.gameObject))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            fixedAccumulator += dt;
            // Fixed steps are not capped here: a long frame runs as many FixedUpdate and physics
            // steps as fit in it, unlike Unity, which limits that time by Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                PhysicsStep.Run(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }

            // Only FixedUpdate and Update are broadcast; LateUpdate is never sent in this loop,
            // unlike Unity, which calls it after Update each frame.
            SendAll("Update");
            AI.NavMeshAgent.MoveAll(dt);

            foreach (Invocation inv in invokes.ToArray())
            {
                if (!inv.target) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due) continue;
                invokes.Remove(inv);
                if (FindMethod(inv.target.GetType(), inv.method, 0) == null)
                    Console.Error.WriteLine("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Send(inv.target, inv.method);
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);

            // end of frame
            for (int guard = 0; guard < 100; guard++)
            {
                var due = pendingDestroy.FindAll(p => p.due <= Time.time);
                if (due.Count == 0) break;
                pendingDestroy.RemoveAll(p => p.due <= Time.time);
                foreach (var p in due) DestroyNow(p.obj);
            }
            var ops = pendingScenes.ToArray();
            pendingScenes.Clear();
            foreach (var op in ops) if (op.unload) Unload(op.name); else Load(op.name, op.mode);
            Input.EndFrame();
        }

        // OnApplicationPause(bool) to every running script (the host's "app sent to background").
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && IsLive(mb.gameObject) && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            foreach (ScriptableObject so in scriptables) so.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); scriptables.Clear();
            pendingDestroy.Clear(); pendingScenes.Clear(); builders.Clear(); loadedScenes.Clear();
            PhysicsStep.contacts.Clear();
            Resources.Prefabs.Clear();
            Advertisements.Advertisement.Deliver(true);
            activeScene = new Scene("");
            ctx = default;
            fixedAccumulator = 0f;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.timeSinceLevelLoad = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
        }

        // ---- object life ----
        internal static void Register(GameObject go)
        {
            go.isAsset = ctx.asset;
            go.scene = ctx.asset ? null : ctx.scene ?? activeScene;
            go.loading = ctx.loading;
            if (ctx.loading) ctx.loaded.Add(go);
            objects.Add(go);
        }

        internal static bool IsLive(GameObject go) => !go.isAsset && !go.loading && !go.destroyed;

        internal static void BeginCreate(GameObject parent, out Context saved)
        {
            saved = ctx;
            if (parent != null)
                ctx = new Context { scene = parent.scene, asset = parent.isAsset, loading = parent.loading, loaded = parent.loading ? ctx.loaded : null };
        }

        internal static void EndCreate(Context saved) => ctx = saved;

        internal static void Born(GameObject go)
        {
            if (IsLive(go)) Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) AwakeAndEnable(mb);
            foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabledField && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform t in go.transform.children.ToArray()) Deactivate(t.gameObject);
        }

        // A script whose object goes inactive or is destroyed: its coroutines stop, then OnDisable.
        static void Disable(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
            if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!IsLive(go)) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is AI.NavMeshAgent agent && !b.enabledField) agent.hasPath = false;
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !IsLive(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledField && !mb.enableSent) { mb.enableSent = true; Send(mb, "OnEnable"); }
            else if (!mb.enabledField && mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && go.isAsset) Console.Error.WriteLine("Destroying assets is not permitted: " + obj.name);
            else pendingDestroy.Add((obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (IsLive(go) && go.activeInHierarchy) Deactivate(go);
                    DestroyTree(go, IsLive(go));
                    go.transform.AttachTo(null);
                    break;
                case Transform _:
                    Console.Error.WriteLine("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb && IsLive(c.gameObject)) EndScript(mb);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour script) behaviours.Remove(script);
                    break;
                case ScriptableObject so:
                    so.destroyed = true;
                    scriptables.Remove(so);
                    break;
            }
        }

        static void EndScript(MonoBehaviour mb)
        {
            Disable(mb);
            if (mb.awoken) Send(mb, "OnDestroy");
        }

        static void DestroyTree(GameObject go, bool messages)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (messages && mb.awoken) Send(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
            }
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject, messages);
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- scenes ----
        internal static void QueueScene(string name, LoadSceneMode mode, bool unload) => pendingScenes.Add((name, mode, unload));

        static void Load(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.isAsset && !go.destroyed && go.transform.parent == null) DestroyNow(go);
                loadedScenes.Clear();
                Time.timeSinceLevelLoad = 0f;
            }
            var scene = new Scene(name);
            loadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single) activeScene = scene;

            Context saved = ctx;
            var loaded = new List<GameObject>();
            ctx = new Context { scene = scene, loading = true, loaded = loaded };
            try { build(); }
            finally { ctx = saved; }
            foreach (GameObject go in loaded) go.loading = false;
            foreach (GameObject go in loaded)
            {
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) AwakeAndEnable(mb);
            }
        }

        static void Unload(string name)
        {
            Scene scene = loadedScenes.Find(s => s.name == name);
            if (scene == null) return;
            foreach (GameObject go in objects.ToArray())
                if (go.scene == scene && !go.destroyed && go.transform.parent == null) DestroyNow(go);
            loadedScenes.Remove(scene);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The script's own method of that name (private too; the most derived one, so overrides win).
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && x.GetParameters().Length == argc) { m = x; break; }
            methods[(type, name, argc)] = m;
            return m;
        }

        internal static void Send(Object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object r = m.Invoke(target, args);
                // Any message method that returns IEnumerator is started as a coroutine, whatever
                // its name, unlike Unity, which allows this for some messages such as Start but
                // rejects it for Update.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static void SendAll(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started || mb.destroyed || !mb.enabledField || FindMethod(mb.GetType(), name, 0) == null) continue;
                if (mb.gameObject.activeInHierarchy) Send(mb, name);
            }
        }
    }
}
