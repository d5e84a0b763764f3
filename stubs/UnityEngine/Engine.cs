// Stand-in for the game engine (not the engine): its frame loop (messages by name, coroutines,
// clicks, trigger contacts, deferred destroys, scene loads) and the small host part that the start
// (Play/) and the tests drive. Nothing is rendered and there is no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double at;
            public bool real, stopped;
            public int frame;
        }

        /// <summary>
        /// Every frame here advances exactly 1/60 s of unscaled time, while Unity's frame times
        /// vary.
        /// </summary>
        const float Step = 1 / 60f;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int nextScene = -1, framesToLoad;
        static AsyncOperation loading;
        static bool building;
        static double time, realTime;
        static Vector3? click;

        public static bool quit;
        public static int scene { get; private set; }

        // ---- host part ----

        // Forgets every scene, object and clock; objects made until the first Load are not woken.
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            nextScene = -1;
            loading = null;
            time = realTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            quit = false;
            building = true;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;
        public static void Load(int buildIndex) => Swap(buildIndex);

        // Takes a prefab and its children out of the scene: an asset is never woken, started or updated.
        public static GameObject Asset(GameObject prefab)
        {
            foreach (GameObject g in Tree(prefab, false))
            {
                g.asset = true;
                objects.Remove(g);
                behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, g));
            }
            return prefab;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Step); i < n && !quit; i++) Frame();
        }

        public static void Click(float x, float y)
        {
            click = MainCamera()?.WorldToScreenPoint(new Vector2(x, y));
            Frame();
            Input.held = false;
        }

        // Hold at the first point, move to the second over ten frames, then release.
        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Camera camera = MainCamera();
            if (camera == null) return;
            Vector3 from = camera.WorldToScreenPoint(new Vector2(x1, y1)), to = camera.WorldToScreenPoint(new Vector2(x2, y2));
            click = from;
            Frame();
            for (int i = 1; i <= 10; i++)
            {
                Input.pointer = from + (to - from) * (i / 10f);
                Frame();
            }
            Input.held = false;
            Frame();
        }

        // Two fingers about the screen's centre whose spread goes from one width to the other.
        public static void Pinch(float from, float to)
        {
            var centre = new Vector2(Camera.Width / 2, Camera.Height / 2);
            float spread = from;
            for (int i = 0; i <= 10; i++)
            {
                float next = from + (to - from) * i / 10, move = (next - spread) / 2;
                Input.touches = new[]
                {
                    new Touch { position = centre - new Vector2(next / 2, 0), deltaPosition = new Vector2(-move, 0) },
                    new Touch { position = centre + new Vector2(next / 2, 0), deltaPosition = new Vector2(move, 0) },
                };
                spread = next;
                Frame();
            }
            Input.touches = new Touch[0];
            Frame();
        }

        // A hidden button can't be pressed.
        public static bool Press(Button button)
        {
            if (button == null || !button.enabled || !button.gameObject.activeInHierarchy) return false;
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(button.gameObject);
            var data = new PointerEventData { pointerPressRaycast = new RaycastResult { gameObject = button.gameObject } };
            foreach (Action<BaseEventData> listener in button.onClick.ToArray()) Call(() => listener(data));
            Frame();
            return true;
        }

        public static void Slide(Slider slider, float value)
        {
            slider.value = value;
            Frame();
        }

        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = objects.FirstOrDefault(g => g.transform.parent is null && g.name == names[0]);
            for (int i = 1; i < names.Length && found != null; i++)
                found = found.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.name == names[i]);
            return found;
        }

        public static string List(GameObject root = null)
        {
            var text = new StringBuilder();
            foreach (GameObject g in root != null ? new[] { root } : objects.Where(o => o.transform.parent is null).ToArray()) Line(g, 0, text);
            return text.ToString();
        }

        public static string Show(GameObject g)
        {
            Transform t = g.transform;
            var text = new StringBuilder($"{g.name} active={g.activeSelf} position={t.position} scale={t.localScale} rotation={t.rotation} layer={g.layer}\n");
            foreach (Component c in g.components.Where(c => !(c is Transform))) Show(c, text);
            return text.ToString();
        }

        // A data asset's fields, listed as a component's are.
        public static string Show(ScriptableObject data) => Show(data, new StringBuilder()).ToString();

        static StringBuilder Show(Object o, StringBuilder text)
        {
            text.AppendLine(o.GetType().Name);
            foreach (FieldInfo f in FieldsOf(o).Where(f => !f.Name.Contains('<')))
                text.AppendLine($"  {f.Name} = {Format(f.GetValue(o))}");
            return text;
        }

        // ---- the frame loop ----

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            realTime += Step;
            StartPending();
            if (click is Vector3 at)
            {
                click = null;
                Input.pointer = at;
                Input.down = Input.held = true;
                MouseDown(at);
                StartPending();
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.stopped && r.frame < Time.frameCount && (r.real ? realTime : time) >= r.at - 1e-6) Advance(r);
            routines.RemoveAll(r => r.stopped);
            // Trigger messages come after Update and coroutines here; Unity sends them in its
            // physics step, before Update.
            Triggers();
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            Input.down = false;
            if (nextScene >= 0 && framesToLoad-- <= 0)
            {
                AsyncOperation done = loading;
                Swap(nextScene);
                done.isDone = true;
            }
        }

        // Start comes before a script's first click and first Update (again after a click, for what it made).
        static void StartPending()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            }
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Print(string line) => Console.WriteLine(line);

        // A script's exception is printed and the frame goes on.
        internal static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                MethodBase where = new System.Diagnostics.StackTrace(e).GetFrames()
                    .Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType != null && m.DeclaringType.Namespace == null);
                Print($"Error: {e.GetType().Name}: {e.Message}" + (where == null ? "" : $" (at {where.DeclaringType.Name}.{where.Name})"));
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) method = t.GetMethod(message, Fields);
                messages[(b.GetType(), message)] = method;
            }
            if (method != null) Call(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
        }

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.active) yield break;
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
                foreach (GameObject d in Tree(child.gameObject, activeOnly)) yield return d;
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (GameObject d in Tree(g, true).ToArray())
                foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken) Awake(b);
        }

        internal static void SetActive(GameObject g, bool value)
        {
            // Here activation only wakes scripts not yet awoken, and deactivation only stops
            // coroutines. Unity also sends OnEnable and OnDisable.
            if (g.active == value) return;
            g.active = value;
            if (g.asset || building) return;
            if (value) Wake(g);
            else foreach (Routine r in routines) if (!r.owner.gameObject.activeInHierarchy) r.stopped = true;
        }

        internal static T AddComponent<T>(GameObject g, T component) where T : Component
        {
            component.gameObject = g;
            g.components.Add(component);
            if (component is MonoBehaviour b && !g.asset)
            {
                behaviours.Add(b);
                if (!building && g.activeInHierarchy) Awake(b);
            }
            return component;
        }

        /// <summary>
        /// Takes the first enabled camera on an active object, whereas Unity's Camera.main also
        /// requires the MainCamera tag.
        /// </summary>
        internal static Camera MainCamera() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        // ---- coroutines ----

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Call(() => more = r.steps.MoveNext());
            if (!more) { r.stopped = true; return; }
            object wait = r.steps.Current;
            r.frame = Time.frameCount;
            r.real = wait is WaitForSecondsRealtime;
            // Any other yielded value, including a nested IEnumerator or an AsyncOperation,
            // resumes the routine next frame here; Unity would wait for it to finish.
            r.at = wait is WaitForSeconds w ? time + w.seconds : wait is WaitForSecondsRealtime rw ? realTime + rw.seconds : 0;
        }

        // ---- copies and destroys ----

        // Copies the hierarchy with every component's serialized fields; references into the
        // original hierarchy point at the copy's counterparts.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = Copy(source, null, map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.SetParent(parent);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in FieldsOf(c))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            building = wasBuilding;
            if (!building) Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name) { layer = g.layer, active = g.active };
            n.transform.SetParent(parent);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localScale = g.transform.localScale;
            n.transform.rotation = g.transform.rotation;
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
                map[c] = AddComponent(n, (Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in g.transform.children) Copy(child.gameObject, n.transform, map);
            return n;
        }

        // A component's or data asset's fields, from its own type up to (not including) Component or ScriptableObject.
        static IEnumerable<FieldInfo> FieldsOf(Object c)
        {
            for (Type type = c.GetType(); type != typeof(Component) && type != typeof(ScriptableObject); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(Fields)) yield return f;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object counterpart) ? counterpart : o;
            if (!(value is Array array)) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !doomed.Contains(o)) doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            // No OnDisable or OnDestroy is sent here, unlike Unity's Destroy.
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Drop(c);
                return;
            }
            var g = (GameObject)o;
            g.transform.SetParent(null);
            foreach (GameObject d in Tree(g, false).ToArray())
            {
                d.destroyed = true;
                objects.Remove(d);
                foreach (Component part in d.components) Drop(part);
            }
        }

        static void Drop(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour b)) return;
            behaviours.Remove(b);
            foreach (Routine r in routines) if (ReferenceEquals(r.owner, b)) r.stopped = true;
        }

        // ---- scenes ----

        internal static AsyncOperation LoadScene(int buildIndex, int frames)
        {
            nextScene = buildIndex;
            framesToLoad = frames;
            return loading = new AsyncOperation();
        }

        static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            EventSystem.current = null;
            click = null;
            Input.down = Input.held = false;
            Input.touches = new Touch[0];
        }

        // Every object of the old scene is destroyed, the new one built, then woken.
        static void Swap(int buildIndex)
        {
            nextScene = -1;
            if (!scenes.TryGetValue(buildIndex, out Action build)) { Print($"Error: scene {buildIndex} is not in the build"); return; }
            Clear();
            scene = buildIndex;
            building = true;
            Call(build);
            building = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy) Awake(b);
        }

        // ---- clicks and triggers ----

        static List<BoxCollider2D> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();

        /// <summary>
        /// Uses the local scale and ignores rotation, whereas Unity sizes a collider with its world
        /// transform.
        /// </summary>
        static Vector2 Half(BoxCollider2D b) =>
            new Vector2(Math.Abs(b.size.x * b.transform.localScale.x) / 2, Math.Abs(b.size.y * b.transform.localScale.y) / 2);

        // The enabled collider nearest the camera (smallest z) under the point gets OnMouseDown.
        static void MouseDown(Vector3 screen)
        {
            Camera camera = MainCamera();
            if (camera == null) return;
            Vector2 p = camera.ScreenToWorldPoint(screen);
            BoxCollider2D hit = null;
            foreach (BoxCollider2D b in Colliders())
            {
                Vector2 half = Half(b), d = p - (Vector2)b.transform.position;
                if (Math.Abs(d.x) <= half.x && Math.Abs(d.y) <= half.y && (hit == null || b.transform.position.z < hit.transform.position.z)) hit = b;
            }
            if (hit != null) Tell(hit, null, "OnMouseDown");
        }

        static void Triggers()
        {
            List<BoxCollider2D> live = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var enters = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Vector2 a = Half(live[i]), b = Half(live[j]), d = (Vector2)live[i].transform.position - (Vector2)live[j].transform.position;
                    // Any two overlapping enabled boxes count here; Unity needs a trigger collider
                    // and a Rigidbody2D on one of the pair.
                    if (Math.Abs(d.x) >= a.x + b.x || Math.Abs(d.y) >= a.y + b.y) continue;
                    now.Add((live[i], live[j]));
                    if (!contacts.Contains((live[i], live[j]))) enters.Add((live[i], live[j]));
                }
            List<(BoxCollider2D, BoxCollider2D)> exits = contacts.Where(p => !now.Contains(p)).ToList();
            contacts = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in enters) { Tell(a, b, "OnTriggerEnter2D"); Tell(b, a, "OnTriggerEnter2D"); }
            foreach ((BoxCollider2D a, BoxCollider2D b) in exits) { Tell(a, b, "OnTriggerExit2D"); Tell(b, a, "OnTriggerExit2D"); }
        }

        static void Tell(BoxCollider2D to, BoxCollider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (b.enabled || other != null) Send(b, message, other);
        }

        // ---- listings ----

        static void Line(GameObject g, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(g.name).Append(g.active ? " " : " (inactive) ").Append(g.transform.position).AppendLine();
            foreach (Transform child in g.transform.children) Line(child.gameObject, depth + 1, text);
        }

        static string Format(object value) => value switch
        {
            null => "null",
            Object o => o == null ? "null" : o.name,
            string s => "\"" + s + "\"",
            Array a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
            ICollection c => c.Count + " entries",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };
    }
}
