/*
 * An EnemyControl with 6 lives (11 when giant) and three attacks picked by a weighted random draw.
 * It cannot shoot, and it places pasek above itself before the base update.
 */
using UnityEngine;

public class EnemyBlueControl : EnemyControl  {
	
	public float attack1Frequency = 0.6F;
	public float attack2Frequency = 0.2F;
	public float attack3Frequency = 0.2F;
	private float rnd;
	
	public override void Start () {
		base.Start ();
		mLives = 6;
        if (isGiant) {
            mLives += 5;
        }
		mAttack1Force = 1;
		mAttack2Force = 2;
		mAttack3Force = 2;
		mAttack4Force = 3;
	}

	public override void FixedUpdate ()
	{
		if (mDied || paused)
			return;

        if (isGiant) {
            pasek.transform.position = new Vector3(transform.position.x, transform.position.y + 2, pasek.transform.position.z);
        }
        else {
            pasek.transform.position = new Vector3(transform.position.x, transform.position.y + 1.12F, pasek.transform.position.z);
        }

        // Adds 0.4 to the pasek y set just above.
        if (!mGrounded) {
            pasek.transform.position = new Vector3(transform.position.x, pasek.transform.position.y + 0.4F, pasek.transform.position.z);
        }

        // pasek still follows while the enemy is stopped.
        if(stopped)
			return;

        base.FixedUpdate ();
	}

	public override bool Attack(bool isScare)
	{
		if(!base.Attack(isScare))
			return false;

		// Example with the defaults 0.6/0.2/0.2: rnd 0.7 gives Attack2, and rnd 0.8 or more gives
		// Attack3.
		rnd = Random.Range(0F, 1F);
		if(rnd < attack1Frequency) {
			Attack1(isScare);
		}
		else if(rnd < attack1Frequency + attack2Frequency) {
			Attack2(isScare);
		}
		else {
			Attack3(isScare);
		}
		return true;
	}
}
