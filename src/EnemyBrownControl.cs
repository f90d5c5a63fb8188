/*
 * An EnemyControl with 9 lives (14 when giant) and four attacks picked by a weighted random draw,
 * plus a racket shot when canShoot is set. FixedUpdate places pasek, then stops if the enemy has
 * died, is paused or is stopped. Otherwise it runs the base update and rolls for a shot.
 */
using UnityEngine;

public class EnemyBrownControl : EnemyControl {

	public bool canShoot;
	public float attack1Frequency = 0.7F;
	public float attack2Frequency = 0.1F;
	public float attack3Frequency = 0.1F;
	public float attack4Frequency = 0.1F;
    /// <summary>
    /// Defaults to 0, so no shot fires unless a positive value is set.
    /// </summary>
    public float shootFrequency;
	private float rnd;
	
	public override void Start () {
		base.Start ();
		mLives = 9;
        if (isGiant) {
            mLives += 5;
        }
		mAttack1Force = 1;
		mAttack2Force = 2;
		mAttack3Force = 2;
		mAttack4Force = 3;
	}

    public override void FixedUpdate() {
        if (mDied || paused)
            return;

        if (isGiant) {
            pasek.transform.position = new Vector3(transform.position.x, transform.position.y + 2, pasek.transform.position.z);
        }
        else {
            pasek.transform.position = new Vector3(transform.position.x, transform.position.y + 1.12F, pasek.transform.position.z);
        }

        // While airborne, pasek is raised 0.4 above the height just set.
        if (!mGrounded) {
            pasek.transform.position = new Vector3(transform.position.x, pasek.transform.position.y + 0.4F, pasek.transform.position.z);
        }

        if (stopped)
            return;

        base.FixedUpdate();

        // Random.Range(0F, 1F) is never below 0, so the default shootFrequency never fires.
        if (canShoot && Random.Range(0F, 1F) < shootFrequency) {
            if (canFireRacket() && base.Attack(false)) {
                Attack5();
            }
        }
    }

    public override bool Attack(bool isScare)
	{
		if(!base.Attack(isScare))
			return false;

		// Example with the defaults: rnd 0.82 gives Attack3, and rnd 0.9 or more gives Attack4.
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
