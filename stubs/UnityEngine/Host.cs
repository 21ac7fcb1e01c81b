// Stand-in for the Unity engine, not Unity: the frame loop, time, keys, scenes and the console.
// Host is the stand-in's own door for the program that plays the engine's part: frames, key presses, clicks and pointers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // The builder that SceneManager.LoadScene(buildIndex) runs.
        public static void Scene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        // One frame: Start once for behaviours new to it, Update for all, then the coroutines that are due.
        public static void Frame(float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtimeSinceStartup += seconds;
            Input.down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
                {
                    started = behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.owner.gameObject.loaded && Time.realtimeSinceStartup >= coroutine.resumeAt)
                {
                    coroutine.Step();
                }
            }
            foreach (AudioSource source in GameObject.scene.SelectMany(g => g.components.OfType<AudioSource>()))
            {
                source.Advance(seconds);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return GameObject.scene.ToArray()
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.gameObject.loaded && b.gameObject.activeInHierarchy && b.enabled);
        }

        // Input.GetKeyDown(key) is true in the next frame.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        // As the event system does: only an enabled button on an active object takes the click.
        public static void Click(Button button)
        {
            if (button.enabled && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }

        public static void PointerEnter(GameObject target)
        {
            foreach (IPointerEnterHandler handler in target.components.OfType<IPointerEnterHandler>())
            {
                handler.OnPointerEnter(new PointerEventData());
            }
        }

        public static void PointerExit(GameObject target)
        {
            foreach (IPointerExitHandler handler in target.components.OfType<IPointerExitHandler>())
            {
                handler.OnPointerExit(new PointerEventData());
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        // The folder Assets beside the running program, unless the host points it elsewhere.
        public static string dataPath { get; set; } = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets");

        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Drops the loaded scene's objects and builds the one the host registered; static fields live on.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject gameObject in GameObject.scene)
            {
                gameObject.loaded = false;
            }
            GameObject.scene.Clear();
            Host.coroutines.Clear();
            Host.scenes[sceneBuildIndex]();
        }
    }
}
