// Stand-in for the engine (UnityEngine), which can't be had here: the frame loop that the host
// drives, with time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        static Stopwatch sClock = Stopwatch.StartNew();
        static double sLastFrame;
        static Dictionary<string, MethodInfo> sMessages = new Dictionary<string, MethodInfo>();

        // Calls a behaviour's own message method (Awake, Start, Update, ...) as the engine does.
        internal static void Call(Component target, string message)
        {
            string key = target.GetType().FullName + "." + message;
            if (!sMessages.ContainsKey(key))
            {
                MethodInfo method = null;
                for (Type t = target.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                sMessages[key] = method;
            }
            // In this stub, an exception thrown by a message method leaves Frame and stops the
            // rest of the frame. Unity instead logs the exception and goes on calling the other
            // behaviours.
            if (sMessages[key] != null)
                sMessages[key].Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Each(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (behaviour != null && behaviour.gameObject.activeInHierarchy)
                    action(behaviour);
        }

        public static void Frame()
        {
            double now = sClock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)Math.Min(now - sLastFrame, Time.maximumDeltaTime);
            sLastFrame = now;
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue))
                foreach (MonoBehaviour behaviour in hit.collider.gameObject.mComponents.OfType<MonoBehaviour>().ToArray())
                    Call(behaviour, "OnMouseDown");
            Each(b => { if (!b.mStarted) { b.mStarted = true; Call(b, "Start"); } });
            Each(b => Call(b, "Update"));
            Each(b =>
            {
                foreach (IEnumerator routine in b.mRoutines.ToArray())
                {
                    WWW www = routine.Current as WWW;
                    if ((www == null || www.isDone) && b != null && !routine.MoveNext())
                        b.mRoutines.Remove(routine);
                }
            });
            Each(b => Call(b, "LateUpdate"));
            Input.EndFrame();
        }

        // Runs frames about 60 times a second until the condition holds or the time is up.
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frame();
                Thread.Sleep(16);
            }
            return condition();
        }

        // Destroys every object, as when the program ends.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.sObjects.ToArray())
                if (go.transform.parent == null)
                    Object.Destroy(go);
            Input.EndFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float maximumDeltaTime = 1f / 3f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// This stub defines only Escape, while Unity's KeyCode names every key. As a result, the
        /// host's press command accepts no other key name.
        /// </summary>
        Escape
    }

    // The host gives the input: a click at a screen point, a key press; each lasts one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool sMouseDown;
        static List<KeyCode> sKeysDown = new List<KeyCode>();

        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            sMouseDown = true;
        }

        public static void PressKey(KeyCode key) { sKeysDown.Add(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
        public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

        internal static void EndFrame()
        {
            sMouseDown = false;
            sKeysDown.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
