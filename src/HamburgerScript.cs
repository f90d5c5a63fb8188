/*
 * A pickup that, when the player's non-trigger collider enters it, calls eatHamburger, plays the
 * power-up sound and destroys itself. Start looks up objects tagged Player and MainCamera, so both
 * must exist.
 */
using UnityEngine;

public class HamburgerScript : MonoBehaviour {
    private PlayerControl playerScript;
    private CameraScript cameraScript;

    private bool touched;

	// Use this for initialization
	void Start () {
        touched = false;
        playerScript = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
        cameraScript = GameObject.FindWithTag("MainCamera").GetComponent<CameraScript>();
	}

    // Update is called once per frame
    void Update () {
    
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag.Equals("Player") && !other.isTrigger && !touched) {
            // Destroy completes at the end of the frame, so this flag keeps a second trigger in
            // that frame from granting the pickup again.
            touched = true;
            playerScript.eatHamburger();
            cameraScript.playPowerupSnd();
            destroyMe();
        }
    }

    public void destroyMe() {
        Destroy(gameObject);
    }
}
