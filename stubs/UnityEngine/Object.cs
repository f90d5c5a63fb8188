// Stand-in for Unity's engine API (UnityEngine): the object model, written from the scripts' calls.
// Objects live in the scene list of Engine (the player loop). Positions are world positions: a
// parent does not carry its children along.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		public string name;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destruction happens at once here. Unity delays it until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.Owner(target).keep = true; }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Engine.Instantiate(original, position, rotation);
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type) {
			IEnumerable<GameObject> live = Engine.objects.Where(g => g.activeInHierarchy);
			if (type == typeof(GameObject))
				return live.ToArray();
			return live.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep, prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, typeof(Transform)) { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			// Only a Transform or RectTransform is added here. Unity also adds every other
			// component type that is listed.
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes here, and Awake waits for the next frame. Unity calls Awake,
		/// OnEnable or OnDisable inside SetActive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() {
			T own = GetComponent<T>();
			if (own != null)
				return own;
			return transform.children.Where(t => t.gameObject.activeInHierarchy)
				.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		/// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>A path "A/B/C" from a root object, or a name anywhere; active objects only.</summary>
		public static GameObject Find(string name) {
			if (!name.Contains("/"))
				return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null && g.name == parts[0])) {
				Transform found = root.transform.Find(parts[1]);
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		/// <summary>The copy that Instantiate puts on the new object.</summary>
		internal virtual Component Copy() {
			Component copy = (Component)MemberwiseClone();
			copy.id = ++nextId;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>A child by name, or a "/" path of names below this transform.</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		/// <summary>
		/// This adds the translation in world space whatever the rotation. Unity's default
		/// translates relative to the object's own rotation.
		/// </summary>
		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
		public void Translate(Vector3 translation) { position += translation; }
		internal override Component Copy() { throw new InvalidOperationException("a transform comes with its object"); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
