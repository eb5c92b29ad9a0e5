// Stands in for the engine's UI, scene loading and event system, which these machines don't have.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Button : MonoBehaviour {
        public bool interactable { get; set; } = true;

        /// <summary>For the host: what a click calls.</summary>
        public event Action onClick;

        /// <summary>For the host: a click, which a non-interactable or hidden button ignores.</summary>
        public void Click () {
            if (interactable && gameObject.activeInHierarchy) {
                onClick?.Invoke ();
            }
        }
    }

    public class Image : MonoBehaviour {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Text : MonoBehaviour {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.black;
    }

    public class ScrollRect : MonoBehaviour {
        public RectTransform content { get; set; }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

        /// <summary>For the host: the name of the scene last loaded.</summary>
        public static string sceneName { get; private set; }

        /// <summary>For the host: what builds the scene of that name.</summary>
        public static void AddScene (string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>In the next frame the scene takes the place of every object not kept.</summary>
        public static AsyncOperation LoadSceneAsync (string sceneName) {
            AsyncOperation operation = new AsyncOperation ();
            Engine.NextFrame (() => {
                Engine.Load (scenes[sceneName]);
                SceneManager.sceneName = sceneName;
                operation.progress = 1f;
                operation.isDone = true;
            });
            return operation;
        }
    }
}

namespace UnityEngine.EventSystems {

    // src/OptionScrollController.cs names this namespace and calls nothing in it; a type makes it exist.
    class Namespace {
    }
}
