// Stand-in for Unity's player loop, the part of the engine that drives the scripts. The host (the
// example program, the tests) registers the scenes, loads one, presses keys and runs frames.
// A frame is a fixed 0.02 s: Awake/Start, FixedUpdate and the physics step, Update, coroutines,
// InvokeRepeating and LateUpdate, then animators, delayed destroys and a requested scene load.
// Physics is plain: axis-aligned boxes, gravity, solid bodies pushed out of static boxes, contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Every frame here lasts exactly Step and runs FixedUpdate once before Update. In Unity,
		/// Update follows the real frame rate and FixedUpdate runs zero or more times per frame.
		/// </summary>
		public const float Step = 0.02f;
		const float Gravity = -9.81f, Touch = 1e-4f;

		public static TextWriter output = Console.Out;
		/// <summary>The file PlayerPrefs are saved to and read from; none keeps them in memory.</summary>
		public static string prefsFile;
		public static bool quit;
		static int frame;
		static double time { get { return frame * (double)Step; } }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static int loadedLevel = -1;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int? pendingLoad;
		static AsyncOperation pendingOperation;
		static List<Routine> routines = new List<Routine>();
		static List<Repeat> repeats = new List<Repeat>();
		static List<(Object target, double due)> destroys = new List<(Object, double)>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public double since; public int frame; }
		class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

		/// <summary>Back to a new launch: no objects, scenes, prefs, layer matrix, input or pending loads.</summary>
		public static void Reset() {
			objects.Clear();
			scenes.Clear();
			routines.Clear();
			repeats.Clear();
			destroys.Clear();
			contacts.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Physics2D.ignored.Clear();
			PlayerPrefs.Forget();
			Random.InitState(0);
			AudioListener.pause = false;
			pendingLoad = null;
			loadedLevel = -1;
			frame = 0;
			quit = false;
		}

		internal static void Print(string line) { output.WriteLine(line); }

		// ---- scenes ----

		/// <summary>Adds a scene at the next build index; build makes its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		internal static AsyncOperation RequestLoad(int index) {
			pendingLoad = index;
			return pendingOperation = new AsyncOperation();
		}

		/// <summary>Loads a scene now: the objects not kept are destroyed, the scene is built and woken.</summary>
		public static void LoadScene(int index) {
			foreach (GameObject g in objects.Where(g => !g.keep && g.transform.parent == null).ToArray())
				Destroy(g);
			loadedLevel = index;
			Print("scene loaded: " + scenes[index].name);
			scenes[index].build();
			Wake(objects.ToArray());
		}

		// ---- input ----

		/// <summary>A press or release is seen by GetKeyDown/GetKeyUp during the next frame.</summary>
		public static void Press(KeyCode key) { Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.up.Add(key); }

		// ---- objects ----

		/// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
		public static T Prefab<T>(T obj) where T : Object {
			GameObject g = Owner(obj);
			g.prefab = true;
			objects.Remove(g);
			return obj;
		}

		internal static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = Owner(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, position - source.transform.position, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(c) as Object;
						if (v != null && map.ContainsKey(v))
							f.SetValue(c, map[v]);
					}
			Wake(map.Values.OfType<GameObject>().ToArray());
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Vector3 shift, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(source.name, source.transform.GetType());
			g.tag = source.tag;
			g.layer = source.layer;
			g.active = source.active;
			g.transform.position = source.transform.position + shift;
			g.transform.localScale = source.transform.localScale;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component copy = c.Copy();
				g.components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, shift, map).transform.parent = g.transform;
			return g;
		}

		internal static void Destroy(Object obj) {
			// Destroying a single script here removes it at once without calling its OnDestroy.
			// Unity calls OnDestroy on a destroyed MonoBehaviour.
			if (obj is Component && !(obj is Transform)) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
				return;
			}
			GameObject g = Owner(obj);
			if (g.destroyed)
				return;
			foreach (Transform child in g.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken))
				Call(mb, "OnDestroy", null);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
			g.transform.parent = null;
		}

		internal static void DestroyLater(Object obj, float t) { destroys.Add((obj, time + t)); }

		// ---- messages ----

		/// <summary>Calls a method by name, public or private, declared on the class or a base class.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value) {
			MethodInfo[] found;
			if (!methods.TryGetValue((mb.GetType(), name), out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(mb.GetType(), name)] = found = list.ToArray();
			}
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
			if (method == null)
				return false;
			try {
				method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static IEnumerable<MonoBehaviour> Scripts(bool started = true) {
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.activeInHierarchy && !mb.destroyed && mb.enabled && mb.started == started)
						yield return mb;
		}

		static void Wake(GameObject[] among) {
			foreach (GameObject g in among)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.activeInHierarchy && !mb.awoken) {
						mb.awoken = true;
						Call(mb, "Awake", null);
					}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r) {
			if (!r.body.MoveNext())
				return false;
			r.wait = r.body.Current;
			r.since = time;
			r.frame = frame;
			return true;
		}

		static bool Due(Routine r) {
			if (r.wait is WaitForSeconds)
				return time + 1e-6 >= r.since + ((WaitForSeconds)r.wait).seconds;
			if (r.wait is AsyncOperation)
				return ((AsyncOperation)r.wait).isDone;
			return frame > r.frame;
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) {
			repeats.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });
		}

		// ---- the frame ----

		public static void Run(int frames) {
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		public static void Frame() {
			frame++;
			// Scripts added with AddComponent outside a scene build or Instantiate wake only here,
			// at the start of the next frame. Unity runs Awake inside AddComponent.
			Wake(objects.ToArray());
			foreach (MonoBehaviour mb in Scripts(false).Where(m => m.awoken)) {
				mb.started = true;
				Call(mb, "Start", null);
			}
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "FixedUpdate", null);
			Physics();
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "Update", null);
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (Due(r) && !Advance(r))
					routines.Remove(r);
			}
			foreach (Repeat r in repeats.ToArray()) {
				if (r.owner.destroyed)
					repeats.Remove(r);
				else if (time + 1e-6 >= r.next) {
					r.next += r.rate;
					Call(r.owner, r.method, null);
				}
			}
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "LateUpdate", null);
			// Animators advance here after LateUpdate. Unity updates them between Update and
			// LateUpdate.
			foreach (Animator a in objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animator>()).ToArray())
				if (a.enabled && !a.destroyed)
					a.Advance(Step);
			foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToArray()) {
				destroys.Remove(d);
				Destroy(d.target);
			}
			Input.down.Clear();
			Input.up.Clear();
			if (pendingLoad != null) {
				int index = pendingLoad.Value;
				pendingLoad = null;
				LoadScene(index);
				pendingOperation.isDone = true;
			}
		}

		// ---- physics ----

		internal static List<BoxCollider2D> Colliders() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
		}

		static bool Collide(GameObject a, GameObject b) { return !Physics2D.GetIgnoreLayerCollision(a.layer, b.layer); }

		static void Physics() {
			List<BoxCollider2D> colliders = Colliders();
			foreach (Rigidbody2D body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray()) {
				if (body.sleeping)
					continue;
				if (!body.isKinematic)
					body.velocity.y += Gravity * Step;
				body.position += body.velocity * Step;
				if (body.isKinematic)
					continue;
				foreach (BoxCollider2D box in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (BoxCollider2D wall in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null && Collide(c.gameObject, body.gameObject)))
						PushOut(body, box.bounds, wall.bounds);
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.attachedRigidbody != null || b.attachedRigidbody != null)
						&& Collide(a.gameObject, b.gameObject) && Overlap(a.bounds, b.bounds) >= -Touch)
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var pair in contacts.Where(p => !now.Contains(p)).ToArray())
				Contact(pair.Item1, pair.Item2, "Exit");
			foreach (var pair in now)
				if (!contacts.Contains(pair))
					Contact(pair.Item1, pair.Item2, "Enter");
				else if (pair.Item1.isTrigger || pair.Item2.isTrigger)
					Contact(pair.Item1, pair.Item2, "Stay");
			contacts = now;
		}

		/// <summary>How far two boxes overlap on their less overlapping axis; negative when apart.</summary>
		static float Overlap(Bounds a, Bounds b) {
			return Math.Min(Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), Math.Min(a.max.y - b.min.y, b.max.y - a.min.y));
		}

		static void PushOut(Rigidbody2D body, Bounds box, Bounds wall) {
			if (Overlap(box, wall) <= Touch)
				return;
			float dx = box.center.x < wall.center.x ? wall.min.x - box.max.x : wall.max.x - box.min.x;
			float dy = box.center.y < wall.center.y ? wall.min.y - box.max.y : wall.max.y - box.min.y;
			if (Math.Abs(dx) < Math.Abs(dy)) {
				body.position += new Vector2(dx, 0);
				body.velocity.x = 0;
			} else {
				body.position += new Vector2(0, dy);
				body.velocity.y = 0;
				if (dy > 0)
					body.velocity.x = 0;
			}
		}

		static void Contact(Collider2D a, Collider2D b, string phase) {
			bool trigger = a.isTrigger || b.isTrigger;
			Send(a, b, phase, trigger);
			Send(b, a, phase, trigger);
		}

		static void Send(Collider2D to, Collider2D other, string phase, bool trigger) {
			if (to.destroyed || !to.gameObject.activeInHierarchy)
				return;
			object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
			to.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
