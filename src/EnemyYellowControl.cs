/*
 * A yellow enemy with 3 lives, or 8 when giant, that keeps its pasek object above it, runs the
 * shared AI unless dead, paused or stopped, and chooses between two melee attacks.
 */
using UnityEngine;

public class EnemyYellowControl : EnemyControl
{
    public float attack1Frequency = 0.7f;
    public float attack2Frequency = 0.3f;

    private float rnd;

    public override void Start () {
        base.Start ();

        mLives = 3;
        if (isGiant) {
            mLives += 5;
        }

        mAttack1Force = 1;
        mAttack2Force = 2;
        mAttack3Force = 2;
        mAttack4Force = 3;
    }

    public override void FixedUpdate() {
        if (mDied || paused) {
            return;
        }

        if (isGiant) {
            pasek.transform.position = new Vector3 (transform.position.x, transform.position.y + 2.0f, pasek.transform.position.z);
        } else {
            pasek.transform.position = new Vector3 (transform.position.x, transform.position.y + 1.12f, pasek.transform.position.z);
        }

        if (!mGrounded) {
            pasek.transform.position = new Vector3 (transform.position.x, pasek.transform.position.y + 0.4f, pasek.transform.position.z);
        }

        if (stopped) {
            return;
        }

        base.FixedUpdate ();
    }

    public override bool Attack (bool isScare) {
        if (!base.Attack(isScare)) {
            return false;
        }

        // rnd below 0.7 gives Attack1 and the rest Attack2.
        rnd = Random.Range (0.0f, 1.0f);
        if (rnd < attack1Frequency) {
            Attack1 (isScare);
        } else {
            Attack2 (isScare);
        }

        return true;
    }
}
