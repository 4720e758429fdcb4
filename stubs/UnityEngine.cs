// A stand-in for the Unity engine: the few members that the game's scripts and the console host use,
// doing the engine's work plainly enough that the game runs. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        /// <summary>
        /// The object counts as null at once here; Unity destroys it only after the current Update
        /// loop, and until then it still compares unequal to null.
        /// </summary>
        public static void Destroy(Object obj) {
            obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject works here, since a component makes the cast throw; Unity also accepts
        /// a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }

        // The live, active components of type T, in the order their objects were built.
        public static T[] FindObjectsOfType<T>() {
            return Player.Active<T>().ToArray();
        }

        public static T FindObjectOfType<T>() {
            return Player.Active<T>().FirstOrDefault();
        }

        // As in Unity, a destroyed object equals null and tests false.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.Dead;
            bool bNull = b is null || b.Dead;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object obj) {
            return obj != null;
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public GameObject gameObject => this;
        internal GameObject parent => transform.parent?.gameObject;
        internal override bool Dead => destroyed || parent is not null && parent.Dead;
        internal bool Kept => kept || parent is not null && parent.Kept;
        public bool activeInHierarchy => activeSelf && (parent is null || parent.activeInHierarchy);

        public void SetActive(bool value) {
            activeSelf = value;
        }

        /// <summary>
        /// Awake and Start wait for the next Player.Frame here, while Unity calls Awake inside
        /// AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Dead => destroyed || gameObject.Dead;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        // What the component does itself once a frame, after the scripts' Update.
        internal virtual void Tick() {
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        // Calls the script's own method of that name, private ones too, as Unity does.
        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Any live, active camera counts here; Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        // The camera maps the screen to the world one to one.
        public Ray ScreenPointToRay(Vector3 position) {
            return new Ray { origin = position, direction = new Vector3(0, 0, 1) };
        }
    }

    // A box around its object's position.
    public class Collider2D : Component
    {
        public Vector3 size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored here, and the hit is the first live, active box that contains
        /// the origin's x and y; Unity's Raycast follows the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction) {
            foreach (Collider2D collider in Player.Active<Collider2D>()) {
                Vector3 center = collider.transform.position;
                if (Math.Abs(origin.x - center.x) <= collider.size.x / 2 && Math.Abs(origin.y - center.y) <= collider.size.y / 2) {
                    return new RaycastHit2D { collider = collider };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class SpriteRenderer : Component
    {
    }

    public class AudioSource : Component
    {
        public int length;
        public bool loop;
        private int framesLeft;

        public bool isPlaying => framesLeft > 0;

        public void Play() {
            framesLeft = length;
        }

        internal override void Tick() {
            if (framesLeft > 0 && --framesLeft == 0 && loop) {
                Play();
            }
        }
    }

    // One clip, played by its trigger or by Play, that calls clipEvent on its object's scripts when it ends.
    public class Animator : Component
    {
        public string trigger;
        public int length;
        public string clipEvent;
        private int framesLeft;

        public void SetTrigger(string name) {
            if (name == trigger) {
                Play();
            }
        }

        public void Play() {
            framesLeft = length;
        }

        internal override void Tick() {
            if (framesLeft > 0 && --framesLeft == 0) {
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList()) {
                    script.Call(clipEvent);
                }
            }
        }
    }

    public enum KeyCode
    {
        None, R, Alpha1, Alpha2, Alpha3, Escape
    }

    // One frame's input; the host sets it and the frame clears it.
    public static class Input
    {
        public static KeyCode keyDown;
        public static bool mouseDown;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) {
            return key == keyDown;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && mouseDown;
        }
    }

    public static class Debug
    {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit() {
            Player.quit = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) {
        }
    }

    // The player loop: builds scenes through the host, runs frames and loads scenes at the end of a frame.
    public static class Player
    {
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Action<int> buildScene;
        internal static int sceneToLoad = -1;

        // A new game: every object goes, kept ones too, and scene 0 is built.
        public static void Play(Action<int> buildScene) {
            objects.ForEach(obj => obj.destroyed = true);
            quit = false;
            Player.buildScene = buildScene;
            Load(0);
        }

        internal static IEnumerable<T> Active<T>() {
            return objects.Where(obj => !obj.Dead && obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<T>());
        }

        internal static void Load(int index) {
            objects.Where(obj => !obj.Kept).ToList().ForEach(obj => obj.destroyed = true);
            objects.RemoveAll(obj => obj.Dead);
            sceneToLoad = -1;
            SceneManagement.SceneManager.activeIndex = index;
            buildScene(index);
        }

        // One frame: Awake, then Start, then the pressed button, then Update, then clips and sounds.
        public static void Frame(UI.Button pressed = null) {
            List<MonoBehaviour> scripts = Active<MonoBehaviour>().ToList();
            Each(scripts, script => !script.awake, script => { script.awake = true; script.Call("Awake"); });
            Each(scripts, script => !script.started, script => { script.started = true; script.Call("Start"); });
            if (pressed) {
                pressed.onClick.Invoke();
            }
            Each(scripts, script => true, script => script.Call("Update"));
            Active<Component>().ToList().ForEach(component => component.Tick());
            Input.keyDown = KeyCode.None;
            Input.mouseDown = false;
            if (sceneToLoad >= 0) {
                Load(sceneToLoad);
            }
        }

        private static void Each(List<MonoBehaviour> scripts, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> call) {
            foreach (MonoBehaviour script in scripts) {
                if (script && script.gameObject.activeInHierarchy && due(script)) {
                    call(script);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public class SceneManager
    {
        internal static int activeIndex;

        public static Scene GetActiveScene() {
            return new Scene { buildIndex = activeIndex };
        }

        public static void LoadScene(int sceneBuildIndex) {
            Player.sceneToLoad = sceneBuildIndex;
        }
    }
}
