// Stand-in for the Unity engine, which can't be had here: only the part of UnityEngine that the
// scripts call, and what the example needs to lay out a scene and run its frames (Engine).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        // Unity calls its messages and coroutines by name, private ones included.
        internal object Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.StartRoutine(this, methodName, (IEnumerator)Call(methodName));
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(this, methodName);
        }
    }

    /// <summary>
    /// A new object starts switched off, so that its fields can be set as the inspector would
    /// before SetActive(true) wakes its behaviours.
    /// </summary>
    public class GameObject
    {
        public string tag = "Untagged";
        public bool activeSelf;
        private readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            if (!value)
            {
                // As in Unity, switching an object off stops its behaviours' coroutines.
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                {
                    Engine.StopRoutines(behaviour, null);
                }
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                    Engine.unstarted.Add(behaviour);
                }
                behaviour.Call("OnEnable");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(found => found.activeSelf && found.tag == tag);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The stand-in's own frame loop, which Unity runs itself: the example calls it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static float time;

        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float resumeAt;
            public bool stopped;
        }

        /// <summary>
        /// Unloads the scene: its objects and coroutines are gone and game time starts again at 0.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            unstarted.Clear();
            routines.Clear();
            time = 0;
        }

        /// <summary>
        /// Runs one frame that lasts deltaTime: Start for the behaviours that haven't had it, then
        /// each coroutine whose wait is over. Returns whether a coroutine is still running.
        /// </summary>
        public static bool Frame(float deltaTime)
        {
            time += deltaTime;
            foreach (MonoBehaviour behaviour in unstarted.ToArray())
            {
                unstarted.Remove(behaviour);
                behaviour.Call("Start");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.stopped && time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            return routines.Count > 0;
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine routine in routines.Where(routine => routine.owner == owner && (name == null || routine.name == name)))
            {
                routine.stopped = true;
            }
            routines.RemoveAll(routine => routine.stopped);
        }

        // Runs the coroutine up to its next yield; a WaitForSeconds holds it until that much game
        // time has passed, anything else until the next frame.
        private static void Step(Routine routine)
        {
            if (routine.body.MoveNext() && !routine.stopped)
            {
                routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            }
            else
            {
                routine.stopped = true;
                routines.Remove(routine);
            }
        }
    }
}
