// Stand-in for Unity's engine API (UnityEngine): the static services that the scripts call, written
// from their calls. What reaches the player (vibration, links, quitting, scene loads) is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>Kept in memory; Save writes them to Engine.prefsFile, read again at the next start.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (Engine.prefsFile != null && File.Exists(Engine.prefsFile))
						foreach (string[] f in File.ReadAllLines(Engine.prefsFile).Select(l => l.Split(new[] { '\t' }, 3)))
							values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2]) : f[2];
				}
				return values;
			}
		}
		internal static void Forget() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static string GetString(string key, string defaultValue = "") {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() {
			if (Engine.prefsFile != null)
				File.WriteAllLines(Engine.prefsFile, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Time {
		/// <summary>
		/// Gives the same fixed step as fixedDeltaTime on every frame, unlike Unity, where
		/// deltaTime is the measured time of each frame.
		/// </summary>
		public static float deltaTime { get { return Engine.Step; } }
		public static float fixedDeltaTime { get { return Engine.Step; } }
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
		public static bool GetKeyUp(string name) { return up.Contains(Key(name)); }
		/// <summary>A KeyCode name, or one of the key names "right", "left", "up".</summary>
		public static KeyCode Key(string name) {
			switch (name) {
				case "right": return KeyCode.RightArrow;
				case "left": return KeyCode.LeftArrow;
				case "up": return KeyCode.UpArrow;
				default: return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			}
		}
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
		public static void OpenURL(string url) { Engine.Print("open URL: " + url); }
		public static void Quit() { Engine.quit = true; Engine.Print("quit"); }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Handheld {
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) {
			return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		/// <summary>The nearest enabled solid box on a layer in the mask that the segment crosses.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 d = direction * (distance / len);
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			// Only BoxCollider2D boxes are tested and triggers are always skipped, unlike Unity,
			// whose raycasts test every collider shape and hit triggers by default; the hit holds
			// only the collider, with no point, normal or distance.
			foreach (BoxCollider2D c in Engine.Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0)) {
				Bounds b = c.bounds;
				float enter = 0, exit = 1;
				if (Slab(origin.x, d.x, b.min.x, b.max.x, ref enter, ref exit) && Slab(origin.y, d.y, b.min.y, b.max.y, ref enter, ref exit)
					&& enter < best) {
					best = enter;
					hit.collider = c;
				}
			}
			return hit;
		}

		static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit) {
			if (Math.Abs(d) < 1e-9f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine { }
}
