/*
 * Moves its object each LateUpdate at speedX and speedY units per second. With minusPlayerSpeed
 * set and the camera still following, the player's x velocity is added to speedX.
 */
using UnityEngine;

public class ConstantMove : MonoBehaviour {

	public float speedX = -1F;
	public float speedY;
    public PlayerControl playerControl;
	public bool minusPlayerSpeed;
    private CameraScript cameraScript;

    void Start() {
        cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>();
    }

	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate () {
		float playerSpeed = playerControl.getVelocityX();
        if (minusPlayerSpeed && !cameraScript.isMovementStopped())
        {
			// Example: speedX -1 plus a player velocity of 3 moves it 2 units per second along x.
			this.transform.Translate((speedX+playerSpeed)* Time.deltaTime, speedY * Time.deltaTime, 0F);
		} else {
			this.transform.Translate(speedX * Time.deltaTime, speedY * Time.deltaTime, 0F);
		}
	}
}
