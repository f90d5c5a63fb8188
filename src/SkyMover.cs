using UnityEngine;

//Attach this to 'sky image wallpaper' thing yup
public class SkyMover : MonoBehaviour {

	//Player Rigidboy2D's velocity.x is supposed to be affecting speed of this.
	Rigidbody2D player;
	CameraScript cameraScript;
	/// <summary>
	/// Fraction of player speed gives the parallax; 1 or more would move the sky as fast as the
	/// world.
	/// </summary>
	public float percentOfPlayerVelocity = .75f; // Should be below 1.

	// Use this for initialization
	void Start () {
		
		GameObject playerObject = GameObject.FindGameObjectWithTag ("Player");
		if (playerObject == null) {
			Debug.LogError ("Couldn't find GameObect with tag 'Player' ");
			return;
		}
		player = playerObject.GetComponent<Rigidbody2D> ();

		cameraScript = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraScript> ();
	}

	/// <summary>
	/// Moves only while the player is running, since getVelocityX returns 0 otherwise.
	/// </summary>
	void LateUpdate () {
		//PLayer's velocity.x should always be >= 0.
		//I'm not entirely sure why LateUpdate works better than FixedUpdate. Fixedupdate was laggy when moving
		if (!cameraScript.isMovementStopped()) {
		float spd = player.GetComponent<PlayerControl> ().getVelocityX() * percentOfPlayerVelocity;
			transform.position = transform.position + Vector3.right  * spd * Time.deltaTime;
		}
	}

}
