// Stand-in for the Unity engine: the player loop, scenes, clock, mouse and application, with the two calls that its host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static (string name, Action setup)[] scenes;
        internal static string loading;
        internal static Scene active;
        static double time, fixedTime;

        // The host: sets the scenes of the build, first one first, and starts anew with no objects.
        public static void Register(params (string name, Action setup)[] buildSettings)
        {
            Kill(objects.ToList());
            destroying.Clear();
            time = fixedTime = 0;
            scenes = buildSettings;
            SceneManager.LoadScene(scenes[0].name);
        }

        // The host: plays one frame of the given length with the mouse where it is now.
        public static void Step(float deltaTime, Vector3 mousePosition, bool mouseButton)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.mousePosition = mousePosition;
            Input.down = mouseButton && !Input.held;
            Input.up = !mouseButton && Input.held;
            Input.held = mouseButton;

            var behaviours = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            for (; fixedTime + 0.02 <= time; fixedTime += 0.02)
                behaviours.ForEach(b => Call(b, "FixedUpdate"));
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (var coroutine in coroutines.ToList())
                if (coroutine.resumeAt <= time && coroutines.Remove(coroutine))
                    Resume(coroutine.owner, coroutine.routine);

            Kill(destroying.SelectMany(g => g.Hierarchy()).ToList());
            destroying.Clear();
            if (loading != null)
            {
                Kill(objects.Where(g => !g.root.kept).ToList());
                active = new Scene { name = loading };
                loading = null;
                scenes.First(scene => scene.name == active.name).setup();
            }
        }

        // A prefab: a template outside the scene until Instantiate makes a live copy.
        public static GameObject Prefab(string name) => new GameObject(name) { template = true };

        internal static IEnumerable<T> Live<T>() => objects.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, Instance | Public | NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Kill(List<GameObject> gameObjects)
        {
            foreach (var gameObject in gameObjects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool held, down, up;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is tracked here, so any other button always reads false, whereas Unity
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This only raises the quitting event and the process goes on, whereas a Unity player
        /// closes after it.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble stays below 1, so the upper bound is never returned here, though Unity's
        /// float Range includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loading = sceneName;
        public static Scene GetActiveScene() => Engine.active;
    }
}
