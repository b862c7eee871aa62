/*
 * Runs one hunting level. Start reads the saved progress keys, takes the level from levelSelect,
 * sets the kill targets and player stats through nextLevel, wires the dialog buttons, and ends by
 * freezing play behind the briefing dialog. Each frame, Update compares the kill counters with the
 * required counts and watches the player's health, scheduling the mission-complete or game-over
 * dialog once. Completing a level advances and saves progress before the player picks next, retry
 * or main menu, each of which reloads a scene. Pausing and dialogs stop play by setting
 * Time.timeScale to 0, and ads are requested on pause and on mission completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class gameFlow : MonoBehaviour
{

	// variables for player status
	public int killCountRabbit;
	/// <summary>
	/// Nothing in this class raises these counters; here they are only reset to 0 at the start of
	/// each level.
	/// </summary>
	public int killCountStag;
	public int killCountFox;
	public int killCountBear;
	/// <summary>
	/// The required counts are set per level by reqKill. A requirement of 0 hides that species'
	/// label and is always met.
	/// </summary>
	public int reqRabbitKill;
	public int reqFoxKill;
	public int reqStagKill;
	public int reqBearKill;
	public GameObject rabbitLabel;
	/// <summary>
	/// Child 0 of each label is cached in Start and holds the Text that shows progress as
	/// kills/required.
	/// </summary>
	GameObject rabbitLabelText;
	public GameObject foxLabel;
	GameObject foxLabelText;
	public GameObject stagLabel;
	GameObject stagLabelText;
	public GameObject bearLabel;
	GameObject bearLabelText;
	//all variables below are common for all levels
	public int level; //current level
	/// <summary>
	/// Parent of the six level objects; child i is activated for level i+1. Start reassigns it with
	/// a scene lookup.
	/// </summary>
	public GameObject levels;
	//control variable
	public GameObject talkDialog;
	public GameObject pauseButton;
	public GameObject pauseDialog;
	public GameObject gameOverDialog;
	public GameObject missionCompleteDialog;
	/// <summary>
	/// gameoverCheck stops every Update check once health hits 0, while missionCompleteCheck only
	/// blocks rescheduling the completion.
	/// </summary>
	bool gameoverCheck;
	bool missionCompleteCheck;
	/// <summary>
	/// Set while ShowAdWhenReady is polling, so a second request is dropped.
	/// </summary>
	bool adWaiting;

	// Use this for initialization
	void Start ()
	{
		AdsManager.SharedObject().ShowBanner();

		rabbitLabelText = rabbitLabel.transform.GetChild (0).gameObject;
		foxLabelText = foxLabel.transform.GetChild (0).gameObject;
		stagLabelText = stagLabel.transform.GetChild (0).gameObject;
		bearLabelText = bearLabel.transform.GetChild (0).gameObject;

		//talk dialog
		talkDialog.transform.FindChild ("Button").gameObject.GetComponent<Button> ().onClick.AddListener (() =>
		{
			startGame (false);
		});

		// GameObject.Find returns only active objects, so the levels object must be active in the
		// scene when it loads.
		levels = GameObject.Find ("levels");

		//currentLevel and level selected
		if (PlayerPrefs.GetInt ("level") == 0) {
			// GetInt returns 0 for a missing key, so the first run starts with level 1 unlocked.
			PlayerPrefs.SetInt ("level", 1);
		}
		// Stored progress is clamped to 6, the last level; completing level 6 stores 7 through
		// nextLevel.
		if (PlayerPrefs.GetInt ("level") > 6) {
			PlayerPrefs.SetInt ("level", 6);
		}
		//selected level
		if (PlayerPrefs.GetInt ("levelSelect") > 6) {
			// A selection above 6, which is stored after level 6 is completed, sends the player
			// back to the main menu.
			Application.LoadLevel ("mainMenuScene");
		}


		level = PlayerPrefs.GetInt ("levelSelect");

		//function calls
		resetKillCount ();
		// Passing false sets up the selected level without advancing or saving progress.
		nextLevel (false);

		//pause dialog
		pauseButton = GameObject.Find ("pause");
		// The button is looked up here, before startGame(true) hides it. Once it is inactive,
		// GameObject.Find could no longer locate it.
		pauseButton.GetComponent<Button> ().onClick.AddListener (() =>
		{
			pauseGamePlay (true);
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
			// The ad poll is a coroutine that yields each frame, so it keeps running while the
			// pause holds timeScale at 0.
			StartCoroutine(ShowAdWhenReady());
		});

		//dialog declarations and settings
		pauseDialogSettings ();
		// Each settings method finds its dialog while it is still active, wires its buttons, and
		// only then hides it.
		gameOverDialogSettings ();
		missionCompleteDialogSettings ();

		//start game
		startGame (true);
	}

	void Update(){
		// Once game over is scheduled, none of the checks, label updates or sound sync run again.
		if (!gameoverCheck) {
			//check animals killed
			if (!missionCompleteCheck && killCountRabbit >= reqRabbitKill && killCountFox >= reqFoxKill && killCountStag >= reqStagKill && killCountBear >= reqBearKill) {
				// Counters start at 0, so species with a requirement of 0 always pass. Example:
				// level 1 needs only 2 rabbits, so the second rabbit kill schedules completion 4
				// seconds later.
				Invoke ("missionComplete", 4f);
				// Latches so missionComplete is scheduled only once.
				missionCompleteCheck = true;
			}
			//continueusly update labels
			updateLabels ();

			//check gameover
			if (GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().health <= 0) {
				// The dialog appears 3 seconds after health drops to 0 or below. The latch below
				// stops the call being scheduled again.
				Invoke ("gameOver", 3f);
				gameoverCheck = true;
			}

			//check sound
			checkSound ();
		}
	}

	//reset killcounts
	void resetKillCount(){
		killCountRabbit = 0;
		killCountStag = 0;
		killCountFox = 0;
		killCountBear = 0;
	}

	//disable level dialogs
	void disableLevels(){
		levels.transform.GetChild(0).gameObject.SetActive (false);
		levels.transform.GetChild(1).gameObject.SetActive (false);
		levels.transform.GetChild(2).gameObject.SetActive (false);
		levels.transform.GetChild(3).gameObject.SetActive (false);
		levels.transform.GetChild(4).gameObject.SetActive (false);
		levels.transform.GetChild(5).gameObject.SetActive (false);
	}

	//disable animal labels
	void disableLabels(){
		rabbitLabel.SetActive (false);
		foxLabel.SetActive (false);
		stagLabel.SetActive (false);
		bearLabel.SetActive (false);
	}

	//next level
	void nextLevel(bool state){
		// With state true the level advances, the unlocked "level" key is only ever raised, and
		// levelSelect is set so the next scene load plays the new level. Example: finishing level
		// 2 with 2 saved gives level 3, and both keys become 3.
		if (state) {
			level = level + 1;
			if (PlayerPrefs.GetInt ("level") < level) {
				PlayerPrefs.SetInt ("level", level);
			}
			PlayerPrefs.SetInt ("levelSelect", level);
		}
		//reset labels
		disableLabels();
		//reset killcounts
		resetKillCount();
		//increase attack damage after every level
		//calculate damge and health according to the level
		GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().damage = GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().damage + (level - 1) * 2;
		// The bonuses are added to the wolf's current values. Damage grows by 2 and total health
		// by 5 for each level above 1, so level 3 adds 4 damage and 10 total health; health is
		// then refilled to the new total.
		GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().totalHealth = GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().totalHealth + (level - 1) * 5;
		GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().health = GameObject.FindWithTag ("Player").GetComponent<wolfControl> ().totalHealth;

		// Each case sets the kill targets and briefing text through reqKill and activates child
		// level-1 of levels.
		switch (level) {
		case 1:
			string talkText1="hey kid, you are the only wolf reamained in these"
				+"\nsnowy mountains. We offer you to join our pack, but"
				+"\nyou have to prove that you are worthy enough to be our"
				+"\ncomrade, so start proving your worth"
				+"\nand hunting down 2 rabbits for our cubs...";
			reqKill (2, 0, 0, 0, talkText1);
			levels.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 2:
			string talkText2="well, you are good at killing rabbits, but don't"
				+"\nget too much excited just by doing that. It was just"
				+"\na warn up exercise. Now go back into the woods and kill"
				+"\nsome foxes to spread our terror in"
				+"\nthese lands and also hunt more rabbits..";
			reqKill (3, 2, 0, 0, talkText2);
			levels.transform.GetChild (1).gameObject.SetActive (true);
			break;
		case 3:
			string talkText3="This is your last test. If you passed this test"
				+"\nyou will become a member of our pack. This time you"
				+"\nwill encounter a stag. They are very dangerous due to"
				+"\ntheir big and too many horns. And"
				+"\nhunt some rabbits and foxes too...";
			reqKill (5, 3, 1, 0, talkText3);
			levels.transform.GetChild (2).gameObject.SetActive (true);
			break;
		case 4:
			string talkText4="the mountains you live in are full of food, so we"
				+"\nhave decided you build our base there and you will"
				+"\nour first soilder in fields. First of all, we need to"
				+"\nmake our reputation so kill some animals"
				+"\nof every kind, except bear..";
			reqKill (3, 4, 2, 0, talkText4);
			levels.transform.GetChild (3).gameObject.SetActive (true);
			break;
		case 5:
			string talkText5="so far so good, now you have gained much experiance"
				+"\nthat you can even fight a bear. They are the only"
				+"\nspecies which are not afraid fo us, and we have also been"
				+"\nbeen avoiding them. But not anymore"
				+"\nso go and wage war against them too...";
			// Arguments go in rabbit, fox, stag, bear order, so level 5 needs 4 rabbits, 2 foxes,
			// 3 stags and 1 bear.
			reqKill (4, 2, 3, 1, talkText5);
			levels.transform.GetChild (4).gameObject.SetActive (true);
			break;
		case 6:
			string talkText6="We are planing to luanch an all-out attack on your"
				+"\nmountains. After this attack we will rule these lands"
				+"\ncompletly. Kill 4 to 5 animals of every specie in order"
				+"\nto completely gain control...";
			reqKill (6, 5, 4, 4, talkText6);
			levels.transform.GetChild (5).gameObject.SetActive (true);
			break;
		}
	}

	//required kills
	void reqKill(int rabbit,int fox, int stag, int bear, string talkText){
		reqRabbitKill = rabbit;
		reqFoxKill = fox;
		reqStagKill = stag;
		reqBearKill = bear;
		// The briefing text goes into the talk dialog's Text child, which startGame(true) shows.
		talkDialog.transform.FindChild ("Text").gameObject.GetComponent<Text> ().text = talkText;
	}

	//update labels counter
	void updateLabels(){
		// Only species with a requirement are shown. Labels hidden by nextLevel reappear here on
		// the next Update and show progress such as 1/3.
		if (reqRabbitKill > 0) {
			if (!rabbitLabel.activeSelf) {
				rabbitLabel.SetActive (true);
			}
			rabbitLabelText.GetComponent<Text> ().text = killCountRabbit + "/" + reqRabbitKill;
		}

		if (reqFoxKill > 0) {
			if (!foxLabel.activeSelf) {
				foxLabel.SetActive (true);
			}
			foxLabelText.GetComponent<Text> ().text = killCountFox + "/" + reqFoxKill;
		}

		if (reqStagKill > 0) {
			if (!stagLabel.activeSelf) {
				stagLabel.SetActive (true);
			}
			stagLabelText.GetComponent<Text> ().text = killCountStag + "/" + reqStagKill;
		}

		if (reqBearKill > 0) {
			if (!bearLabel.activeSelf) {
				bearLabel.SetActive (true);
			}
			bearLabelText.GetComponent<Text> ().text = killCountBear + "/" + reqBearKill;
		}
	}

	//start game
	void startGame(bool state){
		//gameplay dialogs
		GameObject player=GameObject.FindWithTag ("Player");
		// State true is the briefing: the joystick, camera button, health bar, pause button and
		// wolf input are hidden or disabled, and time stops while the dialog shows. False reverses
		// all of it.
		player.GetComponent<wolfControl> ().joyStick.gameObject.SetActive (!state);
		player.GetComponent<wolfControl> ().cameraButton.SetActive (!state);
		player.GetComponent<wolfControl> ().healthBar.SetActive (!state);
		pauseButton.SetActive (!state);
		player.GetComponent<wolfControl> ().enabled = !state;
		//wolf controller
		talkDialog.SetActive (state);
		//set time scale
		if (state == true) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	//pause dialog box settings
	void pauseDialogSettings(){
		//disable
		pauseDialog = GameObject.Find ("pauseDialog");
		// The dialog is hidden only after the lookup, because GameObject.Find cannot find inactive
		// objects.
		pauseDialog.SetActive (false);
		//resume button
		pauseDialog.transform.FindChild ("resume").GetComponent<Button> ().onClick.AddListener (() =>
		{
			pauseGamePlay(false);
		});
		//retry button
		pauseDialog.transform.FindChild ("retry").GetComponent<Button> ().onClick.AddListener (() =>
		{
			retry();
		});
		//mainMenu
		pauseDialog.transform.FindChild ("mainMenu").GetComponent<Button> ().onClick.AddListener (() =>
		{
			showMainMenu();
		});
	}

	//pause gameplay
	void pauseGamePlay(bool state){
		// Pausing hides the pause button while the dialog is open, and resuming shows it again.
		pauseButton.SetActive (!state);
		pauseDialog.SetActive (state);
		if (state == true) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	//retry
	void retry(){
		// missionComplete has already advanced level through nextLevel(true), so retrying from
		// that dialog steps back one to replay the level just finished. Example: completing level
		// 3 sets 4, and retry stores 3 again. Retrying from the other dialogs leaves levelSelect
		// as it is.
		if(missionCompleteDialog.activeSelf){
			level = level - 1;
			PlayerPrefs.SetInt ("levelSelect", level);
		}
		// Reloading the gameplay scene runs Start again, which reads levelSelect.
		Application.LoadLevel ("scene");
	}

	//showMainMenu
	void showMainMenu(){
		Application.LoadLevel ("mainMenuScene");
	}

	//game over dialog box settings
	void gameOverDialogSettings(){
		//disable
		gameOverDialog = GameObject.Find ("gameOverDialog");
		gameOverDialog.SetActive (false);
		//retry button
		gameOverDialog.transform.FindChild ("retry").GetComponent<Button> ().onClick.AddListener (() =>
		{
			retry();
		});
		//mainMenu
		gameOverDialog.transform.FindChild ("mainMenu").GetComponent<Button> ().onClick.AddListener (() =>
		{
			showMainMenu();
		});
	}

	//game over
	void gameOver(){
		// Time is not frozen here; the game-over dialog is simply added over the running scene.
		AdsManager.SharedObject().ShowAdmobInterstitial();
		gameOverDialog.SetActive (true);
	}

	//mission complete dialog settings
	void missionCompleteDialogSettings(){
		//disable mission complete box
		missionCompleteDialog = GameObject.Find ("missionCompleteDialog");
		missionCompleteDialog.SetActive (false);
		//next mission
		missionCompleteDialog.transform.FindChild ("next").GetComponent<Button> ().onClick.AddListener (() =>
		{
			nextMission();
		});
		//retry button
		missionCompleteDialog.transform.FindChild ("retry").GetComponent<Button> ().onClick.AddListener (() =>
		{
			retry();
		});
		//mainMenu
		missionCompleteDialog.transform.FindChild ("mainMenu").GetComponent<Button> ().onClick.AddListener (() =>
		{
			showMainMenu();
		});
	}

	//mission complete
	void missionComplete(){
		// The ad is requested before time is frozen below. Its per-frame poll continues at
		// timeScale 0.
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		StartCoroutine(ShowAdWhenReady());
		missionCompleteDialog.SetActive (true);
		Time.timeScale = 0;
		// Because progress advances here, the next button only has to reload the scene, since
		// levelSelect already points at the following level. After level 6 the value becomes 7,
		// which the reloaded Start sends to the main menu.
		nextLevel (true);
	}

	//nextMission
	void nextMission(){
		Application.LoadLevel ("scene");
	}

	//check sound
	void checkSound(){
		// Audio plays only when the sound key equals 1; any other value pauses all audio. The
		// check runs every frame, so a changed setting takes effect at once.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}
	}


	/// <summary>
	/// Polls once per frame until an ad is ready. This still works while timeScale is 0. Only one
	/// poll runs at a time, so one ad shows however often it is asked for while waiting.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		if (adWaiting) {
			yield break;
		}
		adWaiting = true;
		while (!Advertisement.isReady()) {
			yield return null;
		}
		// The flag is cleared before showing, so a later request starts a fresh poll.
		adWaiting = false;
		Advertisement.Show();
	}
}
