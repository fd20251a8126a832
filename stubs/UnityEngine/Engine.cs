// Stand-in for Unity (not the engine's code): time, input, saved prefs and the player loop that the start program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60; // fixed frame time
    }

    public static class Input
    {
        internal static bool down, held, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => up;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // ints kept in a plain text file in the working folder, "key=value" a line, read and written on use
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    // The engine's player loop, one frame at a time; the start program drives it
    public static class Player
    {
        class Routine { public IEnumerator steps; public double wake; }

        static readonly List<Routine> routines = new List<Routine>();
        static double time;

        // starts again from an empty scene
        public static void Reset()
        {
            GameObject.scene.Clear();
            routines.Clear();
            time = 0;
            Input.down = Input.held = Input.up = false;
        }

        // mouse input, reported by Input on the next frame
        public static void Press(float x, float y) { Move(x, y); Input.down = Input.held = true; }
        public static void Move(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
        public static void Release() { Input.held = false; Input.up = true; }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours()) Wake(b);
            foreach (MonoBehaviour b in Behaviours()) Begin(b);
            if (Input.down)
                foreach (GameObject go in GameObject.scene.ToArray())
                    if (go.activeInHierarchy)
                        foreach (IPointerDownHandler h in go.components.OfType<IPointerDownHandler>().ToArray())
                            h.OnPointerDown(new PointerEventData());
            foreach (MonoBehaviour b in Behaviours())
            {
                Wake(b);
                Begin(b);
                Send(b, "Update");
            }
            foreach (Routine r in routines.ToArray())
                if (r.wake <= time + 1e-6) Step(r);
            time += Time.deltaTime;
            Input.down = Input.up = false;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => GameObject.scene.ToArray()
            .Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray());

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Begin(MonoBehaviour b)
        {
            if (b.started) return;
            b.started = true;
            Send(b, "Start");
        }

        // messages are found by name, private ones too
        static void Send(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

        internal static void StartCoroutine(IEnumerator steps) => Step(new Routine { steps = steps });

        // runs to the next yield: null waits a frame, WaitForSeconds that much game time
        static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.steps.MoveNext()) return;
            r.wake = time + (r.steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
            routines.Add(r);
        }
    }
}
