/*
 * Applies the wolf's bite. On a trigger contact while the player's Animator is in a bite state, it
 * lowers the health of the first AI found on the contact or its parents and spawns the blood
 * effect there.
 */
using UnityEngine;

public class attackScript : MonoBehaviour {
	GameObject player;
	public GameObject bloodEffect;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	//collider enter
	void OnTriggerEnter(Collider collision){
		//when wolf bites
		bool biting = player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("standBite") || player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("runBite");
		// Contacts outside a bite state, or with no AI up the hierarchy, are ignored. Health is
		// not clamped, so it can go below zero.
		if (collision.gameObject.GetComponentInParent<AI>() != null && biting) {
			collision.gameObject.GetComponentInParent<AI>().health = collision.gameObject.GetComponentInParent<AI>().health - player.GetComponent<wolfControl>().damage;
			//blood
			Instantiate(bloodEffect,collision.gameObject.transform.position,Quaternion.identity);
		}
	}
}
