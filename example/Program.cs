// The example host: does Unity's part for the scripts. It registers the scenes, starts the menu and
// plays from typed commands, one a line, printing after each what a player would see:
//   press KEY | release KEY | key KEY   a KeyCode name (Space, Z, Escape...) or right/left/up
//   click PATH METHOD [ARG]             a button's OnClick: METHOD(ARG) sent to the object at PATH, or the
//                                       nearest above it with METHOD; a switched-off button takes no tap
//   wait [N]                            run N frames of 0.02 s (one by default)
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main() {
		Engine.prefsFile = "playerprefs.txt";
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame();
		Console.WriteLine(Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Command(words);
			Console.WriteLine(Status());
		}
		PlayerPrefs.Save();
	}

	/// <summary>Carries out one typed command.</summary>
	public static void Command(string[] words) {
		switch (words[0]) {
			case "press":
				Engine.Press(Input.Key(words[1]));
				Engine.Frame();
				break;
			case "release":
				Engine.Release(Input.Key(words[1]));
				Engine.Frame();
				break;
			case "key":
				Engine.Press(Input.Key(words[1]));
				Engine.Frame();
				Engine.Release(Input.Key(words[1]));
				Engine.Frame();
				break;
			case "click":
				GameObject target = GameObject.Find(words[1]);
				if (target == null) {
					Console.WriteLine("nothing at " + words[1]);
					return;
				}
				Button button = target.GetComponent<Button>();
				if (button != null && (!button.interactable || !button.enabled)) {
					Console.WriteLine(words[1] + " takes no tap");
					return;
				}
				// As a button's OnClick calls its panel's script: the nearest object up from PATH with METHOD.
				MethodInfo[] methods;
				while ((methods = Methods(target, words[2])).Length == 0 && target.transform.parent != null)
					target = target.transform.parent.gameObject;
				object arg = null;
				if (words.Length > 3) {
					Type type = methods.Where(m => m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
					arg = Convert.ChangeType(words[3], type ?? typeof(string), CultureInfo.InvariantCulture);
				}
				target.SendMessage(words[2], arg);
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			default:
				Console.WriteLine("commands: press KEY, release KEY, key KEY, click PATH METHOD [ARG], wait [N]");
				break;
		}
	}

	/// <summary>One line of what a player sees now.</summary>
	public static string Status() {
		string scene = Application.loadedLevelName;
		if (Application.loadedLevel == 0)
			return scene + ": coins " + PlayerPrefs.GetInt("coins", 0) + ", level reached " + PlayerPrefs.GetInt("level_reached", 1)
				+ ", open:" + Shown("ShopPanel", "LevelsPanel", "ExitPanel", "RatePanel", "CookiesPanel", "AboutPanel");
		CameraScript cam = Object.FindObjectOfType<CameraScript>();
		if (cam == null)
			return scene;
		PlayerControl p = cam.player.GetComponent<PlayerControl>();
		int enemies = Object.FindObjectsOfType<EnemyControl>().Count(e => e.gameObject.layer != LayerMask.NameToLayer("ignoreOthers"));
		return scene + ": x " + p.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + ", strikes " + p.getStrikesCount()
			+ ", coins " + p.getCoins() + ", rockets " + Count(p.racketsText) + ", bombs " + Count(p.bombsText)
			+ ", lives " + Count(p.extraLivesText).TrimStart('x') + ", enemies " + enemies + ", key " + (p.keyImage.enabled ? "yes" : "no")
			+ ", paused " + (cam.isGamePaused() ? "yes" : "no")
			+ ", panel:" + Shown("PausePanel", "GameoverPanel", "LevelCompletePanel", "ShopPanel", "TutorialPanel");
	}

	static MethodInfo[] Methods(GameObject g, string name) {
		return g.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetMethods()).Where(m => m.Name == name).ToArray();
	}

	static string Count(Text text) { return text.enabled && text.gameObject.activeInHierarchy ? text.text : "0"; }

	/// <summary>The panels under the canvas whose last animator trigger was "show".</summary>
	static string Shown(params string[] panels) {
		return string.Concat(panels.Where(name => {
			GameObject panel = GameObject.Find("Canvas/" + name);
			return panel != null && panel.GetComponent<Animator>().triggers.LastOrDefault() == "show";
		}).Select(name => " " + name));
	}
}
