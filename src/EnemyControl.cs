/*
 * Drives a 2D melee enemy on each physics step. It moves in its facing direction, decides whether
 * to run, turns toward the player or away from borders, leaps over the player or items when other
 * enemies crowd it, and makes random attacks. FixedUpdate reads state that the trigger and
 * collision callbacks keep up to date: players and items in range, border contact and ground
 * contact. Subclasses call Start first, then set mLives and the attack forces, and override Attack
 * to pick one of Attack1 to Attack4, using the base Attack as an animator-state gate. Each enemy
 * keeps its own list of all enemies, and Strike removes a dying enemy from every list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyControl : MonoBehaviour
{
    /// <summary>
    /// Damage factor for giant enemies: an attack force of 2 deals 4 when isGiant is set.
    /// </summary>
    private const int GIANT_FORCE_MULTIPLIER = 2;

    /// <summary>
    /// Spawned once in Start above the enemy; its Animator receives the life triggers set in
    /// Strike.
    /// </summary>
    public GameObject pasekPrefab;
    /// <summary>
    /// Projectile instantiated by FinishAttack5 and pushed in the facing direction.
    /// </summary>
    public Rigidbody2D racketPrefab;
    /// <summary>
    /// Spawned where the last enemy dies, as decided in Strike.
    /// </summary>
    public GameObject keyPrefab;

    /// <summary>
    /// When set, subclass FixedUpdate skips all movement and AI; startMovement clears it.
    /// </summary>
    public bool stopped;
    public bool isGiant;

    /// <summary>
    /// Set by OnPauseGame; subclasses skip FixedUpdate entirely while it is true.
    /// </summary>
    protected bool paused;

    protected Camera cam;

    protected bool mRunning;
    protected bool mJump;
    protected bool mDied;
    protected bool mHurtFinished;
    /// <summary>
    /// False while a leap over the player or an item is in the air, and set again by ground
    /// contact. While false, the enemy keeps moving in its facing direction and does not change run
    /// state or turn toward the player.
    /// </summary>
    protected bool mJumpOverPlayerFinished;
    protected bool mGrounded;

    /// <summary>
    /// +1 faces right and -1 faces left; it multiplies run speed, projectile offset and projectile
    /// force.
    /// </summary>
    protected int mFlipState;
    /// <summary>
    /// While true, the enemy stops tracking the player and turns only at random; WaitAndSeeAgain
    /// clears it 2.4 seconds later.
    /// </summary>
    protected bool mBlind;

    protected Vector2 mSize;

    protected Animator animator;
    /// <summary>
    /// Damage taken so far; Strike clamps it to mLives.
    /// </summary>
    protected int mStrikeCounter;

    protected GameObject pasek;

    protected Rigidbody2D body;
    public float runSpeed = 5.0f;

    /// <summary>
    /// Rigidbodies of non-trigger Player colliders now inside this enemy's triggers; index 0 is the
    /// attack target.
    /// </summary>
    protected List<Rigidbody2D> playersInTrigger;
    protected List<Przedmiot> itemsInTrigger;

    protected GameObject player;
    protected Rigidbody2D playerBody;
    /// <summary>
    /// Every EnemyControl found at Start, this one included; dying enemies remove themselves from
    /// it.
    /// </summary>
    protected List<EnemyControl> allEnemies;

    /// <summary>
    /// Chance per physics step of a real attack attempt; 0.15 gives about one attempt every 6.7
    /// steps.
    /// </summary>
    public float attackFrequency = 0.15f;
    protected int mAttack1Force;
    protected int mAttack2Force;
    protected int mAttack3Force;
    protected int mAttack4Force;

    /// <summary>
    /// Damage the enemy can take; subclasses overwrite it after base Start.
    /// </summary>
    protected int mLives = 5;

    /// <summary>
    /// Set while overlapping objects tagged LeftBorder or RightBorder; FixedUpdate turns the enemy
    /// away from them.
    /// </summary>
    protected bool mTouchingLeftBorder;
    protected bool mTouchingRightBorder;

    /// <summary>
    /// Caches components and scene references and spawns the pasek object. Subclasses must call it
    /// before setting their own values, which would otherwise be replaced.
    /// </summary>
    public virtual void Start() {
        cam = FindObjectOfType<Camera> ();

        mGrounded = true;

        // Initial facing comes from the sign of the x scale, the same convention FlipLeft and
        // FlipRight keep.
        mFlipState = transform.localScale.x < 0 ? -1 : 1;

        mStrikeCounter = 0;
        mHurtFinished = true;
        mJumpOverPlayerFinished = true;

        body = GetComponent<Rigidbody2D> ();
        // Takes the size of the first non-trigger box collider, skipping the trigger colliders
        // that detect players and items.
        BoxCollider2D[] boxColliders = body.GetComponents<BoxCollider2D> ();
        for (int i = 0; i < boxColliders.Length; i++) {
            if (!boxColliders [i].isTrigger) {
                mSize = boxColliders [i].size;
                break;
            }
        }

        playersInTrigger = new List<Rigidbody2D> ();
        itemsInTrigger = new List<Przedmiot> ();

        animator = GetComponent<Animator> ();

        // Requires an object tagged Player; playerBody is read on every physics step.
        player = GameObject.FindWithTag("Player");
        playerBody = player.GetComponent<Rigidbody2D> ();

        allEnemies = new List<EnemyControl> (FindObjectsOfType<EnemyControl>());

        Vector3 position = transform.position;
        // Starts the pasek object 1.12 units up, the offset subclasses keep for non-giant enemies.
        position.y += 1.12f;
        pasek = Instantiate (pasekPrefab, position, Quaternion.identity);
        pasek.GetComponent<SpriteRenderer> ().color = new Color(0, 0.43f, 0.07f);
    }

    void Update() {
    }

    public virtual void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With runSpeed 5 and a 0.02 step,
        // the enemy moves 0.1 units per step, set directly on the position rather than through
        // velocity.
        if (mRunning || !mJumpOverPlayerFinished) {
            body.position = new Vector2 (body.position.x + mFlipState * runSpeed * Time.deltaTime, body.position.y);
        }

        // The integer Random.Range excludes its maximum, so values 6 to 49 start a run: 44 of 50
        // steps when no player is in range. A player in range always stops the run so the enemy
        // stands to fight.
        if (mJumpOverPlayerFinished) {
            if (Random.Range (0, 50) > 5 && playersInTrigger.Count == 0) {
                StartRun ();
            } else {
                StopRun ();
            }
        }

        // mJump is only queued by Jump; the vertical launch waits for a grounded step.
        if (mJump && mGrounded) {
            body.velocity = new Vector2 (0, 8);
            mJump = false;
        }

        if (Random.Range (0.0f, 1.0f) < attackFrequency) {
            Attack (false);
        }

        // The integer range is 0 to 9, so values 5 to 9 pass: half the steps try a scare when
        // canScarePlayer holds.
        if (Random.Range (0, 10) > 4.5f && canScarePlayer ()) {
            Attack (true);
        }

        // While blind and unable to attack, one step in 250 turns the enemy around, unless
        // canFlipLeft or canFlipRight refuses that side.
        if (mBlind && mJumpOverPlayerFinished && !canAttack () && Random.Range (0, 250) == 40) {
            if (isFlippedLeft() && canFlipRight()) {
                FlipRight ();
            } else if (!isFlippedLeft() && canFlipLeft()) {
                FlipLeft ();
            }
        } else if (!mBlind && mJumpOverPlayerFinished) {
            // When seeing, the enemy faces the player; inside the 0.22 band around the player it
            // keeps its facing.
            if (isToTheLeftOf (playerBody) && mFlipState != 1) {
                FlipRight ();
            } else if (isToTheRightOf (playerBody) && mFlipState != -1) {
                FlipLeft ();
            }
        }

        // Border checks come after player tracking, so they win over it in the same step.
        if (mTouchingLeftBorder && isFlippedLeft ()) {
            FlipRight ();
        }
        if(mTouchingRightBorder && !isFlippedLeft()) {
            FlipLeft ();
        }

        // A leap sets velocity (-2, 8) or (2, 8) and clears mJumpOverPlayerFinished, which freezes
        // run and turning logic until ground contact. If both sides qualify in one step, the right
        // leap overwrites the left.
        if (mGrounded) {
            if (shouldJumpLeftOverPlayer () || shouldJumpLeftOverObstacle ()) {
                body.velocity = new Vector2 (-2.0f, 8);
                mJumpOverPlayerFinished = false;
                mRunning = true;
            }
        }
        if (mGrounded) {
            if (shouldJumpRightOverPlayer () || shouldJumpRightOverObstacle ()) {
                body.velocity = new Vector2 (2.0f, 8);
                mJumpOverPlayerFinished = false;
                mRunning = true;
            }
        }

        // One step in 50 blinds a seeing enemy; the coroutine restores sight after 2.4 seconds.
        if (Random.Range (0, 50) == 20 && !mBlind) {
            mBlind = true;
            StartCoroutine (WaitAndSeeAgain ());
        }
    }

    IEnumerator WaitAndSeeAgain () {
        yield return new WaitForSeconds (2.4f);
        mBlind = false;
    }

    /// <summary>
    /// Counts only non-trigger colliders, so other objects' trigger zones are ignored; the tag
    /// routes the collider to the player list, the item list or a border flag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.isTrigger) {
            return;
        }

        if (other.tag.Equals ("Player")) {
            playersInTrigger.Add (other.attachedRigidbody);
        } else if (other.tag.Equals ("SkrzyniaBeczka")) {
            itemsInTrigger.Add (other.GetComponent<Przedmiot> ());
        } else if (other.tag.Equals ("LeftBorder")) {
            mTouchingLeftBorder = true;
        } else if (other.tag.Equals ("RightBorder")) {
            mTouchingRightBorder = true;
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter2D, so the lists and flags hold only what still overlaps.
    /// </summary>
    void OnTriggerExit2D(Collider2D other) {
        if (other.isTrigger) {
            return;
        }

        if (other.tag.Equals ("Player")) {
            playersInTrigger.Remove (other.attachedRigidbody);
        } else if (other.tag.Equals ("SkrzyniaBeczka")) {
            itemsInTrigger.Remove (other.GetComponent<Przedmiot> ());
        } else if (other.tag.Equals ("LeftBorder")) {
            mTouchingLeftBorder = false;
        } else if (other.tag.Equals ("RightBorder")) {
            mTouchingRightBorder = false;
        }
    }

    /// <summary>
    /// Ground contact ends any leap. A Racket hit adds 8 damage, which kills outright any enemy
    /// whose mLives is 8 or less.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag.Equals ("Ground")) {
            mGrounded = true;
            mJumpOverPlayerFinished = true;
        } else if (other.gameObject.tag.Equals ("Racket")) {
            Strike (8);
        }
    }

    /// <summary>
    /// Leaving the ground blocks jumps and leaps until the next ground contact.
    /// </summary>
    void OnCollisionExit2D(Collision2D other) {
        if (other.gameObject.tag.Equals ("Ground")) {
            mGrounded = false;
        }
    }

    private void StartRun() {
        mRunning = true;
        animator.SetBool ("shouldRun", true);
    }

    private void StopRun() {
        mRunning = false;
        animator.SetBool ("shouldRun", false);
    }

    /// <summary>
    /// Only queues the jump; FixedUpdate applies it on a grounded step.
    /// </summary>
    private void Jump() {
        mJump = true;
        animator.SetBool ("shouldJump", true);
    }

    private void JumpCancel() {
        mJump = false;
        animator.SetBool ("shouldJump", false);
    }

    /// <summary>
    /// Returns true only when animator layer 0 is in one of the listed states, which keeps a new
    /// attack from starting during another one. Subclasses call it first and then pick an attack.
    /// </summary>
    public virtual bool Attack (bool isScare) {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && 
            !animator.GetCurrentAnimatorStateInfo(0).IsName("Run") && 
            !animator.GetCurrentAnimatorStateInfo(0).IsName("Jump") &&
            !animator.GetCurrentAnimatorStateInfo(0).IsName("Hurt (")) { 
            return false;
        }
        return true;
    }

    /// <summary>
    /// A scare only plays the animation. A real attack checks canAttack, which ensures index 0
    /// exists, then deals damage at once. A true result from PlayerControl.Strike drops that player
    /// from the list.
    /// </summary>
    protected void Attack1(bool isScare) {
        if (isScare) {
            animator.SetTrigger ("attack1");
        } else if (canAttack ()) {
            animator.SetTrigger ("attack1");

            int force = mAttack1Force;
            if (isGiant) {
                force = GIANT_FORCE_MULTIPLIER * mAttack1Force;
            }

            bool playerDied = playersInTrigger [0].GetComponent<PlayerControl> ().Strike (force);
            if (playerDied) {
                playersInTrigger.RemoveAt (0);
            }

            playAttackSound ();
        }
    }

    /// <summary>
    /// Only sets the trigger; the damage waits for FinishAttack2.
    /// </summary>
    protected void Attack2(bool isScare) {
        if (isScare) {
            animator.SetTrigger ("attack2");
        } else if (canAttack ()) {
            animator.SetTrigger ("attack2");
        }
    }

    /// <summary>
    /// Re-checks canAttack because the player may have left range or moved behind the enemy since
    /// the trigger was set.
    /// </summary>
    public void FinishAttack2() {
        if (canAttack ()) {
            int force = mAttack2Force;
            if (isGiant) {
                force = GIANT_FORCE_MULTIPLIER * mAttack2Force;
            }

            bool playerDied = playersInTrigger [0].GetComponent<PlayerControl> ().Strike (force);
            if (playerDied) {
                playersInTrigger.RemoveAt (0);
            }

            playAttackSound ();
        }
    }

    protected void Attack3(bool isScare) {
        if (isScare) {
            animator.SetTrigger ("attack3");
        } else if (canAttack ()) {
            animator.SetTrigger ("attack3");
        }
    }

    public void FinishAttack3() {
        if (canAttack ()) {
            int force = mAttack3Force;
            if (isGiant) {
                force = GIANT_FORCE_MULTIPLIER * mAttack3Force;
            }

            bool playerDied = playersInTrigger [0].GetComponent<PlayerControl> ().Strike (force);
            if (playerDied) {
                playersInTrigger.RemoveAt (0);
            }

            playAttackSound ();
        }
    }

    protected void Attack4(bool isScare) {
        if (isScare) {
            animator.SetTrigger ("attack4");
        } else if (canAttack ()) {
            animator.SetTrigger ("attack4");
        }
    }

    public void FinishAttack4() {
        if (canAttack ()) {
            int force = mAttack4Force;
            if (isGiant) {
                force = GIANT_FORCE_MULTIPLIER * mAttack4Force;
            }

            bool playerDied = playersInTrigger [0].GetComponent<PlayerControl> ().Strike (force);
            if (playerDied) {
                playersInTrigger.RemoveAt (0);
            }

            playAttackSound ();
        }
    }

    /// <summary>
    /// Plays the animation only when no player is in melee range; the projectile is made in
    /// FinishAttack5.
    /// </summary>
    protected void Attack5() {
        if (playersInTrigger.Count == 0) {
            animator.SetTrigger ("attack5");
        }
    }

    /// <summary>
    /// Spawns the projectile 0.4 units ahead and pushes it with force 200 along x. A left-facing
    /// enemy uses -0.4 and -200.
    /// </summary>
    public void FinishAttack5() {
        Vector3 position = transform.position;
        position.x += mFlipState * 0.4f;
        Rigidbody2D rocket = Instantiate (racketPrefab, position, transform.rotation);

        rocket.AddForce (new Vector2 (mFlipState * 200, 0));
    }

    /// <summary>
    /// Negates the x scale only when it points the wrong way, so repeated calls change nothing.
    /// </summary>
    public void FlipRight() {
        mFlipState = 1;
        if (transform.localScale.x < 0) {
            transform.localScale =
                new Vector3 (-1 * transform.localScale.x, transform.localScale.y, transform.localScale.y);
        }
    }

    public void FlipLeft() {
        mFlipState = -1;
        if (transform.localScale.x > 0) {
            transform.localScale =
                new Vector3 (-1 * transform.localScale.x, transform.localScale.y, transform.localScale.y);
        }
    }

    /// <summary>
    /// Adds the force to the damage count and clamps it to mLives, then returns true only on the
    /// hit that reaches mLives.
    /// </summary>
    public bool Strike(int force) {
        mStrikeCounter += force;
        if (mStrikeCounter > mLives) {
            mStrikeCounter = mLives;
        }
        // Shows remaining life in fifths. With mLives 5 and damage 2, 5 - 10/5 gives life3.
        // Integer division with mLives 6 and damage 1 gives life5, and full damage gives life0.
        pasek.GetComponent<Animator> ().SetTrigger ("life" + (5 - (5 * mStrikeCounter / mLives)));

        if (mStrikeCounter < mLives) {
            animator.SetTrigger ("hurt");
            return false;
        }

        mDied = true;
        animator.SetTrigger ("die");

        // Removes this enemy from every other list and then its own, so spacing and blocking
        // checks stop seeing it.
        for (int i = 0; i < allEnemies.Count; i++) {
            if (allEnemies [i] != this) {
                allEnemies [i].removeEnemyFromList (this);
            }
        }

        removeEnemyFromList (this);
        Destroy (pasek);

        // Its own list is empty only after every other enemy has died, so the last one to die
        // drops the key.
        if (allEnemies.Count == 0) {
            Instantiate (keyPrefab, transform.position, Quaternion.identity);
        }

        gameObject.layer = LayerMask.NameToLayer ("ignoreOthers");

        return true;
    }

    /// <summary>
    /// Needs a player in range, a finished hurt break, no engaged enemy in between, and this enemy
    /// facing that player beyond the 0.22 band.
    /// </summary>
    public bool canAttack() {
        if (playersInTrigger.Count == 0 || !mHurtFinished || isAnyEnemyBetweenMeAndPlayer ()) {
            return false;
        }
        if (isToTheLeftOf (playersInTrigger [0]) && !isFlippedLeft ()) {
            return true;
        } else if (isToTheRightOf (playersInTrigger [0]) && isFlippedLeft ()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Holds for a player within 3.5 units but not yet in trigger range, when the enemy faces that
    /// player.
    /// </summary>
    public bool canScarePlayer() {
        if (playersInTrigger.Count > 0 || !isPlayerClose (3.5f)) {
            return false;
        }
        if (isToTheLeftOf (playerBody) && !isFlippedLeft ()) {
            return true;
        } else if (isToTheRightOf (playerBody) && isFlippedLeft ()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A shot needs the player within 20 units but out of melee range, no enemy within 20 units
    /// ahead, and the enemy facing the player.
    /// </summary>
    public bool canFireRacket() {
        if (playersInTrigger.Count > 0 || !isPlayerClose (20.0f)) {
            return false;
        }
        if (isFlippedLeft() && isAnyEnemyCloseLeftOfObject (body, 20.0f)) {
            return false;
        }
        if (!isFlippedLeft() && isAnyEnemyCloseRightOfObject (body, 20.0f)) {
            return false;
        }

        if (isToTheLeftOf (playerBody) && !isFlippedLeft ()) {
            return true;
        } else if (isToTheRightOf (playerBody) && isFlippedLeft ()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Example: an enemy at x 5 facing left with the player at 3.5 gives a difference of -1.5,
    /// inside the -2 to -0.9 window. It leaps only if no enemy is within 3 units left of the player
    /// and one is within 2 units behind.
    /// </summary>
    private bool shouldJumpLeftOverPlayer() {
        if (isFlippedLeft () && 
            playerBody.position.x - body.position.x < -0.9f && 
            playerBody.position.x - body.position.x > -2.0f && 
            !isAnyEnemyCloseLeftOfObject (playerBody, 3.0f) && 
            isAnyEnemyCloseRightOfObject(body, 2.0f)) {
            return true;
        }
        return false;
    }

    private bool shouldJumpRightOverPlayer() {
        if (!isFlippedLeft () && 
            playerBody.position.x - body.position.x > 0.9f && 
            playerBody.position.x - body.position.x < 2.0f && 
            !isAnyEnemyCloseRightOfObject (playerBody, 3.0f) && 
            isAnyEnemyCloseLeftOfObject(body, 2.0f)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Last item found by the obstacle checks.
    /// </summary>
    private Przedmiot tmpItem;

    /// <summary>
    /// Leaps only when an item is ahead and no enemy is within 3 units on its far side.
    /// </summary>
    private bool shouldJumpLeftOverObstacle() {
        tmpItem = findItemToJumpLeft ();

        return tmpItem != null && !isAnyEnemyCloseLeftOfObject (tmpItem.getBody (), 3.0f);
    }

    private bool shouldJumpRightOverObstacle() {
        tmpItem = findItemToJumpRight ();

        return tmpItem != null && !isAnyEnemyCloseRightOfObject (tmpItem.getBody (), 3.0f);
    }

    /// <summary>
    /// Returns the first undestroyed, non-null item to the left while the enemy faces left;
    /// otherwise null.
    /// </summary>
    private Przedmiot findItemToJumpLeft() {
        foreach (Przedmiot item in itemsInTrigger) {
            if (isFlippedLeft () &&
                item != null && 
                !item.isDestroyed () && 
                isToTheRightOf (item.getBody ())) {
                return item;
            }
        }

        return null;
    }

    private Przedmiot findItemToJumpRight() {
        foreach (Przedmiot item in itemsInTrigger) {
            if (!isFlippedLeft () &&
                item != null && 
                !item.isDestroyed () && 
                isToTheLeftOf (item.getBody ())) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// True for any enemy strictly left of other and under max_distance away on x; the scan
    /// includes this enemy itself.
    /// </summary>
    private bool isAnyEnemyCloseLeftOfObject(Rigidbody2D other, float max_distance) {
        foreach (EnemyControl e in allEnemies) {
            if (e.getBody ().position.x < other.position.x && 
                e.getBody ().position.x - other.position.x > -max_distance) {
                return true;
            }
        }

        return false;
    }

    private bool isAnyEnemyCloseRightOfObject(Rigidbody2D other, float max_distance) {
        foreach (EnemyControl e in allEnemies) {
            if (e.getBody ().position.x > other.position.x && 
                e.getBody ().position.x - other.position.x < max_distance) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts only enemies already holding the player in their trigger whose x lies strictly
    /// between this enemy and the player.
    /// </summary>
    private bool isAnyEnemyBetweenMeAndPlayer() {
        foreach (EnemyControl e in allEnemies) {
            if (e != this) {
                if ((e.hasPlayerInTrigger () && e.getBody ().position.x > playerBody.position.x &&
                    e.getBody ().position.x < getBody ().transform.position.x) ||
                    (e.hasPlayerInTrigger () && e.getBody ().position.x > getBody ().transform.position.x &&
                        e.getBody ().position.x < playerBody.position.x)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Refuses a left turn when this enemy is left of the player and another enemy is within 6
    /// units to its left.
    /// </summary>
    private bool canFlipLeft() {
        if (isToTheLeftOf (playerBody) && isAnyEnemyCloseLeftOfObject (body, 6.0f)) {
            return false;
        }
        return true;
    }

    private bool canFlipRight() {
        if (isToTheRightOf (playerBody) && isAnyEnemyCloseRightOfObject (body, 6.0f)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The 0.22 margin leaves a band where neither side test holds: at x 1.0 against a body at 1.1,
    /// both are false.
    /// </summary>
    public bool isToTheLeftOf(Rigidbody2D m_body) {
        return body.position.x < (m_body.position.x - 0.22f);
    }

    public bool isToTheRightOf(Rigidbody2D m_body) {
        return body.position.x > (m_body.position.x + 0.22f);
    }

    /// <summary>
    /// Compares x distance only; height is ignored.
    /// </summary>
    public bool isPlayerClose(float max_distance) {
        if (Mathf.Abs (body.position.x - playerBody.position.x) < max_distance) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// While the hurt break lasts, canAttack refuses every attack.
    /// </summary>
    public void startHurtBreak() {
        mHurtFinished = false;
    }

    public void finishHurtBreak() {
        mHurtFinished = true;
    }

    public void removeEnemyFromList(EnemyControl enemy) {
        allEnemies.Remove (enemy);
    }

    public virtual void playAttackSound() {
        cam.GetComponent<CameraScript> ().playAttackSnd ();
    }

    /// <summary>
    /// Sleep stops the rigidbody simulating until WakeUp in OnResumeGame.
    /// </summary>
    public void OnPauseGame() {
        paused = true;
        body.Sleep ();
    }

    public void OnResumeGame() {
        paused = false;
        body.WakeUp ();
    }

    public bool isFlippedLeft() {
        return mFlipState == -1;
    }

    public void startMovement() {
        stopped = false;
    }

    public Rigidbody2D getBody() {
        return body;
    }

    public bool hasPlayerInTrigger() {
        return playersInTrigger.Count > 0;
    }
}
