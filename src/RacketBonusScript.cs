/*
 * A pickup that, on first contact with the player's solid collider, adds one racket, plays the
 * coin sound and destroys itself.
 */
using UnityEngine;

public class RacketBonusScript : MonoBehaviour {

	PlayerControl playerScript;
	CameraScript cameraScript;
    private bool touched;
    // Use this for initialization
    void Start () {

		touched = false;
		playerScript = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
		cameraScript = GameObject.FindWithTag ("MainCamera").GetComponent<CameraScript> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) {

		// touched stops a second enter event from counting before Destroy takes effect.
		if (other.tag.Equals("Player") && !other.isTrigger && !touched) {
			touched = true;
            playerScript.addRocket();
			cameraScript.playCoinSnd ();
            destroyMe();
        }

    }

	public void destroyMe() {
		Destroy (gameObject);
	}


}
