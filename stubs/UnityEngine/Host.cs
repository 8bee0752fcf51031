// Stand-in for the Unity player loop (UnityEngine): the part of the engine that a host program
// drives. It starts the scene the host has built (Awake), runs frames (Start, Update, Invoke,
// coroutines and the tasks of the other stand-ins), passes on a tap or a key for one frame, sends
// OnApplicationPause, and ends the scene with nothing left over. Game time is the real clock.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Func<bool>> tasks = new List<Func<bool>>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static bool started;

        /// <summary>Set by Application.Quit: the host stops running frames.</summary>
        public static bool quit;

        /// <summary>Takes an object the host built, and its children, out of the scene: a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The active objects of the scene, in order.</summary>
        public static IEnumerable<GameObject> Scene() => objects.ToArray().Where(g => g.activeInHierarchy && !Root(g).prefab);

        static GameObject Root(GameObject g) => g.transform.parentT is null ? g : Root(g.transform.parentT.gameObject);

        static IEnumerable<MonoBehaviour> Behaviours() => Scene().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.awoken);

        /// <summary>Runs step once a frame, from the next frame on, until it returns false.</summary>
        internal static void EachFrame(Func<bool> step) => tasks.Add(step);

        /// <summary>Awake for every object the host built, in scene order.</summary>
        public static void StartScene()
        {
            started = true;
            Time.time = (float)clock.Elapsed.TotalSeconds;
            foreach (var go in objects.ToArray()) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (!started || !go || !go.activeInHierarchy || Root(go).prefab) return;
            foreach (var m in go.GetComponents<MonoBehaviour>())
            {
                if (m.awoken || !m) continue;
                m.awoken = true;
                m.Send("Awake");
            }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        public static void Frame()
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            // As Unity's Time.maximumDeltaTime, a frame advances tweens by a third of a second at most.
            Time.deltaTime = Math.Min(now - Time.time, 1f / 3f);
            Time.time = now;

            var due = tasks.ToArray();
            tasks.Clear();
            var live = Behaviours().ToArray();
            bool Runs(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;
            foreach (var m in live)
            {
                if (!m.started && Runs(m))
                {
                    m.started = true;
                    m.Send("Start");
                }
            }
            foreach (var m in live)
            {
                if (m.started && Runs(m)) m.Send("Update");
            }
            foreach (var task in due)
            {
                bool keep = false;
                try
                {
                    keep = task();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                if (keep) tasks.Add(task);
            }
            Input.tap = null;
            Input.key = null;
        }

        /// <summary>Runs frames for the given seconds of real time, about 60 a second.</summary>
        public static void Wait(float seconds)
        {
            var end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                Thread.Sleep(15);
            } while (!quit && clock.Elapsed.TotalSeconds < end);
        }

        /// <summary>A touch at screen pixel x, y (origin bottom left), for one frame.</summary>
        public static void Tap(float x, float y)
        {
            Input.tap = new Vector2(x, y);
            Input.mousePosition = Input.tap.Value;
            Frame();
        }

        public static void Key(string key)
        {
            Input.key = key;
            Frame();
        }

        public static void Pause(bool pause)
        {
            foreach (var m in Behaviours().ToArray()) m.Send("OnApplicationPause", pause);
        }

        public static void EndScene()
        {
            foreach (var go in objects.ToArray().Where(g => g.transform.parentT is null)) Object.Destroy(go);
            objects.Clear();
            tasks.Clear();
            started = quit = false;
        }
    }
}
