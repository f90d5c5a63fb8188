/*
 * Forwards UI button events to the player's PlayerControl, and pause requests to the CameraScript.
 * Both references are looked up once in Start, so every forwarding method needs a "Player"-tagged
 * object with PlayerControl and a CameraScript present in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClicksListener : MonoBehaviour {

	PlayerControl playerControl;
	CameraScript cameraScript;

	void Start () {
		// If no object is tagged "Player", the lookup returns null and GetComponent throws here.
		playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		cameraScript = FindObjectOfType<CameraScript>();

	}

	void Update () {
		
	}

	public void PauseGame() {
		// Checking the paused state first means a repeated press while already paused does
		// nothing.
		if(!cameraScript.isGamePaused()) {
			cameraScript.Pause();
		}
	}

	public void Attack1() {
		playerControl.Attack1();
	}

	public void Attack2() {
		playerControl.Attack2();
	}

	public void Attack3() {
		playerControl.Attack3();
	}

	public void Attack4() {
		playerControl.Attack4();
	}

	public void Attack5() {
		playerControl.Attack5();
	}

	public void AttackBomb() {
		playerControl.AttackBomb();
	}

	public void StartClimbing() {
		playerControl.Climb();
	}

	public void StopClimbing() {
		playerControl.ClimbCancel();
	}

	/// <summary>
	/// Takes a flag instead of acting once, so the same forwarder can both start and stop running.
	/// </summary>
	public void SetRunRight(bool flag) {
		playerControl.SetRunRight(flag);
	}

	public void SetRunLeft(bool flag) {
		playerControl.SetRunLeft(flag);
	}

	public void Jump() {
		playerControl.Jump();
	}

	public void JumpCancel() {
		playerControl.JumpCancel();
	}
}
