/*
 * Drives the player character. Button handlers set run, jump, climb and attack flags, and
 * FixedUpdate turns the movement flags into position changes and jump impulses. Enemies and
 * breakable items touching the player's trigger are kept in two lists, and the FinishAttack
 * methods search those lists for a target in front of the player. Damage goes through Strike,
 * which uses up extra-life points before the strike counter, updates the health bar animator and
 * ends the game at 20. Racket, bomb and extra-life counts are read from PlayerPrefs in Start and
 * shown in the UI as they change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour {
	public Camera cam;
	public Rigidbody2D playerRacketPrefab;
	public Rigidbody2D bombPrefab;
	/// <summary>
	/// Speed in units per second while the player touches something. FixedUpdate cuts it to 10/14
	/// of this, about 5.36, while no collisions are active.
	/// </summary>
	private const float runSpeed = 7.5f;
	/// <summary>
	/// Serves as the ray inset and outset in hasSomethingUnderLegs and as the first delay of the
	/// health bar blink.
	/// </summary>
	private const float offset =  0.1f;

	public bool mAttack1 {get; set;}
	public bool mAttack2 {get; set;}
	public bool mAttack3 {get; set;}
	public bool mAttack4 {get; set;}
	public bool mAttack5 {get; set;}
	public bool mAttack6 {get; set;}

	public GameObject pasek;
	public KlatkaControl klatkaControl;
	public GameObject oblok;
	public LayerMask layerMaskForGrounded;
	public Text racketsText;
	public Image keyImage;
	public Image extraLifeImage;
	public Text extraLivesText;
	public Image bombImage;
	public Text bombsText;

	protected GameObject racketImage;
	protected bool paused = false;
	protected bool mRunRight;
	protected bool mRunLeft;
	protected bool mJump;
	protected bool mGrounded;
	protected int mFlipState;
	private bool pasekBlinkingStarted = false;
	protected bool mDied;
	protected int mStrikeCounter;
	/// <summary>
	/// Counts the non-Racket colliders touching the player right now. Zero or less means airborne,
	/// and FixedUpdate then uses the reduced speed.
	/// </summary>
	private int mCollisionCounter;
	protected Rigidbody2D body;
	protected List<GameObject> enemiesInTrigger;
	protected List<GameObject> itemsInTrigger;
	protected Animator animator;
	protected CameraScript camScript;
	protected bool mHurtFinished;
	protected int mCoins;
	protected int mRackets;
	protected int mExtraLives;
	/// <summary>
	/// Extra lives kept as strike points, four per life, so a partly used life can be tracked.
	/// Strike turns this back into whole lives.
	/// </summary>
	protected int pomExtraLives;

	protected int mBombs;
	protected Button racketButton;
	protected Button bombButton;

	private bool mCloseToLadder;
	private bool mClimbing;
	private Vector2 mSize;
	private bool mBelowLadder;
	private Collider2D mCollider;
	private bool mCanJumpAgain;
	private float previousX;
	private float currentX;
	private float speedPom;
	private float jumpForceX;

	//For grounding fix
	private int collisionChanges;
	private int prevCollisionChanges = -1;

	// Use this for initialization
	void Start () {
		// Start always puts the player at x = 0 and keeps y and z.
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
		mFlipState = transform.localScale.x < 0 ? -1 : 1;
		camScript = cam.GetComponent<CameraScript> ();
		mStrikeCounter = 0;
		mGrounded = true;
		body = GetComponent<Rigidbody2D> ();
		enemiesInTrigger = new List<GameObject> ();
		itemsInTrigger = new List<GameObject> ();
		animator = GetComponent<Animator> ();
		mCollisionCounter = 0;
		mCoins = 0;
		mRackets = 0;
		mCanJumpAgain = true;
		mHurtFinished = true;

		//Get the actual (non-trigger) collider
		BoxCollider2D[] colliders = body.GetComponents<BoxCollider2D> ();
		for (int i = 0; i < colliders.Length; i++) {
			if (!colliders [i].isTrigger) {
				mSize = colliders [i].size;
				mCollider = colliders [i];
				break;
			}
		}

		racketButton = GameObject.FindGameObjectWithTag("ButtonRacket").GetComponent<Button>();
		bombButton = GameObject.FindGameObjectWithTag("ButtonBomb").GetComponent<Button>();

		racketImage = GameObject.Find ("Canvas/RacketImg");
        
	
		currentX = body.position.x; previousX = currentX;

		// A missing PlayerPrefs key gives 0. For example, 2 saved lives give 8 points in
		// pomExtraLives.
		mExtraLives = PlayerPrefs.GetInt("life", 0);
		pomExtraLives = mExtraLives * 4;

		mRackets = PlayerPrefs.GetInt ("racket", 0);
		mBombs = PlayerPrefs.GetInt ("bomb", 0);

		keyImage.enabled = false;

		if (mExtraLives > 0) {
			extraLivesText.text = "x" + mExtraLives;
		} else {
			extraLivesText.enabled = false;
			extraLifeImage.enabled = false;
		}

		checkRocketButton ();

		if (mBombs > 0) {
			bombsText.text = mBombs.ToString ();
		} else {
			bombButton.enabled = false;
			bombButton.image.enabled = false;
			bombImage.enabled = false;
			bombsText.enabled = false;
		}
	}
		
	void Update() {
		previousX = currentX;
		currentX = transform.position.x;
	}

	void FixedUpdate () {
		if (mDied || paused)
			return;

		speedPom = runSpeed;
		//if we're not touching anything, use a reduced speed
		if (mCollisionCounter <= 0) {
			speedPom = runSpeed*10/14;
		}
		else{ speedPom = runSpeed;	//else use base speed
		}

		// Movement sets body.position directly rather than velocity, so horizontal speed doesn't
		// depend on physics forces.
		if (mRunRight)
			body.position = new Vector2 (body.position.x+speedPom*Time.fixedDeltaTime, body.position.y);
		else if (mRunLeft)
			body.position = new Vector2 (body.position.x-speedPom*Time.fixedDeltaTime, body.position.y);
		else{
			jumpForceX = 0;
		}


		// Climbing lifts the player at a fixed upward speed of 3, but only while setCloseToLadder
		// reports the player below the ladder.
		if (mClimbing && mBelowLadder) {
			body.velocity = new Vector2(0, 3);
		}

		//if player is grounded and has called jump() only then put some force in jump
		if (mJump && mCanJumpAgain && hasSomethingUnderLegs ()) {
			// mCanJumpAgain blocks further impulses until WaitAndAllowJump clears it 0.4 s later,
			// so a held jump flag can't stack impulses while the rays still reach the ground.
			mCanJumpAgain = false;
			prevCollisionChanges = collisionChanges;//store collision changes an jump
			body.AddForce (new Vector2 (jumpForceX, 10), ForceMode2D.Impulse);
			// mJump is cleared only when the jump actually fires. A jump pressed in mid-air stays
			// pending and fires on landing unless JumpCancel clears it first.
			mJump = false;
			animator.SetBool("shouldJump", false);
			StartCoroutine (WaitAndAllowJump ());
		}
	}

	//Jump cooldown (.4 sec) before another jump is allowed
	IEnumerator WaitAndAllowJump() {
		yield return new WaitForSeconds(.4f);
		mCanJumpAgain = true;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Trigger colliders of other objects are ignored, so only solid bodies enter the lists.
		if (other.isTrigger) return;

		if (other.tag.Equals ("Enemy")) {
			enemiesInTrigger.Add (other.gameObject);
		} else if (other.tag.Equals ("SkrzyniaBeczka")) {
			itemsInTrigger.Add (other.gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.isTrigger) return;

		if (other.tag.Equals ("Enemy")) {
			enemiesInTrigger.Remove (other.gameObject);
		} else if (other.tag.Equals ("SkrzyniaBeczka")) {
			itemsInTrigger.Remove (other.gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag.Equals ("Ground"))
			mGrounded = true;

		// Racket-tagged colliders are left out of the contact count, so touching one doesn't
		// restore full ground speed.
		if (!other.gameObject.tag.Equals ("Racket")) {
			mCollisionCounter++;
			collisionChanges++;//keep track of collision changes
		}

		// A RacketEnemy hit costs 8 strike points, which is two bars of the health display.
		if (other.gameObject.tag.Equals("RacketEnemy"))
			Strike (8);
	}

	void OnCollisionExit2D(Collision2D other) {
		if (other.gameObject.tag.Equals ("Ground"))
			mGrounded = false;

		if (!other.gameObject.tag.Equals ("Racket"))
			mCollisionCounter--;
	}

	public void SetRunRight(bool flag) {
		// Returns while running left, so the other direction must be released before this one
		// takes effect. Facing is set even when the button is released.
		if (mDied || mRunLeft)
			return;
		mFlipState = 1;
		if (transform.localScale.x < 0)
			Flip ();
		if (flag) {
			mRunRight = true;
			animator.SetBool("shouldRun", true);
		}
		else {
			mRunRight = false;
			animator.SetBool("shouldRun", false);
		}
	}

	public void SetRunLeft(bool flag) {

		if (mDied || mRunRight)
			return;
		
		mFlipState = -1;
		if (transform.localScale.x > 0)
			Flip ();
		if (flag) {
			
			mRunLeft = true;
			animator.SetBool ("shouldRun", true);
		}
		else {
			mRunLeft = false;
			animator.SetBool ("shouldRun", false);
		}
	}

	public void Flip() {
		// Facing is the sign of localScale.x, and negating it mirrors the whole object.
		transform.localScale = new Vector3 (-1*transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}

	public void Jump() {
		if (mDied)
			return;
		
		mJump = true;
		animator.SetBool("shouldJump", true);
	}

	public void JumpCancel() {
		if (mDied)
			return;
		
		mJump = false;
		animator.SetBool("shouldJump", false);
	}

	public void Climb() {
		if (mDied)
			return;
		if (mCloseToLadder) {
			animator.SetBool ("shouldClimb", true);
			mClimbing = true;
			gameObject.layer = 10; //"ignoreCollision"
		}
	}

	public void ClimbCancel() {
		if (mDied)
			return;
		animator.SetBool ("shouldClimb", false);
		mClimbing = false;
		gameObject.layer = 12; //"Player"
	}




	public void Attack1(){
		// Attacks are refused while dead, while paused, and between startHurtBreak and
		// finishHurtBreak.
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		//If 'Attack-1 (' animation is running and we're not close to ending it then do return.
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Attack-1 (")) {
			// Once the clip is past 80%, a new press restarts attack 1 so hits can chain. Attacks
			// 2 to 5 refuse any press while their own state is playing.
			if (animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.8f) {
				return;
			}
		}

		mAttack1 = true;
		animator.SetTrigger ("attack1");
	}

	/// <summary>
	/// An enemy in front takes force 1. Only if no enemy qualifies is a breakable item in front
	/// struck instead. The sound plays only when something was hit.
	/// </summary>
	public void FinishAttack1() {
		GameObject enemyToAttack = getEnemyToAttack ();
		if (enemyToAttack != null) {
			bool enemyIsDead = enemyToAttack.GetComponent<EnemyControl> ().Strike (1);
			if (enemyIsDead) {
				enemiesInTrigger.Remove (enemyToAttack); //enemy will be dead anyway, so we don't need to wait for OnTriggerExit
			}
			playAttackSound ();
		} else {
			GameObject itemToAttack = getItemToAttack ();
			if (itemToAttack != null) {
				bool itemIsDestroyed = itemToAttack.GetComponent<Przedmiot> ().Strike (1);
				if (itemIsDestroyed) {
					itemsInTrigger.Remove (itemToAttack);
				}
				playAttackSound ();
			}
		}

		mAttack1 = false;
	} 

	public void Attack2(){
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Attack-2 (")) {
			return;
		}

		mAttack2 = true;
		animator.SetTrigger ("attack2");
	}

	/// <summary>
	/// Picks its target the same way as FinishAttack1 but uses force 2. FinishAttack3 and
	/// FinishAttack4 use force 3 and 4.
	/// </summary>
	public void FinishAttack2() {
		GameObject enemyToAttack = getEnemyToAttack ();
		if (enemyToAttack != null) {
			bool enemyIsDead = enemyToAttack.GetComponent<EnemyControl> ().Strike (2);
			if (enemyIsDead) {
				enemiesInTrigger.Remove (enemyToAttack); //enemy will be dead anyway, so we don't need to wait for OnTriggerExit
			}
			playAttackSound ();
		} else {
			GameObject itemToAttack = getItemToAttack ();
			if (itemToAttack != null) {
				bool itemIsDestroyed = itemToAttack.GetComponent<Przedmiot> ().Strike (2);
				if (itemIsDestroyed) {
					itemsInTrigger.Remove (itemToAttack);
				}
				playAttackSound ();
			}
		}
		mAttack2 = false;
	}
	public void Attack3(){
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Attack-3 (")) {
			return;
		}

		mAttack3 = true;
		animator.SetTrigger ("attack3");
	}

	public void FinishAttack3() {
		GameObject enemyToAttack = getEnemyToAttack ();
		if (enemyToAttack != null) {
			bool enemyIsDead = enemyToAttack.GetComponent<EnemyControl> ().Strike (3);
			if (enemyIsDead) {
				enemiesInTrigger.Remove (enemyToAttack); //enemy will be dead anyway, so we don't need to wait for OnTriggerExit
			}
			playAttackSound ();
		} else {
			GameObject itemToAttack = getItemToAttack ();
			if (itemToAttack != null) {
				bool itemIsDestroyed = itemToAttack.GetComponent<Przedmiot> ().Strike (3);
				if (itemIsDestroyed) {
					itemsInTrigger.Remove (itemToAttack);
				}
				playAttackSound ();
			}
		}
		mAttack3 = false;
	}
	public void Attack4(){
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Attack-4 (")) {
			return;
		}

		mAttack4 = true;
		animator.SetTrigger ("attack4");
	}

	public void FinishAttack4() {
		GameObject enemyToAttack = getEnemyToAttack ();
		if (enemyToAttack != null) {
			bool enemyIsDead = enemyToAttack.GetComponent<EnemyControl> ().Strike (4);
			if (enemyIsDead) {
				enemiesInTrigger.Remove (enemyToAttack); //enemy will be dead anyway, so we don't need to wait for OnTriggerExit
			}
			playAttackSound ();
		} else {
			GameObject itemToAttack = getItemToAttack ();
			if (itemToAttack != null) {
				bool itemIsDestroyed = itemToAttack.GetComponent<Przedmiot> ().Strike (4);
				if (itemIsDestroyed) {
					itemsInTrigger.Remove (itemToAttack);
				}
				playAttackSound ();
			}
		}
		mAttack4 = false;
	}

	public void Attack5(){
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Attack-5 (")) {
			return;
		}

		mAttack5 = true;
		animator.SetTrigger ("attack5");
		// The rocket leaves 0.3 s after the animation starts. The racket count is checked at that
		// moment, so with none left only the animation plays.
		StartCoroutine( WaitAndAttack5() );
	}

	IEnumerator WaitAndAttack5() {
		yield return new WaitForSeconds(0.3f);
		fireRocket ();
		mAttack5 = false; 
	}

	public void AttackBomb() {
		
		if (mDied || !mHurtFinished || paused) {
			return;
		}

		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("bomb")) {
			return;
		}

		// The bomb is taken off the count, and the UI is hidden at zero, right away, before the
		// delayed throw.
		mBombs--;

		if (mBombs > 0) {
			bombsText.text = mBombs.ToString ();
		} else {
			bombButton.enabled = false;
			bombButton.image.enabled = false;
			bombImage.enabled = false;
			bombsText.enabled = false;
		}

		mAttack6 = true;
		animator.SetTrigger("bomb");

		StartCoroutine( WaitAndAttackBomb() );
	}

	IEnumerator WaitAndAttackBomb() {
		yield return new WaitForSeconds(0.2f);
		//Posiada opuzniony start, nie trzeba czekac na koniec animacji

		Vector3 bombPos = transform.position;
		// The spawn point is 0.4 units ahead in the facing direction and 0.08 below the player's
		// origin. The impulse (10 × facing, 3) throws the bomb forward and up.
		bombPos.x += mFlipState * 0.4f;
		bombPos.y -= 0.08f;

		Rigidbody2D bombClone = Instantiate (bombPrefab, bombPos, transform.rotation);
		bombClone.AddForce(new Vector2(mFlipState * 10, 3), ForceMode2D.Impulse);

		mAttack6 = false;
	}

	void fireRocket() {
		if (mRackets == 0) {
			return;
		}

		Vector3 rocketPos = transform.position;
		// Uses the same spawn offset as the bomb. An impulse of 40 along the facing direction
		// sends the rocket out flat.
		rocketPos.x += mFlipState * 0.4f;
		rocketPos.y -= 0.08f;

		Rigidbody2D rocketClone = Instantiate (playerRacketPrefab, rocketPos, transform.rotation);
		rocketClone.AddForce (new Vector2(mFlipState * 40, 0), ForceMode2D.Impulse);
		// The count drops after the rocket spawns, and the refreshed button hides itself at zero.
		mRackets--;
		checkRocketButton ();
	}

	void playAttackSound() {
		cam.GetComponent<CameraScript> ().playAttackSnd ();
	}

	public void checkRocketButton(){
		// Shows or hides the racket button, its icon and its count text based on mRackets.
		// racketImage is looked up by path in Start and may be missing, which is why it is
		// null-checked.
		if (mRackets > 0) {
			racketButton.enabled = true;
			racketButton.image.enabled = true;

			if (racketImage != null) {
				racketImage.SetActive (true);
			}
			if (! racketsText.gameObject.activeSelf) {
				racketsText.gameObject.SetActive (true);
			}
			racketsText.text = mRackets.ToString ();
		} else {
			//petard : 0
			racketButton.enabled = false;
			racketButton.image.enabled = false;
			racketsText.gameObject.SetActive (false);
			if (racketImage != null) {
				racketImage.SetActive (false);
			}
		}
	}
	
	public bool Strike(int force) {
		// Extra-life points take damage first. With 2 lives (8 points), Strike(3) leaves 5, shown
		// as (5-1)/4+1 = 2 lives. A following Strike(8) leaves -3, so lives drop to 0 and the 3
		// overflow points go onto mStrikeCounter.
		if (pomExtraLives > 0) {
			pomExtraLives -= force;

			if (pomExtraLives <= 0)
				mExtraLives = 0;
			else
				mExtraLives = (pomExtraLives - 1) / 4 + 1;
			
			if (pomExtraLives < 0) {
				mStrikeCounter -= pomExtraLives;
			}

			if (mExtraLives > 0) {
				extraLivesText.text = "x" + mExtraLives;
			}
			else {
				extraLifeImage.enabled = false;
				extraLivesText.enabled = false;
			}
		} else {
			mStrikeCounter += force;
		}

		// The counter is capped at 20, the fatal value.
		if (mStrikeCounter > 20)
			mStrikeCounter = 20;

		// Each 4 strike points remove one bar: 0 gives trigger life5, 7 gives life4 and 20 gives
		// life0.
		pasek.GetComponent<Animator>().SetTrigger("life"+(5-mStrikeCounter/4));
		// Blinking is started only once and keeps repeating after that. PasekBlink shows the bar
		// steadily whenever the counter is back at 15 or below.
		if (mStrikeCounter > 15 && !pasekBlinkingStarted) {
			InvokeRepeating("PasekBlink", offset, .4f);
			pasekBlinkingStarted = true;
		}

		// Below 20 the hit is survived and the method returns false. At 20 it plays the death
		// animation, moves the player to the ignoreOthers layer, shows game over and returns true.
		if (mStrikeCounter < 20) {
			animator.SetTrigger ("hurt");
			camScript.vibrateDevice ();
			return false;
		}
		
		animator.SetTrigger ("die");
		mDied = true;
		gameObject.layer = LayerMask.NameToLayer ("ignoreOthers");
		cam.GetComponent<CameraScript> ().displayGameOverWindow ();
		return true;
	}

	private void PasekBlink() {
		if (mStrikeCounter > 15) {
			pasek.GetComponent<Renderer>().enabled = !pasek.GetComponent<Renderer>().enabled;
		} else {
			pasek.GetComponent<Renderer>().enabled = true;
		}
	}
	

	public GameObject getEnemyToAttack() {
		if (mDied || enemiesInTrigger.Count == 0)
			return null;

		foreach (GameObject enemy in enemiesInTrigger) {
			// An enemy counts as faced when its body is more than 0.22 units away on the side the
			// player faces. An enemy closer than that, on either side, is skipped. The first match
			// in entry order wins.
			if ( (isToTheLeftOf (enemy.GetComponent<Rigidbody2D> ()) && !isFlippedLeft()) ||
				(isToTheRightOf (enemy.GetComponent<Rigidbody2D> ()) && isFlippedLeft ()) ) {
				return enemy;
			}
		}

		return null;
	}

	public GameObject getItemToAttack() {
		if (mDied || itemsInTrigger.Count == 0)
			return null;

		foreach (GameObject item in itemsInTrigger) {
			// Items flagged as destroyed are skipped even while they are still in the list.
			if (!item.GetComponent<Przedmiot> ().isDestroyed() && (
					(isToTheLeftOf (item.GetComponent<Rigidbody2D> ()) && !isFlippedLeft()) ||
					(isToTheRightOf (item.GetComponent<Rigidbody2D> ()) && isFlippedLeft ()))) {
				return item;
			}
		}

		return null;
	}

	public void setCloseToLadder(bool flag, bool playerBelow) {
		mCloseToLadder = flag;
		// Leaving a ladder also ends climbing, but the animator flag and layer set by Climb stay
		// until ClimbCancel.
		mBelowLadder = playerBelow;
		if (!flag) {
			mClimbing = false;
		}
	}

	public bool isToTheLeftOf(Rigidbody2D m_body) {
		return body.position.x < m_body.position.x - .22f;
	}

	public bool isToTheRightOf(Rigidbody2D m_body) {
		return body.position.x > m_body.position.x + .22f;
	}

	//Method to override OnCollision because it doesn't work as expected
	public bool hasSomethingUnderLegs() {
		Vector3 pos = transform.position;
		// Rays start at three x positions: half the collider width plus offset to the left of the
		// transform x, the transform x itself, and the same distance to the right. For example,
		// width 1 gives -0.6, 0 and +0.6.
		pos.x = pos.x - mSize.x / 2 - offset;
		float length = .2f; //length of rays

		//Check in three areas
		for (int i = 0; i < 3; i++) {
			// Each ray starts 0.1 inside the bottom of the collider and is 0.2 long. It finds
			// ground on layerMaskForGrounded up to 0.1 below the feet.
			pos.y = 	mCollider.bounds.min.y + offset ;
			bool foundGround = Physics2D.Raycast (pos,Vector3.down,length,layerMaskForGrounded.value);
			pos.x += mSize.x / 2 + offset;

			if (foundGround) {
				return true;
			}
		}
		return false;
	}

	public void OpenCage() {
		klatkaControl.Open ();
	}

	public void addCoins(int value) {
		mCoins+=value;
	}

	public void addRocket() {
		mRackets++;
		checkRocketButton ();
	}

	public void eatHamburger() {
		// Removes 4 strike points (one bar) and stops at 0, so 6 becomes 2 and 3 becomes 0.
		// Extra-life points are not restored.
		if (mStrikeCounter >=4)
			mStrikeCounter -= 4;
		else
			mStrikeCounter = 0;

		pasek.GetComponent<Animator>().SetTrigger("life"+(5-mStrikeCounter/4));
		pasek.transform.parent.GetComponent<Animator> ().SetTrigger ("pulse");
	}

	public void stopMovement(){
		// Sets mDied, which freezes movement and input handling without playing the death
		// animation.
		mDied = true;
		animator.SetBool ("shouldRun", false);
		animator.SetBool ("shouldJump", false);
		return;
	}

	public void activateOblok() {
		oblok.SetActive (true);
	}

	public void startHurtBreak() {
		mHurtFinished = false;
	}

	public void finishHurtBreak() {
		mHurtFinished = true;
	}

	public void addKey() {
		keyImage.enabled = true;
	}

	public void OnPauseGame() {
		paused = true;
		body.Sleep ();
	}
		
	public void OnResumeGame() {
		paused = false;
		body.WakeUp ();
	}

	public bool isFlippedLeft() {
		return (mFlipState == -1);
	}

	public int getCoins(){
		return mCoins;
	}

	public int getRockets(){
		return mRackets;
	}

	public int getStrikesCount(){
		return mStrikeCounter;
	}

	public float getVelocityX() {
		// Returns 0 whenever no run input is held, even if the body is moving. Otherwise it is the
		// x change between the last two Update calls divided by the frame time.
		if (!mRunRight && !mRunLeft)
			return 0;
		return (currentX - previousX) / Time.deltaTime;
	}

	public Rigidbody2D getBody() {
		return body;
	}
}
