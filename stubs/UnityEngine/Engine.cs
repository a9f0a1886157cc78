// A plain stand-in for the Unity engine, which these machines lack: the frame loop, the physics
// step and the loading of scenes.
using System.Collections;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<(GameObject obj, double due)> destroys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> coroutines = new();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeSelf && !o.destroyed);

        /// <summary>Advances the world by one step of Time.deltaTime.</summary>
        public static void Step()
        {
            var fresh = Live().Where(o => !o.ready).ToList();
            fresh.ForEach(o => o.SendMessage("Awake"));
            fresh.ForEach(o => { o.SendMessage("Start"); o.ready = true; });
            var live = Live().Where(o => o.ready).ToList();
            live.ForEach(o => o.SendMessage("FixedUpdate"));
            Physics(live);
            live.ForEach(o => o.SendMessage("Update"));
            foreach (var c in coroutines.Where(c => c.due <= Time.now + 1e-6).ToList())
            {
                coroutines.Remove(c);
                if (c.owner) Resume(c.owner, c.routine);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(d);
                d.obj.destroyed = true;
                objects.Remove(d.obj);
            }
            Time.now += 0.02 * Time.timeScale;
        }

        /// <summary>
        /// Moves each body by its velocity, then tells each pair of colliders that begins to overlap:
        /// OnTriggerEnter2D where either is a trigger, else OnCollisionEnter2D, on both objects.
        /// </summary>
        static void Physics(List<GameObject> live)
        {
            foreach (var o in live)
                if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    o.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var boxes = live.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (MathF.Abs(d.x) * 2 >= a.size.x + b.size.x || MathF.Abs(d.y) * 2 >= a.size.y + b.size.y)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The host's build settings: what builds the scene of each build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new();
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Ends every object of the running scene, with its coroutines, and builds that scene afresh.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            active = sceneBuildIndex;
            scenes[sceneBuildIndex]();
        }
    }
}
