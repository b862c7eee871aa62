using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

// The stand-in engine is one static world, so these run one at a time (one class), each from a
// new start of the example with PlayerPrefs in memory.
public class GameTests {

	public GameTests () {
		start (null);
	}

	/// <summary>
	/// Both are looked up on each use because every scene load makes new objects, so a cached
	/// reference would point at the old scene.
	/// </summary>
	static wolfControl wolf { get { return GameObject.FindWithTag ("Player").GetComponent<wolfControl> (); } }
	static gameFlow flow { get { return find ("levels").GetComponent<gameFlow> (); } }

	// the main menu, started with that many levels saved as unlocked
	static void menu (int unlocked) {
		// Set before the load so that the new menu scene sees this count when its scripts start.
		PlayerPrefs.SetInt ("level", unlocked);
		PlayerLoop.load ("mainMenuScene");
		// A direct load only sends Awake; this one-frame wait (Math.Max gives 1) runs Start and
		// the first Update.
		command ("wait 0");
	}

	// picks the level from the main menu, with that many levels unlocked, and starts it from the talk dialog
	static void play (int level, bool talk = true) {
		menu (level);
		command ("click mainMenu/play");
		command ("click levels/" + level);
		if (talk) {
			command ("click talkDialog/Button");
		}
	}

	static GameObject[] animals (string kind) {
		// Only active objects count, so animals in the inactive areas of other levels are left
		// out.
		return PlayerLoop.objects.Where (o => o.activeInHierarchy && o.tag == kind).ToArray ();
	}

	static void kill (params string[] kinds) {
		foreach (GameObject animal in kinds.SelectMany (animals)) {
			// This skips the bite; the scripts' next frames must see the zero health and handle
			// the death.
			animal.GetComponent<AI> ().health = 0;
		}
	}

	static string health (GameObject animal) {
		return animal.transform.GetChild (3).GetComponent<TextMesh> ().text;
	}

	[Fact]
	public void mainMenuUnlocksSavedLevelsAndPicksOne () {
		menu (2);
		string screen = command ("click mainMenu/play");
		Assert.Null (find ("mainMenu"));
		// With 2 saved, levels 1 and 2 are interactable and level 3 is listed as locked.
		Assert.Contains ("levels/1, levels/2, levels/3 (locked)", screen);
		Assert.Null (find ("levels/2/lock"));
		Assert.NotNull (find ("levels/3/lock"));
		command ("click levels/3");
		// The click on locked level 3 does nothing, because command skips Invoke on a button that
		// is not interactable, so the picker stays open.
		Assert.NotNull (find ("levels/3"));
		command ("click levels/2");
		Assert.Equal (2, flow.level);
		Assert.NotNull (find ("levels/level2"));
	}

	[Fact]
	public void soundButtonTogglesSettingAndSprite () {
		Image image = find ("mainMenu/sound").GetComponent<Image> ();
		Assert.Equal ("soundOff", image.sprite.name);
		command ("click mainMenu/sound");
		// The setting starts at 0 (never set) with soundOff shown, then cycles 2/soundOn and
		// 1/soundOff; the third click leaves it at 2, which the level shows as a paused listener.
		Assert.Equal ((2, "soundOn"), (PlayerPrefs.GetInt ("sound"), image.sprite.name));
		command ("click mainMenu/sound");
		Assert.Equal ((1, "soundOff"), (PlayerPrefs.GetInt ("sound"), image.sprite.name));
		command ("click mainMenu/sound");
		play (1);
		Assert.True (AudioListener.pause);
		PlayerPrefs.SetInt ("sound", 1);
		command ("wait 0");
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void levelIsSetUpAndWaitsForTheTalkDialog () {
		play (3, false);
		Assert.StartsWith ("This is your last test", find ("talkDialog/Text").GetComponent<Text> ().text);
		// These match row 3 of the animals table in Scenes, {5, 3, 1, 0}.
		Assert.Equal ((5, 3, 1, 0), (flow.reqRabbitKill, flow.reqFoxKill, flow.reqStagKill, flow.reqBearKill));
		Assert.Equal ((14, 110, 110), (wolf.damage, wolf.totalHealth, wolf.health));
		GameObject rabbit = animals ("rabbit") [0];
		Vector3 before = rabbit.transform.position;
		command ("wait 1");
		// Before the talk dialog closes, 30 frames pass without the rabbit moving.
		Assert.Equal (before, rabbit.transform.position);
		Assert.Null (find ("joystick"));
		command ("click talkDialog/Button");
		Assert.Null (find ("talkDialog"));
		Assert.All (new[] { "joystick", "cameraButton", "healthBar", "pause" }, name => Assert.NotNull (find (name)));
		command ("click cameraButton");
		Assert.True (wolf.pos3.activeSelf);
		command ("wait 1");
		Assert.NotEqual (before, rabbit.transform.position);
	}

	[Fact]
	public void bitingWolfKillsTheRabbitItRunsInto () {
		play (1);
		GameObject[] rabbits = animals ("rabbit");
		// touching without biting does no harm
		wolf.transform.position = rabbits [0].transform.position - new Vector3 (0, 0, 1);
		command ("wait 0.5");
		Assert.Equal ("10/10", health (rabbits [0]));
		command ("stick 0 -1");
		// The stick has turned the wolf toward -z, so its mouth starts 2 units from the second
		// rabbit as the wolf runs at it.
		wolf.transform.position = rabbits [1].transform.position + new Vector3 (0, 0, 3);
		command ("click bite");
		command ("wait 1");
		Assert.Equal ("0/10", health (rabbits [1]));
		Assert.Equal (1, flow.killCountRabbit);
		Assert.Equal ("1/2", find ("rabbitLabel/Text").GetComponent<Text> ().text);
		Assert.NotNull (GameObject.Find ("blood"));
	}

	[Fact]
	public void animalsFleeWanderChaseAndBite () {
		play (2);
		GameObject rabbit = animals ("rabbit") [0], fox = animals ("fox") [0];
		float rabbitDistance = Vector3.Distance (rabbit.transform.position, wolf.transform.position);
		Vector3 foxAt = fox.transform.position;
		command ("wait 1");
		Assert.True (Vector3.Distance (rabbit.transform.position, wolf.transform.position) > rabbitDistance);
		Assert.NotEqual (foxAt, fox.transform.position);
		Assert.True (fox.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("walk"));
		wolf.transform.position = fox.transform.position + new Vector3 (0, 0, 2);
		command ("wait 2");
		Assert.Equal (95, wolf.health);
		// Level 2 raises total health to 105, so after one 5-point bite the bar's x scale is
		// 95/105.
		Assert.Equal (95 / 105f, wolf.healthBar.transform.localScale.x);
		Assert.True (wolf.pos3.activeSelf);
	}

	[Fact]
	public void requiredKillsCompleteTheMissionAndUnlockTheNextLevel () {
		play (1);
		kill ("rabbit");
		// The mission dialog must appear after 117 frames but by 123 frames (4.1 s) after the
		// kill.
		command ("wait 3.9");
		Assert.Null (find ("missionCompleteDialog"));
		command ("wait 0.2");
		Assert.NotNull (find ("missionCompleteDialog"));
		// the mission completes once: pausing and resuming at the dialog advances no further
		command ("click pause");
		command ("click pauseDialog/resume");
		command ("wait 1");
		Assert.Equal ((2, 2), (PlayerPrefs.GetInt ("level"), PlayerPrefs.GetInt ("levelSelect")));
		command ("click missionCompleteDialog/retry");
		// A retry keeps level 1 and leaves the saved unlock count at 2.
		Assert.Equal ((1, 2), (flow.level, PlayerPrefs.GetInt ("level")));
		command ("click talkDialog/Button");
		kill ("rabbit");
		command ("wait 4.1");
		command ("click missionCompleteDialog/next");
		Assert.Equal (2, flow.level);
	}

	[Fact]
	public void deadWolfBringsGameOverAndRetryReloads () {
		play (1);
		wolf.health = 0;
		// 87 frames pass without the dialog, and it must be showing 6 frames later.
		command ("wait 2.9");
		Assert.Null (find ("gameOverDialog"));
		command ("wait 0.2");
		Assert.NotNull (find ("gameOverDialog"));
		command ("click gameOverDialog/retry");
		Assert.Null (find ("gameOverDialog"));
		Assert.NotNull (find ("talkDialog"));
		Assert.Equal ((1, 100), (flow.level, wolf.health));
	}

	[Fact]
	public void pauseStopsTimeUntilResumeAndLeadsToTheMainMenu () {
		play (1);
		command ("click pause");
		Assert.NotNull (find ("pauseDialog"));
		Assert.Equal (0, Time.timeScale);
		command ("click pauseDialog/resume");
		Assert.Null (find ("pauseDialog"));
		Assert.Equal (1, Time.timeScale);
		command ("click pause");
		command ("click pauseDialog/mainMenu");
		Assert.NotNull (find ("mainMenu/play"));
	}

	[Fact]
	public void mainMenuShowsAdsAndHandsLinksOn () {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			start (null);
			command ("click mainMenu/share");
			command ("click mainMenu/more");
		} finally {
			Console.SetOut (console);
		}
		Assert.Contains ("banner ad would show at the bottom (admob YOUR_ADMOB_BANNER_ID)", printed.ToString ());
		Assert.Contains ("(admob YOUR_ADMOB_INTERSTITIAL_ID)", printed.ToString ());
		Assert.Contains ("share \"", printed.ToString ());
		Assert.Contains ("open https://", printed.ToString ());
	}

	// the rules these rest on

	[Fact]
	public void selectedLevelPastSixGoesBackToTheMainMenu () {
		// With all four kinds killed, "next" past level 6 goes back to the menu, and the saved
		// count stays at 6.
		play (6);
		kill ("rabbit", "fox", "stag", "bear");
		command ("wait 4.1");
		command ("click missionCompleteDialog/next");
		Assert.NotNull (find ("mainMenu/play"));
		Assert.Equal (6, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void animalShowsItsHealthAndIsCountedOnceAtDeath () {
		play (2);
		GameObject fox = animals ("fox") [0];
		AI ai = fox.GetComponent<AI> ();
		// The fox starts at 50, so 50 - 20 = 30 shows "30/50" and a bar scale of 0.6; after -40
		// and -10 its health is -20, yet the text shows 0 and the kill is counted once across the
		// frames.
		ai.health -= 20;
		command ("wait 0");
		Assert.Equal ("30/50", health (fox));
		Assert.Equal (0.6f, fox.transform.GetChild (2).localScale.x, 3);
		ai.health -= 40;
		command ("wait 0");
		ai.health -= 10;
		command ("wait 1");
		Assert.Equal ("0/50", health (fox));
		Assert.Equal (0, fox.transform.GetChild (2).localScale.x);
		Assert.Equal (1, flow.killCountFox);
	}

	[Fact]
	public void deadWolfNeitherSteersNorBites () {
		play (1);
		// The first Update sees health at or below 0 and dies before steering, which sets health
		// to 0, so the stick never moves the wolf.
		wolf.health = -5;
		command ("stick 0 1");
		command ("wait 1.5");
		Assert.Equal ((0, false), (wolf.health, wolf.alive));
		Assert.Equal (new Vector3 (0, 0, 0), wolf.transform.position);
		command ("click bite");
		// The bite is ignored, and the 1.5 s wait has outlasted the one-second "die" trigger, so
		// the animator has fallen back to "idle".
		Assert.True (wolf.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("idle"));
	}
}
