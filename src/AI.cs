using UnityEngine;
using System.Collections;

/// <summary>
/// The tag picks the stats. With any other tag, chaseDistance stays 0, so the animal only wanders.
/// </summary>
public class AI : MonoBehaviour {


	public int health;
	public int damage;
	public float attackDistance;
	public int totalHealth;
	private GameObject healthBar;

	public Transform target;
	private float targetDistance;
	private float chaseDistance;
	private bool alive = true;

	public float moveSpeed;
	public float rotationDamping;

	private Animator anim;
	private float moveSteps = 0;
	private float rotateSteps = 0;
	private float attackTime;

	private Rigidbody rbody;

	void Start ()
	{
		if (this.tag == "stag") {
			moveSpeed = 1.0f;
			rotationDamping = 10f;
			health = 70;
			// totalHealth copies the starting health, so the bar begins full.
			totalHealth = health;
			damage = 5;
			attackDistance = 2.7f;
			chaseDistance = 6;
		}
		else if (this.tag == "fox") {
			moveSpeed = 0.8f;
			rotationDamping = 5f;
			health = 50;
			totalHealth = health;
			damage = 10;
			attackDistance = 2.5f;
			chaseDistance = 8;
		}
		else if (this.tag == "bear") {
			moveSpeed = 1.5f;
			rotationDamping = 5f;
			health = 110;
			totalHealth = health;
			damage = 20;
			attackDistance = 3.3f;
			chaseDistance = 15;
		}
		else if (this.tag == "rabbit") {
			moveSpeed = 2f;
			rotationDamping = 5f;
			health = 10;
			totalHealth = health;
			damage = 1;
			attackDistance = 1f;
			chaseDistance = 15;
		}

		rbody = GetComponent<Rigidbody> ();
		anim = GetComponent<Animator> ();
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		// Child order on the prefab matters: child 2 is the bar and child 3 is the health text.
		healthBar = transform.GetChild (2).gameObject;
		healthBar.GetComponent<Renderer> ().material.color = Color.red;

	}

	void Update ()
	{
		if (alive) {
			// chase() reads this field, so it is refreshed every frame before the branch.
			targetDistance = Vector3.Distance (target.position, transform.position);
		
			// chase the wolf
			if (targetDistance < chaseDistance && target.gameObject.GetComponent<wolfControl> ().alive) {

				// if rabbit chase, then he should run not walk
				if (this.tag == "rabbit") {
					// The rabbit flees instead of chasing.
					run ();
				} else {
					chase ();
				}
		
			} else { // show random walk
				wander ();
			}

			checkHealth ();
		}
	}

	// check the health and show it
	void checkHealth ()
	{
		// Setting alive to false stops Update, so the kill is counted and "die" fires only once.
		if (health <= 0) {
			// The clamp keeps the text and bar from going negative. For example, 35 of 70 gives a
			// bar x scale of 0.5.
			health = 0;
			anim.SetTrigger ("die");
			alive = false; // the opponent is no more alive

			if (this.tag == "rabbit") {
				GameObject.Find ("levels").GetComponent<gameFlow> ().killCountRabbit++;
			} else if (this.tag == "fox") {
				GameObject.Find ("levels").GetComponent<gameFlow> ().killCountFox++;
			} else if (this.tag == "stag") {
				GameObject.Find ("levels").GetComponent<gameFlow> ().killCountStag++;
			} else if (this.tag == "bear") {
				GameObject.Find ("levels").GetComponent<gameFlow> ().killCountBear++;
			}
		}

		// health text shows the opponents health
		transform.GetChild (3).gameObject.GetComponent<TextMesh> ().text = health + "/" + totalHealth;

		// show health of opponent
		healthBar.transform.localScale = new Vector3 (health / (totalHealth * 1.0f), 0.1f, 0.1f);
	
	}

	// "living" wild animals wander around usually(Ai for them)
	void wander ()
	{
		anim.SetBool ("run", false);
		// Counts seconds: about 10 walking and turning, then about 5 standing, then the cycle
		// repeats.
		if (moveSteps < 10) {
			moveFwd ();
			rotate ();
			moveSteps += 1 * Time.deltaTime;
		} else if (rotateSteps < 5) {
			anim.SetBool ("walk", false);
			rotateSteps += 1 * Time.deltaTime;
		} else {
			moveSteps = 0;
			rotateSteps = 0;
		}
	}

	// move the wild animal forward
	void moveFwd ()
	{
		anim.SetBool ("walk", true);
		// It moves only once the animator is in the walk state.
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("walk")) {
			transform.Translate (0, 0, moveSpeed * Time.deltaTime);
		}
	}

	// rotating the wild animal
	void rotate ()
	{
		transform.Rotate (0, rotationDamping * Time.deltaTime, 0);
	}

	// the wild animal runs away from the target
	void run ()
	{
		Quaternion lookRotation = Quaternion.LookRotation (target.position - transform.position);

		lookRotation *= Quaternion.Euler (0, 180, 0); // turn 180 degrees to face away from the target
		// For example, with rotationDamping 5 at 60 fps, each frame closes about 0.17 of the turn.
		transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * rotationDamping * 2);
		anim.SetBool ("walk", false);

		anim.SetBool ("run", true);
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("run")) {
			// Running is double moveSpeed, so a rabbit flees at 4 units a second.
			transform.Translate (Vector3.forward * moveSpeed * 2 * Time.deltaTime);
		}
	}

	// chasing
	void chase ()
	{
		Quaternion lookRotation = Quaternion.LookRotation (target.position - transform.position); // get rotate values to face enemy as it comes closer
		transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * rotationDamping * 2);
		
		if (targetDistance > attackDistance) { // if target is far away we keep chasing him
			anim.SetBool ("walk", false);
			anim.SetBool ("run", true);
			if (anim.GetCurrentAnimatorStateInfo (0).IsName ("run")) {
				transform.Translate (Vector3.forward * moveSpeed * 2 * Time.deltaTime); 
			}
		} else {
			anim.SetBool ("run", false); // stop running when the target is near
		
			if (!target.gameObject.GetComponent<wolfControl> ().pos3.activeSelf) {// if the attack cam for the wolf is not shown, set it
				target.gameObject.GetComponent<wolfControl> ().attackCamActive (true);
			}
		
			// attackTime keeps its value after the wolf leaves range, so the next bite can come
			// sooner.
			if (attackTime > 1.5) { // if the opponent is in the attack range, then attack the player after a while
				attackTime = 0;
				anim.SetTrigger ("attack");
				attack ();

				StartCoroutine (pause (1.0f));

			} else {
				attackTime += 1 * Time.deltaTime;
			}
		}
	}

	// damage the player
	void attack ()
	{
		target.gameObject.GetComponent<wolfControl> ().health -= damage;
		
	}

	public IEnumerator pause (float pauseTime)
	{
		yield return new WaitForSeconds (pauseTime);
	}

}
