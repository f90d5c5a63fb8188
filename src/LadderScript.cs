/*
 * Tells the player, through setCloseToLadder, whether it is near this ladder and whether it is in
 * the lower part. Only the player's non-trigger collider counts.
 */
using UnityEngine;

public class LadderScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
    
    }

    // Update is called once per frame
    void Update () {
    
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.isTrigger) {
            return;
        }

        if (other.tag == "Player") {
            // On entry, the split is this object's own y position.
            bool playerIsBelowHalfOfLadder = other.transform.position.y - this.transform.position.y < 0;
            other.gameObject.GetComponent<PlayerControl> ().setCloseToLadder (true, playerIsBelowHalfOfLadder);
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (other.isTrigger) {
            return;
        }

        if (other.tag == "Player") {
            // While overlapping, the split is the top of this object's box collider, so the lower
            // flag stays true until the player rises above it.
            bool playerIsBelowHalfOfLadder =
                other.transform.position.y - transform.GetComponent<BoxCollider2D> ().bounds.max.y < 0;
            other.gameObject.GetComponent<PlayerControl> ().setCloseToLadder (true, playerIsBelowHalfOfLadder);
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.isTrigger) {
            return;
        }
        if (other.tag == "Player") {
            // Leaving clears both flags.
            other.gameObject.GetComponent<PlayerControl> ().setCloseToLadder (false, false);
        }
    }
}
