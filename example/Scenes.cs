/*
 * Registers the two scene builders with PlayerLoop under the names the scripts load, and each
 * builder makes all its objects fresh through obj, which parents an object and places it at a
 * local x and z. The play scene makes all six level areas inactive, fills them from the animals
 * table, and hands the wolf and gameFlow the objects they use by reference. Nothing here activates
 * a level area or a listener for the dialog buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the two scenes that the scripts load by name, with the wiring that the engine's
/// Inspector would hold. Art is a blank placeholder.
/// </summary>
public static class Scenes {

	// animals a level asks for (gameFlow.nextLevel), in the order rabbit, fox, stag, bear
	static readonly int[,] animals = { { 2, 0, 0, 0 }, { 3, 2, 0, 0 }, { 5, 3, 1, 0 }, { 3, 4, 2, 0 }, { 4, 2, 3, 1 }, { 6, 5, 4, 4 } };
	static readonly string[] kinds = { "rabbit", "fox", "stag", "bear" };

	public static void register () {
		PlayerLoop.scenes ["mainMenuScene"] = mainMenuScene;
		PlayerLoop.scenes ["scene"] = scene;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and z count from the parent; set the other way
	/// round, the stub's parent setter would keep the world position and the offsets would become
	/// absolute.
	/// </summary>
	static GameObject obj (string name, GameObject parent = null, float x = 0, float z = 0) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, 0, z);
		return o;
	}

	static Button button (string name, GameObject parent = null) {
		return obj (name, parent).AddComponent<Button> ();
	}

	// the main menu with the level picker
	static void mainMenuScene () {
		GameObject scripts = obj ("menu");
		mainMenu menu = scripts.AddComponent<mainMenu> ();
		// The sprites are named only so that the sprite on the sound button can be told apart by
		// name.
		menu.soundOn = new Sprite { name = "soundOn" };
		menu.soundOff = new Sprite { name = "soundOff" };
		scripts.AddComponent<Ads> ();

		GameObject buttons = obj ("mainMenu");
		button ("play", buttons);
		button ("sound", buttons).gameObject.AddComponent<Image> ();
		button ("share", buttons).onClick.AddListener (menu.ShareGame);
		button ("more", buttons).onClick.AddListener (menu.MoreGame);

		GameObject levels = obj ("levels");
		// Each level button starts non-interactable, so "click levels/N" does nothing until
		// something else unlocks it.
		for (int i = 1; i <= 6; i++) {
			Button level = button (i.ToString (), levels);
			level.interactable = false;
			obj ("frame", level.gameObject);
			obj ("lock", level.gameObject);
		}
	}

	// the play scene: six level areas, the wolf and the controls and dialogs
	static void scene () {
		GameObject levels = obj ("levels");
		gameFlow flow = levels.AddComponent<gameFlow> ();
		flow.levels = levels;
		for (int level = 0; level < 6; level++) {
			GameObject area = obj ("level" + (level + 1), levels);
			area.SetActive (false);
			// in a line south of the wolf, 6 units apart
			int n = 0;
			for (int kind = 0; kind < 4; kind++) {
				// n runs on across kinds, so the line of animals continues: on level 2, rabbits
				// take n 0 to 2 and the first fox gets n 3, at x 3 and z -26; even n go to -n (n 2
				// gives x -2, z -20), odd n to +n.
				for (int i = 0; i < animals [level, kind]; i++, n++) {
					animal (kinds [kind], area, n % 2 == 0 ? -n : n, -8 - 6 * n);
				}
			}
		}

		GameObject wolf = obj ("wolf");
		wolf.tag = "Player";
		wolf.AddComponent<Animator> ();
		wolfControl control = wolf.AddComponent<wolfControl> ();
		GameObject blood = obj ("blood");
		blood.SetActive (false);
		GameObject mouth = obj ("mouth", wolf, 0, 1);
		// With an animal's default radius of 0.5, the mouth touches an animal whose centre is
		// within 0.9 of the mouth, which sits 1 unit ahead of the wolf.
		mouth.AddComponent<Collider> ().radius = 0.4f;
		mouth.AddComponent<attackScript> ().bloodEffect = blood;
		control.pos3 = obj ("pos3", wolf, 0, -3);
		control.pos3.SetActive (false);
		control.joyStick = obj ("joystick").AddComponent<Joystick> ();
		control.cameraButton = button ("cameraButton").gameObject;
		control.healthBar = obj ("healthBar");
		button ("bite").onClick.AddListener (control.bite);

		flow.rabbitLabel = label ("rabbitLabel");
		flow.foxLabel = label ("foxLabel");
		flow.stagLabel = label ("stagLabel");
		flow.bearLabel = label ("bearLabel");
		flow.talkDialog = dialog ("talkDialog", "Button");
		// talkDialog ends up with two children, its "Button" and this "Text".
		obj ("Text", flow.talkDialog).AddComponent<Text> ();
		flow.pauseButton = button ("pause").gameObject;
		flow.pauseDialog = dialog ("pauseDialog", "resume", "retry", "mainMenu");
		flow.gameOverDialog = dialog ("gameOverDialog", "retry", "mainMenu");
		flow.missionCompleteDialog = dialog ("missionCompleteDialog", "next", "retry", "mainMenu");
	}

	static void animal (string kind, GameObject area, float x, float z) {
		GameObject o = obj (kind, area, x, z);
		o.tag = kind;
		o.AddComponent<Animator> ();
		o.AddComponent<Rigidbody> ();
		o.AddComponent<Collider> ();
		o.AddComponent<AI> ();
		// The order of these four children matters: GetChild indexes children in the order they
		// were added, and the screen and the tests read child 2 as the health bar and child 3 as
		// the health text.
		obj ("model", o);
		obj ("shadow", o);
		obj ("healthBar", o).AddComponent<Renderer> ();
		obj ("healthText", o).AddComponent<TextMesh> ();
	}

	static GameObject label (string name) {
		GameObject o = obj (name);
		obj ("Text", o).AddComponent<Text> ();
		return o;
	}

	/// <summary>
	/// Each button becomes a named child, so a path such as "pauseDialog/resume" finds it.
	/// </summary>
	static GameObject dialog (string name, params string[] buttons) {
		GameObject o = obj (name);
		foreach (string b in buttons) {
			button (b, o);
		}
		return o;
	}
}
