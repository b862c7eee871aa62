using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wolf the player steers: it runs with the joystick, bites, shows its health and dies at 0.
/// gameFlow raises damage and totalHealth for the level and fills health before this script starts.
/// </summary>
public class wolfControl : MonoBehaviour {

	public int health = 100;
	public int damage = 10;
	public int totalHealth = 100;
	public bool alive = true;
	// faster than a fleeing rabbit (4 units a second)
	public float speed = 6f;

	public Joystick joyStick;
	public GameObject cameraButton;
	public GameObject healthBar;
	public GameObject pos3; // attack camera

	private Animator anim;
	private bool running;

	void Awake () {
		anim = GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start () {
		//camera button toggles the attack camera
		cameraButton.GetComponent<Button> ().onClick.AddListener (() =>
		{
			attackCamActive (!pos3.activeSelf);
		});
	}

	void Update () {
		if (alive) {
			if (health <= 0) {
				die ();
			} else {
				steer ();
			}
		}
		// show health of the wolf
		healthBar.transform.localScale = new Vector3 (health / (totalHealth * 1.0f), 1, 1);
	}

	// turn to the stick's direction and run
	void steer () {
		Vector3 direction = new Vector3 (joyStick.Horizontal, 0, joyStick.Vertical);
		running = direction.x != 0 || direction.z != 0;
		anim.SetBool ("run", running);
		if (running) {
			transform.rotation = Quaternion.LookRotation (direction);
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
	}

	// wired to the bite button
	public void bite () {
		if (!alive) {
			return;
		}
		if (running) {
			anim.SetTrigger ("runBite");
		} else {
			anim.SetTrigger ("standBite");
		}
	}

	// the wolf is no more alive
	void die () {
		health = 0;
		running = false;
		anim.SetBool ("run", false);
		anim.SetTrigger ("die");
		alive = false;
	}

	// show or hide the attack camera
	public void attackCamActive (bool state) {
		pos3.SetActive (state);
	}
}
