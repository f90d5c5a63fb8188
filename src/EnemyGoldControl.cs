/*
 * A gold enemy with 7 lives, or 12 when giant, that keeps its pasek object above it and runs the
 * shared AI. It picks among melee attacks by weighted chance and, when canShoot is set, may also
 * fire projectiles after the shared AI each step.
 */
using UnityEngine;

public class EnemyGoldControl : EnemyControl
{
    public float attack1Frequency = 0.8f;
    public float attack2Frequency = 0.15f;
    public float attack4Frequency = 0.05f;

    public bool canShoot;
    public float shootFrequency;

    private float rnd;

    public override void Start () {
        base.Start ();

        mLives = 7;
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

        // The shot chance per step is shootFrequency; base.Attack here is only the animator-state
        // gate, not the weighted choice.
        if (canShoot) {
            if (Random.Range (0.0f, 1.0f) < shootFrequency && canFireRacket () && base.Attack(false)) {
                Attack5 ();
            }
        }
    }

    public override bool Attack (bool isScare) {
        if (!base.Attack(isScare)) {
            return false;
        }

        // rnd below 0.8 gives Attack1, below 0.95 gives Attack2, and the rest Attack4, the one
        // with force 3.
        rnd = Random.Range (0.0f, 1.0f);
        if (rnd < attack1Frequency) {
            Attack1 (isScare);
        } else if (rnd < attack1Frequency + attack2Frequency) {
            Attack2 (isScare);
        } else {
            Attack4 (isScare);
        }

        return true;
    }
}
