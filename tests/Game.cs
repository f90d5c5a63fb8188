using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The engine's state is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example host does and reads what it printed.</summary>
static class Game {
	static StringWriter output;

	/// <summary>
	/// A new launch: the menu with these prefs, then the given scene (0 the menu, 2 scene1); returns
	/// what it printed.
	/// </summary>
	public static string[] Launch(int scene = 0, params (string key, int value)[] prefs) {
		Engine.Reset();
		typeof(PersistentScript).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		AdNetwork.offline = false;
		Engine.output = output = new StringWriter();
		Scenes.Register();
		PlayerPrefs.SetInt("tutorial_shown", 1);
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Engine.LoadScene(0);
		Engine.Frame();
		if (scene != 0) {
			Engine.LoadScene(scene);
			Engine.Frame();
		}
		return Printed();
	}

	/// <summary>The lines printed since the last call.</summary>
	public static string[] Printed() {
		string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
		output.GetStringBuilder().Clear();
		return lines;
	}

	/// <summary>A typed command of the example host.</summary>
	public static void Do(string command) { Program.Command(command.Split(' ')); }

	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	public static string LastTrigger(string path) { return Get<Animator>(path).triggers.LastOrDefault(); }

	public static PlayerControl Player { get { return Get<PlayerControl>("Player"); } }

	public static T Enemy<T>() where T : EnemyControl { return Object.FindObjectOfType<T>(); }
}
