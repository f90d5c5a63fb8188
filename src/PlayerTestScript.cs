/*
 * Drives a 2D player without any Animator. UI callbacks set run, jump and attack flags, Update
 * turns them into translation, jump velocity and upright rotation, and triggers track nearby enemy
 * rigidbodies. FixedUpdate adds a fall check that freezes the body once it tips too far.
 * SetRunLeft(true) and Jump wake the body again.
 */
using UnityEngine;
using System.Collections;

public class PlayerTestScript: MonoBehaviour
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

	// Use this for initialization
	void Start ()
	{
		this.currentSpeed = this.minRunSpeed - 0.01f;
		this.body = GetComponent<Rigidbody2D> ();
		this.enemies = new System.Collections.ArrayList ();
		this.timer = new System.Diagnostics.Stopwatch ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!mRunRight) {

			currentSpeed = Mathf.Max (minRunSpeed, currentSpeed - 0.6f * Time.deltaTime);
		}

		if (currentSpeed > minRunSpeed) {
			this.transform.Translate (new Vector3 (2.5f * currentSpeed, 0f, 0f) * Time.deltaTime);
		}
		if (mJump) {
			// Replaces the whole velocity, so a jump also clears any horizontal motion.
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
		//if boy falls, stop his memovent
		if (this.transform.rotation.eulerAngles.z > 30 && this.transform.rotation.eulerAngles.z < 330) {
			this.body.velocity = new Vector3(0, 0, 0);
			// A sleeping body stays put until SetRunLeft(true) or Jump wakes it. Meanwhile the
			// rotation lerp in Update eases the body back upright.
			this.body.Sleep();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			inTrigger = true;
			// Adds one entry per entering collider, so a rigidbody with two trigger colliders
			// stays listed until both have exited. Attack1 pushes only enemies[0], the earliest
			// entry still inside.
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
			currentSpeed = Mathf.Min(20f, currentSpeed + 650f * Time.deltaTime / timer.ElapsedMilliseconds);
			Debug.Log ("palec up: " + timer.ElapsedMilliseconds);
		}

	}

	public void SetRunLeft (bool flag) {
		transform.localScale = new Vector3 (-0.5f, 0.5f, 1f);

		if (flag) {
			this.mRunLeft = true;
			if (this.body.IsSleeping ()) {
				this.body.WakeUp ();
			}
		} else {
			this.mRunLeft = false;
		}
	}

	public void Jump() {
		if (this.body.IsSleeping ()) {
			this.body.WakeUp ();
		}
		this.mJump = true;
	}

	public void JumpCancel() {
	}

	public void Attack1() {
		mAttack1 = true;

		if (inTrigger) {
			((Rigidbody2D)enemies[0]).AddForce (new Vector2 (attackForce, 0f), ForceMode2D.Impulse);
		}
	}
}
