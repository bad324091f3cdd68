// Stand-in for the Unity engine: the objects, components, messages and frame loop that src/ uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Sync();
        }
        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started, live;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
    }

    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            // Setting a parent adds this transform to the new parent's child list but never
            // removes it from the old one, and a null parent throws here. Unity reparents cleanly
            // and treats null as moving the object to the scene root.
            set { parentTransform = value; value.children.Add(this); }
        }
        public Transform GetChild(int index) => children[index];
        public Vector3 position
        {
            // World position is the plain sum of local positions up the chain, ignoring parent
            // scale and rotation, which Unity also applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static float now;
        static bool loading;

        public static List<T> All<T>() => objects.ToList().SelectMany(g => g.components.OfType<T>()).ToList();

        public static void Frame(float deltaTime)
        {
            if (SceneManager.next != null)
            {
                string scene = SceneManager.next;
                SceneManager.next = null;
                objects.Clear();
                routines.Clear();
                loading = true;
                SceneManager.scenes[scene]();
                loading = false;
            }
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Sync();
            List<Behaviour> behaviours = All<Behaviour>();
            foreach (Behaviour b in behaviours.Where(b => Running(b) && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Vector3 mouse = Input.mousePosition;
            if (Physics.Raycast(new Vector3(mouse.x, mouse.y, -1000), new Vector3(0, 0, 1), out RaycastHit hit, Mathf.Infinity, -1))
            {
                foreach (Behaviour b in hit.collider.gameObject.components.OfType<Behaviour>().Where(Running).ToList())
                {
                    Call(b, "OnMouseOver");
                }
            }
            foreach (Behaviour b in behaviours.Where(b => b.started && Running(b)))
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (now >= r.resumeAt)
                {
                    Step(r);
                }
            }
            Input.wasHeld = Input.mouseButtonHeld;
        }

        internal static void Sync()
        {
            if (loading)
            {
                return;
            }
            foreach (Behaviour b in All<Behaviour>())
            {
                if (!b.gameObject.activeInHierarchy)
                {
                    b.live = false;
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.live)
                {
                    b.live = true;
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (r.steps.MoveNext())
            {
                r.resumeAt = now + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
                routines.Add(r);
            }
        }

        static bool Running(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Call(Behaviour b, string message)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
        }
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class BoxCollider : Behaviour
    {
    }

    public static class Physics
    {
        /// <summary>
        /// Only BoxColliders are tested. Each is an axis-aligned box centred on its transform and
        /// sized by its lossy scale, ignoring rotation and the collider's own center and size,
        /// which Unity uses.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.All<BoxCollider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 center = box.transform.position;
                Vector3 half = box.transform.lossyScale * 0.5f;
                float near = 0;
                float far = nearest;
                for (int i = 0; i < 3; i++)
                {
                    float a = (center[i] - half[i] - origin[i]) / direction[i];
                    float b = (center[i] + half[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far)
                {
                    nearest = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera
    {
        public static Camera main = new Camera();
        /// <summary>
        /// Returns the screen point unchanged, whereas Unity converts it to world space through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position, direction = new Vector3(0, 0, 1) };
    }

    public enum KeyCode
    {
        Mouse0
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        internal static bool wasHeld;
        /// <summary>
        /// The key argument is ignored and every query reports the mouse button, whereas Unity
        /// checks the given key.
        /// </summary>
        public static bool GetKey(KeyCode key) => mouseButtonHeld;
        public static bool GetKeyDown(KeyCode key) => mouseButtonHeld && !wasHeld;
        public static bool GetKeyUp(KeyCode key) => !mouseButtonHeld && wasHeld;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    public class Sprite
    {
        public string name;
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Canvas : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public Dictionary<string, GameObject> triggers = new Dictionary<string, GameObject>();
        void Update()
        {
            foreach (StateMachineBehaviour behaviour in behaviours)
            {
                behaviour.OnStateUpdate(this, new AnimatorStateInfo(), 0);
            }
        }
        /// <summary>
        /// Here a trigger just activates the GameObject mapped to its name, whereas Unity sets a
        /// trigger parameter for the animator's state machine.
        /// </summary>
        public void SetTrigger(string name) => triggers[name].SetActive(true);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string next;
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
