// Stands in for the engine's screen, camera, input and application, which these machines don't have;
// the host (example/) sets the screen and feeds the input of the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        static readonly List<KeyCode> keys = new List<KeyCode> ();
        static readonly List<Touch> touches = new List<Touch> ();

        public static bool GetKeyDown (KeyCode key) {
            return keys.Contains (key);
        }

        public static int touchCount {
            get { return touches.Count; }
        }

        public static Touch GetTouch (int index) {
            return touches[index];
        }

        /// <summary>For the host: a key pressed in the next frame.</summary>
        public static void PressKey (KeyCode key) {
            keys.Add (key);
        }

        /// <summary>For the host: a finger on the screen in the next frame.</summary>
        public static void AddTouch (Touch touch) {
            touches.Add (touch);
        }

        internal static void Clear () {
            keys.Clear ();
            touches.Clear ();
        }
    }

    public static class Screen {
        static int pixels;

        /// <summary>In pixels; set by the host. Refused in a component's constructor or field initializers.</summary>
        public static int height {
            get {
                if (Engine.constructing) {
                    throw new System.InvalidOperationException ("Screen.height may not be read in a constructor or field initializer; read it in Awake or Start.");
                }
                return pixels;
            }
            set { pixels = value; }
        }
    }

    public class Camera : Component {
        public float orthographicSize { get; set; }
        public float aspect { get; set; }

        /// <summary>The first camera of the shown objects.</summary>
        public static Camera main {
            get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (); }
        }
    }

    public static class Application {
        /// <summary>For the host: the game has asked to end.</summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit () {
            hasQuit = true;
        }
    }
}
