using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the main menu, ticks frames and turns typed commands into input.
/// </summary>
public static class Program {

	const string commands = "commands: click PATH (e.g. mainMenu/play, levels/1, talkDialog/Button), stick X Z (-1 to 1; 0 0 lets go), wait SECONDS";

	public static void Main () {
		start ("playerprefs.txt");
		Console.Write (screen ());
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Console.Write (command (line));
		}
	}

	// the player's start: PlayerPrefs kept in that file (null: in memory), the main menu loaded
	public static void start (string prefsFile) {
		PlayerPrefs.load (prefsFile);
		Scenes.register ();
		PlayerLoop.load ("mainMenuScene");
		run (1);
	}

	// runs one typed command, at least one frame, and returns the screen after it
	public static string command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x, z, seconds = 0;
		if (words.Length == 2 && words [0] == "click") {
			Button button = find (words [1])?.GetComponent<Button> ();
			if (button == null) {
				Console.WriteLine ("no active button at " + words [1]);
			} else if (button.interactable) {
				button.onClick.Invoke ();
			}
		} else if (words.Length == 3 && words [0] == "stick" && number (words [1], out x) && number (words [2], out z)) {
			Joystick stick = GameObject.FindWithTag ("Player")?.GetComponent<wolfControl> ().joyStick;
			if (stick == null) {
				Console.WriteLine ("no joystick in this scene");
			} else {
				stick.Horizontal = Math.Clamp (x, -1, 1);
				stick.Vertical = Math.Clamp (z, -1, 1);
			}
		} else if (!(words.Length == 2 && words [0] == "wait" && number (words [1], out seconds))) {
			Console.WriteLine (commands);
		}
		run (Math.Max (1, (int)Math.Round (seconds / PlayerLoop.step)));
		return screen ();
	}

	static bool number (string word, out float value) {
		return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// frames, with one more after each scene load so that the new scene has started
	static void run (int frames) {
		for (int i = 0; i < frames; i++) {
			while (PlayerLoop.frame ()) {
			}
		}
	}

	// the active object at that path, e.g. "mainMenu/play"
	public static GameObject find (string path) {
		string[] names = path.Split ('/');
		GameObject found = PlayerLoop.objects.FirstOrDefault (o => o.transform.parent == null && o.name == names [0] && o.activeSelf);
		for (int i = 1; i < names.Length && found != null; i++) {
			found = found.transform.FindChild (names [i])?.gameObject;
		}
		return found != null && found.activeInHierarchy ? found : null;
	}

	// the screen as text: buttons, texts, and in the play scene the wolf and the animals
	public static string screen () {
		StringBuilder text = new StringBuilder ();
		var shown = PlayerLoop.objects.Where (o => o.activeInHierarchy).ToList ();
		text.AppendLine ("buttons: " + string.Join (", ", shown.Where (o => o.GetComponent<Button> () != null)
			.Select (o => path (o) + (o.GetComponent<Button> ().interactable ? "" : " (locked)"))));
		foreach (GameObject o in shown.Where (o => o.GetComponent<Text> () != null)) {
			text.AppendLine (path (o) + ": " + o.GetComponent<Text> ().text);
		}
		GameObject wolf = GameObject.FindWithTag ("Player");
		if (wolf != null) {
			wolfControl control = wolf.GetComponent<wolfControl> ();
			text.AppendLine ("wolf at " + at (wolf) + ", health " + control.health + "/" + control.totalHealth);
			foreach (GameObject o in shown.Where (o => o.GetComponent<AI> () != null)) {
				text.AppendLine (o.tag + " at " + at (o) + ", health " + o.transform.GetChild (3).GetComponent<TextMesh> ().text);
			}
		}
		return text.ToString ();
	}

	static string path (GameObject o) {
		Transform parent = o.transform.parent;
		return parent == null ? o.name : path (parent.gameObject) + "/" + o.name;
	}

	static string at (GameObject o) {
		Vector3 p = o.transform.position;
		return string.Format (CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", p.x, p.z);
	}
}
