// Stand-in for the Unity engine, which cannot run here: the one world of objects and the frame
// loop. Host is what a program playing the engine's part calls: it sets the pointer and steps
// frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // The pointer (mouse button 0 or first touch) as the host sets it for the next frame.
        public static bool pointerPressed;
        public static Vector3 pointerPosition;

        // One frame: input, Start, triggers, Update, then due Invokes.
        public static void Step(float frameTime)
        {
            Input.NextFrame(pointerPressed, pointerPosition);
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in World.behaviours.ToList())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    World.Send(behaviour, "Start");
                }
            }
            World.DetectTriggers();
            foreach (var behaviour in World.behaviours.ToList())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled)
                {
                    World.Send(behaviour, "Update");
                }
            }
            var due = World.invokes.Where(i => i.time <= Time.time).ToList();
            World.invokes.RemoveAll(due.Contains);
            foreach (var invoke in due)
            {
                World.Send(invoke.target, invoke.method);
            }
        }

        // Destroys every object, so the next scene starts from nothing; nothing else destroys.
        public static void Unload()
        {
            foreach (var o in World.objects)
            {
                o.destroyed = true;
            }
            World.objects.Clear();
            World.behaviours.Clear();
            World.colliders.Clear();
            World.invokes.Clear();
            World.touching.Clear();
        }
    }

    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();

        internal static void Register(Component component)
        {
            if (component is Behaviour behaviour)
            {
                behaviours.Add(behaviour);
            }
            else if (component is BoxCollider collider)
            {
                colliders.Add(collider);
            }
        }

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
            invokes.Add((target, method, Time.time + delay));

        // Sends Awake and OnEnable, or OnDisable, where an object's activeInHierarchy changed.
        internal static void RefreshActive(GameObject gameObject)
        {
            bool active = gameObject.activeInHierarchy;
            if (active != gameObject.wasActive)
            {
                gameObject.wasActive = active;
                foreach (var behaviour in gameObject.components.OfType<Behaviour>().ToList())
                {
                    if (active)
                    {
                        behaviour.Activate();
                    }
                    else
                    {
                        behaviour.Deactivate();
                    }
                }
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                RefreshActive(child.gameObject);
            }
        }

        // A message is the first method of that name up the class chain, private ones too.
        internal static void Send(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message, argument?.GetType());
            if (!messages.TryGetValue(key, out var method))
            {
                var parameters = argument == null ? Type.EmptyTypes : new[] { typeof(Collider) };
                for (Type t = key.Item1; method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                }
                messages[key] = method;
            }
            // An exception thrown by a message leaves Step at once here, while Unity logs it and
            // goes on with the frame.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        // OnTriggerEnter goes to both objects when two enabled colliders start to overlap.
        internal static void DetectTriggers()
        {
            // Any two enabled colliders on active objects count, with no trigger flag or Rigidbody
            // checked and no OnTriggerStay or OnTriggerExit sent, unlike Unity, which needs a
            // trigger collider and a Rigidbody on one of the pair.
            var live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].Overlaps(live[j]))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                {
                    foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Send(behaviour, "OnTriggerEnter", other);
                    }
                }
            }
            touching = now;
        }
    }
}
