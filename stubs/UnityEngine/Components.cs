// Stand-in for Unity's engine API (UnityEngine): the components that the scripts use, written from
// their calls. Physics, animation and sound are played out by Engine (the player loop) as plain
// boxes, clips given by the host, and printed lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1;
		internal bool sleeping;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode) {
			velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
		}
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public abstract Bounds bounds { get; }
		public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
	}

	/// <summary>An axis-aligned box centred on its object, sized by size times the scale.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct AnimatorStateInfo {
		readonly string state;
		public float normalizedTime { get; }
		internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>
	/// Records the triggers and bools it is given. The host gives it clips: a trigger enters the
	/// clip's state, its events are sent to the object as their times come, and it ends in "Idle".
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1;
		public List<string> triggers = new List<string>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		Clip current;
		float time;
		int sent;

		class Clip {
			public string state;
			public float length;
			public (string method, float time)[] events;
		}

		public void AddClip(string trigger, string state, float length, params (string method, float time)[] events) {
			clips[trigger] = new Clip { state = state, length = length, events = events };
		}

		public void SetTrigger(string name) {
			triggers.Add(name);
			Clip clip;
			if (clips.TryGetValue(name, out clip)) {
				current = clip;
				time = 0;
				sent = 0;
			}
		}
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return current == null ? new AnimatorStateInfo("Idle", 0) : new AnimatorStateInfo(current.state, time / current.length);
		}

		internal void Advance(float dt) {
			Clip clip = current;
			if (clip == null)
				return;
			time += dt * speed;
			while (current == clip && sent < clip.events.Length && clip.events[sent].time <= time + 1e-4f)
				gameObject.SendMessage(clip.events[sent++].method, SendMessageOptions.DontRequireReceiver);
			if (current == clip && time >= clip.length - 1e-4f)
				current = null;
		}

		internal override Component Copy() {
			Animator copy = (Animator)base.Copy();
			copy.triggers = new List<string>();
			copy.bools = new Dictionary<string, bool>();
			copy.current = null;
			return copy;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>An orthographic camera whose view is centred on its position.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		Vector3 View() {
			return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 1);
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position, v = View();
			return new Vector3((p.x - c.x) / v.x + 0.5f, (p.y - c.y) / v.y + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) {
			Vector3 c = transform.position, v = View();
			return new Vector3(c.x + (p.x - 0.5f) * v.x, c.y + (p.y - 0.5f) * v.y, c.z + p.z);
		}
	}

	/// <summary>Prints what it plays; the music is named after the source's object.</summary>
	public class AudioSource : Behaviour {
		public float volume = 1;
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { playing = true; paused = false; Engine.Print("music: " + gameObject.name + " plays"); }
		public void Pause() { paused = true; Engine.Print("music: " + gameObject.name + " paused"); }
		public void UnPause() { paused = false; Engine.Print("music: " + gameObject.name + " resumed"); }
		public void PlayOneShot(AudioClip clip) { Engine.Print("sound: " + clip.name); }
	}
}
