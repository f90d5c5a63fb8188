/*
 * An EnemyControl with 16 lives (21 when giant), four attacks picked by a weighted random draw,
 * and an optional racket shot. FixedUpdate places pasek above the enemy, then stops if the enemy
 * has died, is paused or is stopped. Otherwise it runs the base update and may shoot.
 */
using UnityEngine;

public class EnemyBlackControl : EnemyControl  {
	
	public bool canShoot;
	public float attack1Frequency = 0.7F;
	public float attack2Frequency = 0.1F;
	public float attack3Frequency = 0.1F;
	public float attack4Frequency = 0.1F;
	public float shootFrequency = 0.05F;
	private float rnd;
	
	public override void Start () {
		base.Start();
		mLives = 16;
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

        if (!mGrounded) {
            pasek.transform.position = new Vector3(transform.position.x, pasek.transform.position.y + 0.4F, pasek.transform.position.z);
        }

        // Returning after placing pasek keeps it following while the enemy is stopped.
        if(stopped)
			return;
		
		base.FixedUpdate ();
		
		// With 0.05 there is a 5% chance per physics step. Attack5 runs only when a racket is
		// available and base.Attack(false) succeeds.
		if(canShoot && Random.Range(0F, 1F) < shootFrequency) {
			if(canFireRacket() && base.Attack(false)) {
				Attack5();
			}
		}
	}

	public override bool Attack(bool isScare)
	{
		if(!base.Attack(isScare))
			return false;

		// Example with the defaults: rnd 0.75 gives Attack2, and rnd 0.9 or more gives Attack4.
		// Attack4 takes whatever remains above the first three weights.
		rnd = Random.Range(0F, 1F);
		if(rnd < attack1Frequency) {
			Attack1(isScare);
		}
		else if(rnd < attack1Frequency + attack2Frequency) {
			Attack2(isScare);
		}
		else if(rnd < attack1Frequency + attack2Frequency + attack3Frequency) {
			Attack3(isScare);
		}
		else {
			Attack4(isScare);
		}
		return true;
	}
}
