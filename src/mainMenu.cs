/*
 * Drives the title screen. The play button swaps the main menu for a grid of six level buttons,
 * each of which stores its level in levelSelect and loads the gameplay scene. Buttons are unlocked
 * up to the saved "level" progress. The sound button toggles the stored sound setting and swaps
 * its icon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class mainMenu : MonoBehaviour {

	//contants
	GameObject levels;

	public Sprite soundOn;
	public Sprite soundOff;

	// Use this for initialization
	void Start () {
		//main menu buttons
		GameObject mainMenu =GameObject.Find("mainMenu");
		mainMenu.transform.FindChild ("play").gameObject.GetComponent<Button> ().onClick.AddListener (() =>
		{
			playGame ();
		});
		mainMenu.transform.FindChild ("sound").gameObject.GetComponent<Button> ().onClick.AddListener (() =>
		{
			sound ();
		});

		//levels
		levels=GameObject.Find("levels");
		// The grid is found while still active, since Find skips inactive objects, then hidden
		// until playGame shows it.
		levels.SetActive (false); //disable
		// Button i starts level i+1.
		levels.transform.GetChild (0).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (1);
		});
		levels.transform.GetChild (1).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (2);
		});
		levels.transform.GetChild (2).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (3);
		});
		levels.transform.GetChild (3).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (4);
		});
		levels.transform.GetChild (4).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (5);
		});
		levels.transform.GetChild (5).GetComponent<Button> ().onClick.AddListener (() =>
		{
			startLevel (6);
		});


		//sound 
		if (PlayerPrefs.GetInt ("sound") == 0) {
			// A missing sound key reads as 0 and defaults to 1.
			PlayerPrefs.SetInt ("sound", 1);
		}
		checkSound ();


		if (PlayerPrefs.GetInt ("level") == 0) {
			PlayerPrefs.SetInt ("level", 1);
		}
		setLevels ();
	}

	//set level
	void setLevels(){
		// Unlocks the first N buttons, where N is the saved "level" value, and hides each one's
		// second child. For example, 3 unlocks levels 1 to 3.
		for (int i = 0; i < PlayerPrefs.GetInt ("level"); i++) {
			levels.transform.GetChild (i).GetComponent<Button> ().interactable=true;
			levels.transform.GetChild (i).GetChild(1).gameObject.SetActive (false);
		}
	}

	//start level
	void startLevel(int level){
		//set level
		PlayerPrefs.SetInt ("levelSelect", level);
		//load game
		Application.LoadLevel("scene");
	}

	//play game
	void playGame () {
		GameObject.Find("mainMenu").SetActive(false); //disable main menu
		levels.SetActive (true); //active levels
		//ads
		AdsManager.SharedObject().ShowHeyzapInterstitial();
	}

	public void ShareGame(){
		//gets the social network instance
		SocialNetworks.ShareURL( "Jungle Wolf Simulator", "https://play.google.com/store/apps/details?id=com.almetra.jungle.wolf.simulator");
	}

	public void MoreGame(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Valnotia%20Games%20Studio&hl=en");
	}

	//sound on
	void sound () {
		// The setting toggles between 1 and 2; any other value becomes 2.
		if (PlayerPrefs.GetInt ("sound") == 2) {
			PlayerPrefs.SetInt ("sound", 1);
		} else {
			PlayerPrefs.SetInt ("sound", 2);
		}
		checkSound ();
	}

	//check sound
	void checkSound () {
		// A value of 2 shows the soundOn sprite, and every other value shows soundOff.
		if (PlayerPrefs.GetInt ("sound") == 2) {
			GameObject.Find("mainMenu").transform.FindChild ("sound").gameObject.GetComponent<Image> ().sprite = soundOn;
		} else {
			GameObject.Find("mainMenu").transform.FindChild ("sound").gameObject.GetComponent<Image> ().sprite = soundOff;
		}
	}

	//quit game
	void quitGame () {
		Application.Quit ();
	}

}
