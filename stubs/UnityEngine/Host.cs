// The host program's side of the Unity stand-in, used only by the start and the tests: runs
// frames, builds scenes, sets input axes and clears the world.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static int frame;
        internal static int pendingScene = -1;
        private static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        private static List<MonoBehaviour> _loading;
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// What builds the scene of a build index; Awake and OnEnable run once it is built.
        /// </summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            Scenes[buildIndex] = build;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// Runs one frame: Start, physics and triggers, Update, coroutines, then the end of the
        /// frame's destroys and scene load.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (var behaviour in Behaviours().Where(b => !b.started))
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            // Bodies move once per frame by velocity times the frame's delta, with no gravity,
            // forces or collision response, where Unity steps physics on a fixed timestep and
            // sends FixedUpdate.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;
            // Any overlapping pair where one has a Rigidbody gets OnTriggerEnter and OnTriggerExit
            // here; Unity sends those only when one collider is a trigger and sends collision
            // messages otherwise.
            Triggers();
            // No LateUpdate follows, unlike Unity.
            foreach (var behaviour in Behaviours().Where(b => b.started))
                if (Live(behaviour))
                    behaviour.Send("Update");
            foreach (var behaviour in Behaviours())
                if (Live(behaviour))
                    behaviour.StepCoroutines();

            while (pendingDestroy.Count > 0)
            {
                var target = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                target.DestroyNow();
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                foreach (var root in objects.Where(g => g.transform.parent is null && !g.keepOnLoad).ToList())
                    root.DestroyNow();
                Time.timeSinceLevelLoad = 0f;
                _loading = new List<MonoBehaviour>();
                Scenes[index]();
                var built = _loading;
                _loading = null;
                foreach (var behaviour in built)
                    if (behaviour.gameObject.activeInHierarchy)
                        Wake(behaviour);
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and restarts time, input and the random seed.
        /// </summary>
        public static void Clear()
        {
            foreach (var root in objects.Where(g => g.transform.parent is null).ToList())
                root.DestroyNow();
            pendingDestroy.Clear();
            axes.Clear();
            _touching.Clear();
            pendingScene = -1;
            frame = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.scaledTime = Time.timeSinceLevelLoad = 0f;
            Random.generator = new System.Random(0);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (_loading != null)
            {
                if (!_loading.Contains(behaviour))
                    _loading.Add(behaviour);
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                behaviour.Send("OnEnable");
        }

        private static List<MonoBehaviour> Behaviours() =>
            Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.awoken).ToList();

        private static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static List<Collider> Colliders() =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        private static void Triggers()
        {
            var colliders = Colliders();
            var bounds = colliders.Select(c => c.bounds).ToList();
            var moving = colliders.Select(c => c.GetComponent<Rigidbody>() != null).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((moving[i] || moving[j]) && bounds[i].Intersects(bounds[j]))
                        touching.Add(a.id < b.id ? (a, b) : (b, a));
                }
            var enabled = new HashSet<Collider>(colliders);
            var entered = touching.Where(p => !_touching.Contains(p)).ToList();
            var left = _touching.Where(p => !touching.Contains(p) && enabled.Contains(p.Item1) && enabled.Contains(p.Item2)).ToList();
            _touching = touching;
            foreach (var (a, b) in entered)
            {
                Message(a, "OnTriggerEnter", b);
                Message(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in left)
            {
                Message(a, "OnTriggerExit", b);
                Message(b, "OnTriggerExit", a);
            }
        }

        private static void Message(Collider target, string message, Collider other)
        {
            foreach (var behaviour in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (behaviour.awoken && Live(behaviour))
                    behaviour.Send(message, other);
        }
    }
}
