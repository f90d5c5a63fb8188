using UnityEngine;

public class TriggerPowiadamiacz : MonoBehaviour {

	public GameObject[] enemiesToNotify;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D other) {
		// The isTrigger check ignores the player's own trigger collider, so only its solid
		// collider wakes enemies. Every listed object needs EnemyControl, and re-entering calls
		// startMovement again.
		if (other.tag.Equals ("Player") && !other.isTrigger) {
			for (int i = 0; i < enemiesToNotify.Length; i++) {
				enemiesToNotify [i].GetComponent<EnemyControl> ().startMovement ();
			}
		}
	}
	
}
