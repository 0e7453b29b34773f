// Stand-in for the Unity engine, written for this project: the player loop that runs the scripts,
// and the host calls that build a scene, run frames, feed input and set Inspector values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: one global scene, run a frame at a time.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        static readonly List<Object> destroyed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static double clock;
        static double fixedClock;
        static int frameCount;
        static Event queuedEvent;

        /// <summary>
        /// Empties the scene and restarts the clocks and the input, as a fresh start of the game.
        /// </summary>
        public static void Reset()
        {
            foreach (var component in components)
            {
                component.destroyed = component.gameObject.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyed.Clear();
            keys.Clear();
            pressedKeys.Clear();
            InputAction.all.Clear();
            Physics2D.Clear();
            queuedEvent = null;
            clock = fixedClock = 0;
            Time.timeScale = 1;
            SceneManagement.SceneManager.active = default;
        }

        /// <summary>
        /// Runs frames of 1/60 s scaled by Time.timeScale.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                frameCount++;
                // Each frame lasts exactly 1/60 s times timeScale, so runs repeat exactly. In
                // Unity, deltaTime is the real time measured between frames.
                Time.deltaTime = Time.timeScale / 60f;
                clock += Time.deltaTime;
                keys.UnionWith(pressedKeys);
                pressedKeys.Clear();
                Event.current = queuedEvent;
                queuedEvent = null;
                foreach (var behaviour in Behaviours())
                {
                    // Awake and OnEnable wait for the start of the next Frame here. Unity sends
                    // them inside AddComponent when the object is active, so a script added
                    // between frames runs no Awake until then.
                    if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                    if (!behaviour.enabledCalled && Live(behaviour))
                    {
                        behaviour.enabledCalled = true;
                        Send(behaviour, "OnEnable");
                    }
                }
                foreach (var behaviour in Behaviours())
                {
                    if (!behaviour.started && Live(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
                for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime - 1e-6; fixedClock -= Time.fixedDeltaTime)
                {
                    float frameDelta = Time.deltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Call("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                    Time.deltaTime = frameDelta;
                }
                Call("Update");
                foreach (var coroutine in coroutines.ToArray())
                {
                    if (coroutine.owner.destroyed || !Live(coroutine.owner.gameObject))
                    {
                        coroutines.Remove(coroutine);
                    }
                    else if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && clock >= coroutine.resumeAt - 1e-6)
                    {
                        Advance(coroutine);
                    }
                }
                foreach (var agent in components.OfType<AI.NavMeshAgent>().Where(Live).ToArray())
                {
                    agent.Move(Time.deltaTime);
                }
                Call("LateUpdate");
                if (Event.current != null)
                {
                    // OnGUI runs at most once a frame and only after Scroll has queued an event.
                    // Unity calls it every frame, once for each GUI event.
                    Call("OnGUI");
                }
                keys.Clear();
                while (destroyed.Count > 0)
                {
                    var o = destroyed[0];
                    destroyed.RemoveAt(0);
                    if (o is GameObject go)
                    {
                        DestroyObject(go);
                    }
                    else if (o is Component component)
                    {
                        DestroyComponent(component);
                    }
                    o.destroyed = true;
                }
            }
        }

        /// <summary>
        /// Presses a key for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        /// <summary>
        /// Queues a scroll-wheel event for the next frame's OnGUI.
        /// </summary>
        public static void Scroll(float deltaY)
        {
            queuedEvent = new Event { isScrollWheel = true, delta = new Vector2(0, deltaY) };
        }

        /// <summary>
        /// Presses an Input System control by its binding path, such as "&lt;Gamepad&gt;/buttonSouth".
        /// </summary>
        public static void Press(string path)
        {
            InputAction.Drive(path, 1f, true);
        }

        public static void Release(string path)
        {
            InputAction.Drive(path, 0f, false);
        }

        /// <summary>
        /// Moves a stick to a value; back at zero it is released.
        /// </summary>
        public static void Move(string path, Vector2 value)
        {
            InputAction.Drive(path, value, value != Vector2.zero);
        }

        /// <summary>
        /// Takes an object out of the scene to serve as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject prefab)
        {
            prefab.prefab = true;
            objects.Remove(prefab);
            components.RemoveAll(c => c.gameObject == prefab);
            foreach (var child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
            return prefab;
        }

        /// <summary>
        /// Sets a field the Inspector shows (public or [SerializeField]) as the scene would; an enum
        /// takes its value's name.
        /// </summary>
        public static T Set<T>(this T target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, Fields);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    f.SetValue(target, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value.ToString()) : value);
                    return target;
                }
            }
            throw new ArgumentException($"{target.GetType().Name} shows no field {field}");
        }

        /// <summary>
        /// Gives a new script's shown lists and arrays empty values, as Unity's serializer does.
        /// </summary>
        internal static void Serialize(Component component)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && component is MonoBehaviour; type = type.BaseType)
            {
                foreach (var f in type.GetFields(Fields))
                {
                    var t = f.FieldType;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(component) == null
                        && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        f.SetValue(component, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
                    }
                }
            }
        }

        internal static bool Live(Component c)
        {
            return !c.destroyed && Live(c.gameObject) && (!(c is Behaviour b) || b.enabled);
        }

        static bool Live(GameObject go)
        {
            return !go.destroyed && !go.prefab && go.activeInHierarchy;
        }

        /// <summary>
        /// The scripts by their DefaultExecutionOrder, then in the order they were added.
        /// </summary>
        static MonoBehaviour[] Behaviours()
        {
            return components.OfType<MonoBehaviour>().OrderBy(b => Order(b.GetType())).ToArray();
        }

        static int Order(Type type)
        {
            if (!orders.TryGetValue(type, out var order))
            {
                orders[type] = order = type.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            }
            return order;
        }

        static void Call(string message)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && Live(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Sends a message to every live script on the object.
        /// </summary>
        internal static void SendMessage(GameObject go, string message, object argument)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (Live(behaviour))
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        /// <summary>
        /// Calls the message on the script, private or declared in a base class; a throw is logged
        /// and the frame goes on.
        /// </summary>
        static void Send(Component component, string message, object argument = null)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, Fields);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs the routine to its next yield: null waits a frame, WaitForSeconds scaled time.
        /// </summary>
        static void Advance(Coroutine coroutine)
        {
            bool running;
            try
            {
                running = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                running = false;
            }
            if (!running)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frameCount;
            // Only WaitForSeconds is understood. Any other yielded value, such as
            // WaitForEndOfFrame or a Coroutine, waits just one frame here, unlike Unity.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        internal static void Disable(GameObject go)
        {
            foreach (var component in go.components)
            {
                Disable(component);
            }
            foreach (var child in go.transform.children)
            {
                Disable(child.gameObject);
            }
        }

        internal static void Disable(Component component)
        {
            if (component.enabledCalled)
            {
                component.enabledCalled = false;
                Send(component, "OnDisable");
            }
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !destroyed.Contains(o))
            {
                destroyed.Add(o);
            }
        }

        static void DestroyObject(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
            {
                DestroyObject(child.gameObject);
            }
            foreach (var component in go.components.ToArray())
            {
                DestroyComponent(component);
            }
            go.transform.Attach(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component component)
        {
            Disable(component);
            if (component.awoken)
            {
                Send(component, "OnDestroy");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            components.Remove(component);
        }

        internal static void Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = go;
            foreach (var component in original.components)
            {
                var copy = (Component)component.Copy();
                copy.awoken = copy.enabledCalled = copy.started = false;
                if (copy is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                }
                map[component] = go.AddComponent(copy);
            }
            go.transform.Attach(parent);
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, go.transform, map);
            }
        }

        internal static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(Fields))
                {
                    if (f.GetValue(copy) is Object o && map.TryGetValue(o, out var mapped))
                    {
                        f.SetValue(copy, mapped);
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time => (float)Host.clock;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist, numbered from 0 in this order, so their values differ from
        /// Unity's KeyCode, where Space is 32.
        /// </summary>
        None, Space, E, F, H, I, N, O, P, R, U, Y
    }

    public static class Input
    {
        /// <summary>
        /// Counts only keys pressed through Host.Press, while Unity's anyKeyDown also counts mouse
        /// buttons.
        /// </summary>
        public static bool anyKeyDown => Host.keys.Count > 0;

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public class Event
    {
        public static Event current;
        public bool isScrollWheel;
        public Vector2 delta;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }

        /// <summary>
        /// Draws nothing, where Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, where Unity shows gizmos in the Scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// An int between min and max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            // No scene content is built, and Load only removes the old objects. A scene loaded by
            // name gets buildIndex -1, and one loaded by index gets no name, whereas Unity fills
            // both from the build settings.
            Load(new Scene { name = sceneName, buildIndex = -1 });
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(new Scene { buildIndex = sceneBuildIndex });
        }

        /// <summary>
        /// Destroys every object not kept with DontDestroyOnLoad; the new scene is the active one.
        /// </summary>
        static void Load(Scene scene)
        {
            active = scene;
            foreach (var go in Host.objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                Object.Destroy(go);
            }
        }
    }
}
