// Stands in for the engine's assets, sound, animation, physics body and loading, which these machines
// don't have; art and sound are placeholders that carry a name only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class AudioClip : Object {
    }

    public class Sprite : Object {
    }

    public class AsyncOperation {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Resources {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

        /// <summary>The asset that the host registered under that path, if it is of that type.</summary>
        public static Object Load (string path, System.Type systemTypeInstance) {
            return assets.TryGetValue (path, out Object asset) && systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
        }

        /// <summary>For the host: registers an asset; a GameObject leaves the scene, as a prefab is no part of it.</summary>
        public static void Add (string path, Object asset) {
            assets[path] = asset;
            Engine.objects.Remove (asset as GameObject);
        }
    }

    /// <summary>The sound device's plain stand-in: a clip played is logged by its name.</summary>
    public class AudioSource : Component {
        public float volume { get; set; } = 1f;

        public void PlayOneShot (AudioClip clip) {
            Debug.Log ("sound: " + clip?.name);
        }
    }

    /// <summary>No physics: the velocity is kept as set.</summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity { get; set; }
    }

    /// <summary>
    /// Holds the parameters; the events that the host ties to a parameter run in the next frame after it
    /// is set true, by calling those methods on the object, as the engine's clips do.
    /// </summary>
    public class Animator : Component {
        Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
        readonly Dictionary<string, string[]> events = new Dictionary<string, string[]> ();

        public void SetBool (string name, bool value) {
            parameters[name] = value;
            if (value && events.TryGetValue (name, out string[] methods)) {
                Engine.NextFrame (() => {
                    foreach (string method in methods) {
                        if (gameObject.activeInHierarchy) {
                            gameObject.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => b.Send (method));
                        }
                    }
                });
            }
        }

        public bool GetBool (string name) {
            return parameters.TryGetValue (name, out bool value) && value;
        }

        /// <summary>For the host: the methods that the clips call once the parameter is set true.</summary>
        public void AddEvents (string parameter, params string[] methods) {
            events[parameter] = methods;
        }

        internal override Component Clone () {
            Animator copy = (Animator)base.Clone ();
            copy.parameters = new Dictionary<string, bool> (parameters);
            return copy;
        }
    }
}
