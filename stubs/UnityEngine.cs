// Stand-in for the Unity engine (UnityEngine), which can't be had here: the members the project calls,
// and the engine's own part, its frame loop. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Sprite
    {
    }

    public class GameObject
    {
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            Engine.Behaviours.Add(component);
            return component;
        }
    }

    public class MonoBehaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { Body = routine });
        }

        public static T FindObjectOfType<T>() where T : MonoBehaviour
        {
            return Engine.Behaviours.OfType<T>().FirstOrDefault();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's frame loop: each behaviour's Start once, before its first Update, then each frame
    /// every Update, then every coroutine whose WaitForSeconds has passed.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator Body;
            public float At;
        }

        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int started;
        private static float now;

        /// <summary>
        /// Unloads the scene: its behaviours and coroutines are dropped.
        /// </summary>
        public static void NewScene()
        {
            Behaviours.Clear();
            routines.Clear();
            started = 0;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.unscaledDeltaTime)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            now += Time.unscaledDeltaTime;
            for (; started < Behaviours.Count; started++)
            {
                Call(Behaviours[started], "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (now >= routine.At)
                {
                    Resume(routine);
                }
            }
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.Body.MoveNext())
            {
                routine.At = now + ((routine.Body.Current as WaitForSeconds)?.Seconds ?? 0);
                routines.Add(routine);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame of the stand-in's loop lasts 1/64 of a second.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 64;
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
    }

    /// <summary>
    /// Keeps its keys in PlayerPrefs.txt in the working folder, one "key=value" a line, so a later start
    /// loads what an earlier one saved. A key never saved reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return int.Parse(Read().GetValueOrDefault(key, "0"), CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key)
        {
            return float.Parse(Read().GetValueOrDefault(key, "0"), CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FileName))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        private static void Write(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
