// Stands in for the engine, which these machines don't have: the object model that src/ calls
// (objects, components, transforms, behaviours), plus what example/ needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public virtual string name { get; set; }

        /// <summary>A live copy of a GameObject and its components, named "…(Clone)", awake.</summary>
        public static Object Instantiate (Object original) {
            // Only a GameObject can be copied here, and only its own components, not its children;
            // Unity also clones components and the whole hierarchy.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject (source.name + "(Clone)");
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.SetActive (source.activeSelf);
            foreach (Component c in source.components.Where (c => !(c is Transform))) {
                Component d = c.Clone ();
                d.gameObject = copy;
                copy.components.Add (d);
            }
            Engine.Awake (copy);
            return copy;
        }

        public static void DestroyImmediate (Object obj) {
            ((GameObject)obj).Destroy ();
        }

        public static void DontDestroyOnLoad (Object target) {
            ((GameObject)target).kept = true;
        }

        /// <summary>The components of type T on the shown objects, in the order they were created.</summary>
        public static T[] FindObjectsOfType<T> () where T : Object {
            return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component> ();
        internal bool kept;
        internal bool destroyed;
        bool active = true;

        public GameObject (string name) {
            this.name = name;
            AddComponent<Transform> ();
            Engine.objects.Add (this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive (bool value) {
            active = value;
        }

        /// <summary>The first created of the shown objects with that name.</summary>
        public static GameObject Find (string name) {
            return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T> () where T : Component {
            return components.OfType<T> ().FirstOrDefault ();
        }

        /// <summary>Looks on this object first, then down its children, depth first.</summary>
        public T GetComponentInChildren<T> () where T : Component {
            // Inactive children are searched too, unlike Unity, which by default returns a
            // component only from an active GameObject.
            T found = GetComponent<T> ();
            foreach (Transform child in transform.children) {
                found = found ?? child.gameObject.GetComponentInChildren<T> ();
            }
            return found;
        }

        /// <summary>Adds a component; a RectTransform takes the plain Transform's place, as on a UI object.</summary>
        public T AddComponent<T> () where T : Component, new () {
            // No Awake runs here; Unity calls Awake at once when a component is added to an active
            // object.
            Engine.constructing = true;
            T c = new T ();
            Engine.constructing = false;
            c.gameObject = this;
            if (c is Transform t) {
                components.Remove (transform);
                transform = t;
            }
            components.Add (c);
            return c;
        }

        internal void Destroy () {
            destroyed = true;
            Engine.objects.Remove (this);
            foreach (Transform child in transform.children.ToList ()) {
                child.gameObject.Destroy ();
            }
            transform.parent = null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T> () where T : Component {
            return gameObject.GetComponent<T> ();
        }

        public T GetComponentInChildren<T> () where T : Component {
            return gameObject.GetComponentInChildren<T> ();
        }

        internal virtual Component Clone () {
            return (Component)MemberwiseClone ();
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform> ();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3 (1f, 1f, 1f);

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove (this);
                parentTransform = value;
                value?.children.Add (this);
            }
        }

        /// <summary>The parent's position plus its own.</summary>
        public Vector3 position {
            // Parent rotation and scale are ignored, unlike Unity, which applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set {
                Vector3 origin = parent == null ? new Vector3 (0f, 0f, 0f) : parent.position;
                localPosition = new Vector3 (value.x - origin.x, value.y - origin.y, value.z - origin.z);
            }
        }

        public Transform Find (string name) {
            // Only a direct child's name matches; Unity also accepts a path with slashes.
            return children.FirstOrDefault (c => c.name == name);
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }

        /// <summary>Its place under its parent.</summary>
        public Vector2 anchoredPosition {
            // Anchors are ignored: this is just the local x and y, unlike Unity.
            get { return new Vector2 (localPosition.x, localPosition.y); }
            set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        /// <summary>Runs to the first yield now, then resumes once a frame.</summary>
        public void StartCoroutine (IEnumerator routine) {
            Engine.StartCoroutine (this, routine);
        }

        public static void print (object message) {
            Debug.Log (message);
        }

        /// <summary>Calls the method of that name, private ones too, as the engine's messages do.</summary>
        internal void Send (string method) {
            GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
