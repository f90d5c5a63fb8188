/*
 * A breakable crate with 4 hit points that player attacks and racket collisions wear down. When it
 * breaks it drops at most one prefab and flags itself destroyed, so the player's target search
 * skips it.
 */
using UnityEngine;

public class SkrzyniaScript : Przedmiot {

	public Camera cam;
	public GameObject hamburgerPrefab;
	public GameObject playerRacketPrefab;
	public GameObject klejnotPrefab;

	public bool hasRacket;
	public bool hasHamburger = true;
	public bool hasKlejnot;
	private bool mGrounded;

	private int mLives = 4;

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D> ();
	}

	// Update is called once per frame
	void Update () {

	}


	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag.Equals ("Racket") || other.gameObject.tag.Equals("RacketEnemy")) {
			// Passing mLives as the force breaks the crate with a single racket hit.
			Strike (mLives);
		} else if (other.gameObject.tag.Equals ("Ground")) {
			mGrounded = true;
		}
	}

	void OnCollisionExit2D(Collision2D other) {
		if (other.gameObject.tag.Equals ("Ground"))
			mGrounded = false;
	}


	public override bool Strike(int force) {
		// With 4 points, four force-1 hits or one force-4 hit break it.
		mLives -= force;

		if (mLives <= 0) {
			cam.GetComponent<CameraScript> ().playSkrzyniaSound();
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Animator> ().SetTrigger ("destroy");
			
			// Loot priority is hamburger, then racket, then klejnot.
			if (hasHamburger) {
				showHamburger ();
			} else if (hasRacket) {
				showRacket ();
			} else if (hasKlejnot) {
				showKlejnot ();
			}

			mDestroyed = true;

			// A grounded crate stays after breaking. Only an airborne one is removed 0.2 s later.
			if (!mGrounded)
				Destroy (gameObject,0.2f);
			return true;
		}
		return false;
	}

	private void showHamburger() {
		Instantiate (hamburgerPrefab, transform.position, Quaternion.identity);
	}

	private void showRacket() {
		Instantiate (playerRacketPrefab, transform.position, Quaternion.identity);
	}

	private void showKlejnot() {
		Instantiate (klejnotPrefab, transform.position, Quaternion.identity);
	}

}
