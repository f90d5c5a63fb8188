/*
 * A trigger that acts when a non-trigger collider tagged "Player" enters. It plays the player's
 * cage-opening animation, stops its movement, snaps it horizontally onto this object and turns it
 * to face klatka. Start deactivates the object, so it only fires after being activated again.
 */
using UnityEngine;

public class OblokScript : MonoBehaviour {

	public Transform klatka;
	private CameraScript cameraScript;

	void Start () {
		cameraScript = GameObject.FindWithTag("MainCamera").GetComponent<CameraScript>();
		this.gameObject.SetActive(false);
	}
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Ignoring trigger colliders means only the player's solid body counts.
		if(other.isTrigger) {
			return;
		}
		if(other.tag.Equals("Player")) {
			other.GetComponent<Animator>().SetTrigger("openCage");
			other.GetComponent<PlayerControl>().stopMovement();
			other.transform.position = new Vector2(this.transform.position.x, other.transform.position.y);
			PlayerControl playerControl = other.GetComponent<PlayerControl>();
			// Turns the player towards klatka.
			if(playerControl.isFlippedLeft()) {
				if(other.transform.position.x < klatka.position.x) {
					playerControl.Flip();
				}
			} else 
			if(!playerControl.isFlippedLeft()) {
				if(other.transform.position.x > klatka.position.x) {
					playerControl.Flip();
				}
			}
		}
	}
}
