/*
 * A green enemy with 5 lives, or 10 when giant, that keeps its pasek object above it, runs the
 * shared AI unless dead, paused or stopped, and picks among three melee attacks by weighted
 * chance.
 */
using UnityEngine;

public class EnemyGreenControl : EnemyControl
{
    public float attack1Frequency = 0.55f;
    public float attack2Frequency = 0.25f;
    public float attack3Frequency = 0.2f;

    private float rnd;

    public override void Start () {
        base.Start ();

        // Set after base.Start, so these replace the base defaults.
        mLives = 5;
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

        // rnd below 0.55 gives Attack1, below 0.8 gives Attack2, and the rest Attack3; for
        // example, rnd 0.9 picks Attack3.
        rnd = Random.Range (0.0f, 1.0f);
        if (rnd < attack1Frequency) {
            Attack1 (isScare);
        } else if (rnd < attack1Frequency + attack2Frequency) {
            Attack2 (isScare);
        } else {
            Attack3 (isScare);
        }

        return true;
    }
}
