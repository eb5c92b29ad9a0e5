// Stands in for the engine's player loop, which these machines don't have: the host (example/)
// runs the frames here, one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public static class Engine {
        /// <summary>The live objects of the loaded scenes, in the order they were created.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        static readonly List<(int frame, MonoBehaviour owner, IEnumerator body)> routines = new List<(int, MonoBehaviour, IEnumerator)> ();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)> ();
        static int frame;
        /// <summary>While a component is made, when the engine refuses most of its API.</summary>
        internal static bool constructing;

        /// <summary>Forgets every object, routine and asset, as a new start of the game would.</summary>
        public static void Reset () {
            objects.Clear ();
            routines.Clear ();
            later.Clear ();
            frame = 0;
            constructing = false;
            Time.time = 0f;
            Resources.assets.Clear ();
            Input.Clear ();
            Application.hasQuit = false;
        }

        /// <summary>One frame: what was put off to it, then Start, Update and the coroutines.</summary>
        public static void Frame (float deltaTime) {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<(int frame, Action action)> due = later.FindAll (l => l.frame < frame);
            later.RemoveAll (l => l.frame < frame);
            due.ForEach (l => l.action ());

            foreach (MonoBehaviour b in Shown ()) {
                if (!b.started && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    b.Send ("Start");
                }
            }
            foreach (MonoBehaviour b in Shown ()) {
                if (b.started && b.gameObject.activeInHierarchy) {
                    b.Send ("Update");
                }
            }
            foreach (var r in routines.ToList ()) {
                bool waiting = r.frame == frame || (r.body.Current is AsyncOperation op && !op.isDone);
                if (!r.owner.gameObject.activeInHierarchy || (!waiting && !r.body.MoveNext ())) {
                    routines.Remove (r);
                }
            }
            Input.Clear ();
        }

        static List<MonoBehaviour> Shown () {
            return Object.FindObjectsOfType<MonoBehaviour> ().ToList ();
        }

        internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
            if (body.MoveNext ()) {
                routines.Add ((frame, owner, body));
            }
        }

        /// <summary>Runs the action at the start of the next frame.</summary>
        internal static void NextFrame (Action action) {
            later.Add ((frame, action));
        }

        internal static void Awake (GameObject o) {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ()) {
                if (!o.destroyed) {
                    b.Send ("Awake");
                }
            }
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes; the scene is built and woken.</summary>
        internal static void Load (Action build) {
            foreach (GameObject o in objects.ToList ()) {
                if (!Kept (o)) {
                    o.Destroy ();
                }
            }
            int before = objects.Count;
            build ();
            objects.Skip (before).ToList ().ForEach (Awake);
        }

        static bool Kept (GameObject o) {
            return o.kept || (o.transform.parent != null && Kept (o.transform.parent.gameObject));
        }
    }
}
