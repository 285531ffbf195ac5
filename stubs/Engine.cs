// Stand-in for Unity (UnityEngine, UnityEngine.SceneManagement): the frame loop that the host runs,
// the scenes it registers, time, keyboard input and the application. Not an engine: no physics,
// rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it registers the scenes in build order and runs the frames.
    /// </summary>
    public static class Engine
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> pendingDestroy = new HashSet<Object>();
        internal static int pendingScene = -1;
        internal static int activeScene = -1;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float waited;
        }

        /// <summary>
        /// Set by Application.Quit: the host's loop ends.
        /// </summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// The running scene's game objects, inactive ones included, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Forgets the scenes, the running scene and the time scale, as at the start of a program.
        /// </summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            activeScene = -1;
            pendingScene = -1;
            HasQuit = false;
            Time.timeScale = 1f;
        }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(scene => scene.Key == name);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + name + "' is not in the build settings");
            }
            return index;
        }

        internal static string SceneName(int index)
        {
            return index < 0 ? "" : scenes[index].Key;
        }

        /// <summary>
        /// Runs one frame with these keys pressed for it; true when it ended by building a new scene.
        /// </summary>
        public static bool Frame(params KeyCode[] keys)
        {
            Input.keys = keys;
            Event.current = new Event { isKey = keys.Length > 0, keyCode = keys.Length > 0 ? keys[0] : KeyCode.None };
            // Behaviours added during the frame wait for the next one, as they have not started.
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            if (Time.timeScale > 0)
            {
                Send(behaviours, "FixedUpdate");
            }
            Send(behaviours, "Update");
            RunRoutines();
            Send(behaviours, "OnGUI");
            Input.keys = new KeyCode[0];
            Event.current = new Event();
            return EndFrame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started)
                {
                    Call(behaviour, message, null);
                }
            }
        }

        /// <summary>
        /// Calls the script's method of that name, if it has one and is active and enabled; the
        /// argument is given only to messages that take one. Exceptions are not swallowed.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string message, object argument)
        {
            if (!behaviour.isActiveAndEnabled)
            {
                return;
            }
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method != null)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add(new Routine { owner = owner, body = body });
            }
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.isActiveAndEnabled)
                {
                    continue;
                }
                routine.waited += Time.deltaTime;
                if (routine.body.Current is WaitForSeconds wait && routine.waited < wait.seconds - 0.0001f)
                {
                    continue;
                }
                routine.waited = 0;
                if (!routine.body.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
        }

        static bool EndFrame()
        {
            foreach (Object obj in pendingDestroy)
            {
                if (obj is GameObject gameObject)
                {
                    DestroyNow(gameObject);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            pendingDestroy.Clear();
            routines.RemoveAll(routine => routine.owner.destroyed);
            if (pendingScene >= 0)
            {
                activeScene = pendingScene;
                pendingScene = -1;
                Unload();
                scenes[activeScene].Value();
                return true;
            }
            return false;
        }

        static void DestroyNow(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
        }

        static void Unload()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            routines.Clear();
            pendingDestroy.Clear();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// Each frame is one fixed step of 0.02 s, scaled.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f * timeScale; }
        }
    }

    public enum KeyCode
    {
        None,
        UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, KeypadEnter, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    /// <summary>
    /// Keys are pressed by the host for one frame, so a key is held exactly in the frame it goes down.
    /// </summary>
    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static bool anyKeyDown
        {
            get { return keys.Length > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return Array.IndexOf(keys, key) >= 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(KeyFromName(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKey(KeyFromName(name));
        }

        /// <summary>
        /// Unity's key names: "up", "down", "left", "right", "return", "enter" (keypad), "escape",
        /// "space", "a" to "z" and "0" to "9".
        /// </summary>
        public static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
            }
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z')
            {
                return KeyCode.A + (name[0] - 'a');
            }
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9')
            {
                return KeyCode.Alpha0 + (name[0] - '0');
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    /// <summary>
    /// The GUI event of this frame: the key pressed in it, if any.
    /// </summary>
    public class Event
    {
        public static Event current = new Event();

        public bool isKey;
        public KeyCode keyCode;
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by the environment variable PERSISTENT_DATA_PATH, else one in the home
        /// folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".survival-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// A load is carried out at the end of the frame: every object of the scene goes and the new
    /// scene is built.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = Engine.SceneIndex(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.SceneName(sceneBuildIndex);
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene, name = Engine.SceneName(Engine.activeScene) };
        }
    }
}
