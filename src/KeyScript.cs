/*
 * A pickup that, when the player's non-trigger collider enters it, adds a key to the player, plays
 * the coin sound, calls activateOblok and destroys itself.
 */
using UnityEngine;

public class KeyScript : MonoBehaviour {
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
        // The touched flag blocks a repeat pickup before Destroy completes at the end of the
        // frame.
        if (other.tag.Equals("Player") && !other.isTrigger && !touched) {
            touched = true;
            playerScript.addKey();
            cameraScript.playCoinSnd();
            playerScript.activateOblok();
            destroyMe();
        }
    }

    public void destroyMe() {
        Destroy(gameObject);
    }
}
