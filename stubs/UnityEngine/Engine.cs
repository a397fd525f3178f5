// Stand-in for the Unity engine: the frame loop, scenes, time, input, saved prefs and the host's surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Call
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
        }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal bool endOfFrame;
            internal int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static string pendingLevel;
        internal static int frame;

        public static Action<string> SceneBuilder;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        // Ends the scene, kept objects too, and points the saved data at another folder.
        public static void Reset(string dataPath)
        {
            foreach (GameObject obj in objects.ToList())
            {
                Remove(obj);
            }
            pendingLevel = null;
            Time.timeScale = 1;
            Application.persistentDataPath = dataPath;
        }

        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.tapFrame = frame + 1;
        }

        public static void Key(KeyCode key)
        {
            Input.key = key;
            Input.keyFrame = frame + 1;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            if (pendingLevel != null)
            {
                foreach (GameObject obj in objects.Where(obj => !obj.keepOnLoad).ToList())
                {
                    Remove(obj);
                }
                Application.loadedLevelName = pendingLevel;
                pendingLevel = null;
                SceneBuilder(Application.loadedLevelName);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => IsLive(behaviour) && !behaviour.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.started).ToList())
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            // Time.time advances only after the Updates here, so Update sees the value from before
            // this frame's step; Unity advances it before Update.
            Time.time += Time.deltaTime;
            for (Call call = NextDue(); call != null; call = NextDue())
            {
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            foreach (Routine routine in routines.Where(routine => !routine.endOfFrame && routine.frame < frame).ToList())
            {
                Step(routine);
            }
            foreach (Routine routine in routines.Where(routine => routine.endOfFrame).ToList())
            {
                Step(routine);
            }
            foreach (GameObject obj in destroyQueue.ToList())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static Call NextDue()
        {
            return invokes.Where(call => call.due <= Time.time).OrderBy(call => call.due).FirstOrDefault();
        }

        internal static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
            if (!routines.Contains(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void Remove(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            objects.Remove(obj);
            obj.components.ForEach(component => component.destroyed = true);
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>())
            {
                behaviours.Remove(behaviour);
                invokes.RemoveAll(call => call.owner == behaviour);
                routines.RemoveAll(routine => routine.owner == behaviour);
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
        }

        internal static object Send(MonoBehaviour target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        internal static float time;
        public static float timeScale = 1;

        public static float deltaTime
        {
            // Fixed at a sixtieth of a second times timeScale in this stub; Unity measures each
            // real frame.
            get { return timeScale / 60f; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static int tapFrame;
        internal static int keyFrame;
        internal static KeyCode key;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever reported in this stub; Unity reports any mouse button.
            return button == 0 && tapFrame == Engine.frame;
        }

        public static bool GetKeyDown(KeyCode value)
        {
            return key == value && keyFrame == Engine.frame;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 480 by 800 in this stub; Unity reports the actual screen or window size.
        /// </summary>
        public const int width = 480;
        public const int height = 800;
    }

    public static class Application
    {
        public static string loadedLevelName;
        /// <summary>
        /// A settable field in this stub so Engine.Reset can move the saved data; in Unity it is a
        /// read-only property.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShapeGame");
        public static readonly bool isEditor = false;

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    // Saved as key=value lines in a file of persistentDataPath, read again when that folder changes.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != Application.persistentDataPath)
            {
                loadedFrom = Application.persistentDataPath;
                values.Clear();
                foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                {
                    string[] parts = line.Split('=');
                    values[parts[0]] = int.Parse(parts[1]);
                }
            }
            return values;
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values().GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            // Each SetInt rewrites the whole file here; Unity writes prefs to disk only on Save or
            // on quitting.
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Log: " + message);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Vibrate");
        }
    }
}
