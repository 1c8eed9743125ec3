// Stand-in for the Unity engine, which can't run here: only what the game, the start and the tests
// call. LoadScene and Frame play the engine's own part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3 { public float x, y, z; }

    public class Transform { public Vector3 position; }

    public class GameObject
    {
        public bool activeSelf = true;
        /// <summary>
        /// Only sets the flag, unlike Unity, which also runs OnEnable or OnDisable on the object's
        /// components.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Time { public static float timeScale = 1, time; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity, which
        /// saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new();
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void DeleteAll() => ints.Clear();
    }

    public class MonoBehaviour
    {
        static readonly List<MonoBehaviour> scene = new();
        static readonly List<(float due, MonoBehaviour target, string method)> invokes = new();

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, this, methodName));

        public static void LoadScene(params MonoBehaviour[] behaviours)
        {
            scene.Clear();
            scene.AddRange(behaviours);
            invokes.Clear();
            scene.ForEach(b => Call(b, "Awake"));
            scene.ForEach(b => Call(b, "Start"));
        }

        public static void Frame(float deltaTime)
        {
            Time.time += deltaTime * Time.timeScale;
            foreach (var invoke in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(invoke);
                Call(invoke.target, invoke.method);
            }
            scene.ForEach(b => Call(b, "Update"));
        }

        static void Call(MonoBehaviour target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }
}

namespace UnityEngine.UI
{
    public class Text { public string text; }

    public class Slider { public float value, maxValue; }
}
