/*
 * A cyan enemy with 6 lives, or 11 when giant, that picks among three melee attacks by weighted
 * chance. FixedUpdate returns when dead or paused, keeps the pasek object above the enemy, returns
 * again when stopped, and only then runs the shared AI.
 */
using UnityEngine;

public class EnemyCyanControl : EnemyControl
{
    public float attack1Frequency = 0.5f;
    public float attack2Frequency = 0.4f;
    public float attack3Frequency = 0.1f;

    private float rnd;

    public override void Start () {
        base.Start ();

        // Set after base.Start, so these values replace the base defaults.
        mLives = 6;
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

        // In the air, the pasek object rises 0.4 above the offset just set.
        if (!mGrounded) {
            pasek.transform.position = new Vector3 (transform.position.x, pasek.transform.position.y + 0.4f, pasek.transform.position.z);
        }

        // A stopped enemy still carries its pasek object but does nothing else.
        if (stopped) {
            return;
        }

        base.FixedUpdate ();
    }

    public override bool Attack (bool isScare) {
        if (!base.Attack(isScare)) {
            return false;
        }

        // rnd below 0.5 gives Attack1, below 0.9 gives Attack2, and the rest Attack3; for example,
        // rnd 0.7 picks Attack2.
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
