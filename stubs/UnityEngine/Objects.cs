// A plain stand-in for the Unity engine, which these machines lack: game objects, their components
// and the physics parts that the scripts call.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool alive => true;
        /// <summary>False for null and for what has been destroyed.</summary>
        public static implicit operator bool(Object o) => o is not null && o.alive;

        /// <summary>Removes obj at the end of the frame, or once t seconds have passed.</summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.destroys.Add((obj, Time.now + t));

        /// <summary>An active copy of original, each component's fields copied, at position and rotation.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name);
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() =>
            Engine.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        public static T FindAnyObjectByType<T>() => FindObjectOfType<T>();
    }

    /// <summary>One kept inactive is a template: it gets no calls, no Find finds it and it touches nothing.</summary>
    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new();
        internal bool destroyed, ready;
        internal override bool alive => !destroyed;
        static readonly HashSet<string> logged = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every enabled component that has one.
        /// What one of them throws is logged, and the others still run.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null || component is Behaviour { enabled: false })
                    continue;
                try
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null,
                        method.GetParameters().Length == 0 ? null : new[] { value }, null);
                }
                catch (Exception e)
                {
                    // Repeats are collapsed, as in the editor's console.
                    string line = $"{e.GetType().Name} in {component.GetType().Name}.{methodName}: {e.Message}";
                    if (logged.Add(line)) Console.Error.WriteLine(line);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs routine to its first yield at once; a WaitForSeconds resumes it once that time has passed.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 up => rotation * new Vector3(0, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    /// <summary>An orthographic camera, unrotated, looking at the view around its own position.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, nearClipPlane = 0.3f;
        public int pixelWidth, pixelHeight;
        public float aspect => (float)pixelWidth / pixelHeight;
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth,
                (d.y / (2 * orthographicSize) + 0.5f) * pixelHeight, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect,
            (position.y / pixelHeight - 0.5f) * 2 * orthographicSize, position.z);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void SetRotation(Quaternion rotation) => transform.rotation = rotation;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box of size around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>Keeps the parameters it is given, so that they can be read back.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }
}
