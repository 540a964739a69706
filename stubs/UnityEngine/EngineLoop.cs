// Stand-in for the Unity engine, not Unity's API: the frame loop that the engine's player runs.
// Each 0.02 s frame: trigger contacts, then Start (before a behaviour's first Update) and Update
// on enabled behaviours of active objects, then the invokes and coroutines that are due. Nothing
// thrown is caught: a fault stops the run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due, rate;
            public bool cancelled;
        }

        private static readonly List<Timer> timers = new List<Timer>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static int frames;

        /// <summary>Clears the objects, invokes, time and saved choices, for a fresh screen.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            timers.Clear();
            contacts.Clear();
            PlayerPrefs.values.Clear();
            frames = 0;
            Time.time = 0;
        }

        public static void Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            Touch();
            foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                if (!behaviour.started) behaviour.Send("Start");
                behaviour.started = true;
                behaviour.Send("Update");
            }
            foreach (Timer timer in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (timer.cancelled) continue;
                if (timer.rate < 0) timers.Remove(timer);
                else timer.due += timer.rate;
                if (timer.routine != null) Step(timer.owner, timer.routine);
                else timer.owner.Send(timer.method);
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float rate) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, rate = rate });

        // Ends every call of that name, also those due later in the pass that is running.
        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Timer timer in timers.Where(t => t.owner == owner && t.method == method)) timer.cancelled = true;
            timers.RemoveAll(t => t.cancelled);
        }

        // Runs a coroutine to its next yield: a WaitForSeconds resumes it that much later, anything
        // else on the next frame.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add(new Timer { owner = owner, routine = routine, rate = -1, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime) });
        }

        // Boxes of enabled colliders on active objects, centred on their positions. A pair that
        // stops overlapping, or whose collider goes off, gets OnTriggerExit2D.
        private static void Touch()
        {
            List<BoxCollider2D> boxes = GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>())
                .Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in contacts.Where(p => !now.Contains(p))) Message("OnTriggerExit2D", pair);
            foreach (var pair in now) Message(contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
            contacts = now;
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }

        private static void Message(string message, (BoxCollider2D a, BoxCollider2D b) pair)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>()) m.Send(message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>()) m.Send(message, pair.a);
        }
    }
}
