/*
 * Runs forward every frame at a speed scaled from runSpeed, keeps itself upright, and pushes an
 * enemy it is touching when it attacks. Enemy bodies entering its trigger are collected in a list
 * that Attack1 uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SprinterRywalMovement : MonoBehaviour {

	public float runSpeed;
	private bool mRunRight = true;
	private bool mRunLeft;
	private bool mJump;

	public bool mAttack1 {get; set;}
	Rigidbody2D body;

	private bool inTrigger;
	private ArrayList enemies;
	public float attackForce = 5f;

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D> ();
		GetComponent<Animator> ().SetBool ("shouldRun", true);
		enemies = new ArrayList ();
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 2.5 × runSpeed units per second along local right, so a negative runSpeed runs
		// backward. The animation speed follows |runSpeed|/3.
		transform.Translate (2.5f * runSpeed * Vector3.right * Time.deltaTime);
		GetComponent<Animator> ().speed = Mathf.Abs(runSpeed/3);
		if (mJump) {
			body.velocity = new Vector2 (0, 8);
			mJump = false;
		}
		// Eases the rotation back to upright, with the blend factor capped at 1 per frame.
		transform.rotation = Quaternion.Lerp (transform.rotation, new Quaternion (0f, 0f, 0f, 1f), Mathf.Min(Time.deltaTime * 5, 1));
	}

	void FixedUpdate(){
		// When tilted more than 30° either way, the body is stopped and put to sleep. Jump wakes
		// it again.
		if (transform.rotation.eulerAngles.z > 30 && transform.rotation.eulerAngles.z < 330) {
			body.velocity = new Vector3 (0, 0, 0);
			body.Sleep ();
		}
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

	public void Jump() {
		if (body.IsSleeping ())
			body.WakeUp ();
		mJump = true;
		GetComponent<Animator>().SetBool("shouldJump", true);
	}

	public void JumpCancel() {
		GetComponent<Animator>().SetBool("shouldJump", false);
	}

	public void Attack1(){
		mAttack1 = true;
		GetComponent<Animator> ().SetTrigger ("attack1");
		// Only the first enemy that entered is pushed, with an impulse of attackForce along +x.
		if (inTrigger)			
			((Rigidbody2D)enemies [0]).AddForce (new Vector2 (attackForce, 0), ForceMode2D.Impulse);
	}
}
