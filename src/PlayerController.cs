/*
 * Moves a 2D player in response to UI button calls. SetRunRight, SetRunLeft, Jump and Attack1 set
 * flags or speed, and Update reads them each frame to translate the transform, apply jumps, drive
 * the Animator and ease the rotation back upright. Rightward speed comes from tapping: each
 * release of the right button adds a boost that shrinks the longer the button was held. While
 * right is not held, the speed decays back to minRunSpeed. Enemy rigidbodies are tracked through
 * trigger enter and exit, so Attack1 can push the first one with an impulse.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{

	public float minRunSpeed;
	public float currentSpeed;
	public float attackForce = 5.0f;

	private System.Diagnostics.Stopwatch timer;
	private bool mRunRight = false;
	private bool mRunLeft = false;
	private bool mJump = false;
	private Rigidbody2D body;
	private bool inTrigger = false;

	private System.Collections.ArrayList enemies;
	public bool mAttack1 { get; set; }
	private Animator animator;

	// Use this for initialization
	void Start ()
	{
		// Starts just below minRunSpeed. The first Update without right held clamps it up to
		// minRunSpeed, which is still too slow to move right.
		this.currentSpeed = this.minRunSpeed - 0.01f;
		this.body = GetComponent<Rigidbody2D> ();
		this.enemies = new System.Collections.ArrayList ();
		this.timer = new System.Diagnostics.Stopwatch ();

		this.animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!mRunRight) {

			currentSpeed = Mathf.Max (minRunSpeed, currentSpeed - 0.6f * Time.deltaTime);
		}

		if (currentSpeed > minRunSpeed) {

			// Only a speed strictly above minRunSpeed moves the player right, at 2.5 ×
			// currentSpeed units per second. For example, a speed of 4 gives 10 units/s and an
			// animation speed of 4/3.
			this.transform.Translate (new Vector3 (2.5f * currentSpeed, 0f, 0f) * Time.deltaTime);
			this.animator.SetBool ("shouldRun", true);
			this.animator.speed = currentSpeed / 3;
		} else if (!mRunLeft) {
			this.animator.SetBool ("shouldRun", false);
		}
		if (mJump) {
			this.body.velocity = new Vector2 (0, 8);
			mJump = false;
		}

		if (mRunLeft) {
			this.transform.Translate (new Vector3 (-currentSpeed, 0f, 0f) * Time.deltaTime);
		}

		//rotate player into default rotation (0,0,0,1)
		this.transform.rotation = Quaternion.Lerp (this.transform.rotation, new Quaternion (0f, 0f, 0f, 1f), Mathf.Min(Time.deltaTime * 5, 1f));

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (0);
		}
	}

	void FixedUpdate() {
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			inTrigger = true;
			enemies.Add (other.attachedRigidbody);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			enemies.Remove (other.attachedRigidbody);
			inTrigger = enemies.Count > 0;
		}
	}

	//called from UI
	public void SetRunRight (bool flag) {
		transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		this.mRunRight = flag;

		if (flag) {
			this.timer.Reset ();
			this.timer.Start ();
		} else {
			this.timer.Stop ();
			// The boost is 650 × frame time ÷ held milliseconds, capped at 20. With a 0.02 s frame
			// and a 130 ms press, speed rises by 0.1.
			currentSpeed = Mathf.Min(20f, currentSpeed + 650f * Time.deltaTime / timer.ElapsedMilliseconds);
			Debug.Log ("palec up: " + timer.ElapsedMilliseconds);
		}

	}

	public void SetRunLeft (bool flag) {
		transform.localScale = new Vector3 (-0.5f, 0.5f, 1f);

		if (flag) {
			this.mRunLeft = true;
			this.animator.SetBool ("shouldRun", true);
			if (this.body.IsSleeping ()) {
				this.body.WakeUp ();
			}
		} else {
			this.mRunLeft = false;
			this.animator.SetBool ("shouldRun", false);
		}
	}

	public void Jump() {
		if (this.body.IsSleeping ()) {
			this.body.WakeUp ();
		}
		this.mJump = true;
		this.animator.SetBool ("shouldJump", true);
	}

	public void JumpCancel() {
		this.animator.SetBool ("shouldJump", false);
	}

	public void Attack1() {
		mAttack1 = true;
		this.animator.SetTrigger ("attack1");

		if (inTrigger) {
			((Rigidbody2D)enemies[0]).AddForce (new Vector2 (attackForce, 0f), ForceMode2D.Impulse);
		}
	}
}
