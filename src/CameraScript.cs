/*
 * Keeps the main camera on the player horizontally, within the border transforms, and turns
 * keyboard input into PlayerControl calls. It plays one-shot sounds and vibration unless the
 * PlayerPrefs mute flags read in Start are set. It pauses and resumes the scene by sending
 * OnPauseGame or OnResumeGame to every active GameObject. At the end of a level it shows the
 * level-complete or game-over panel, hides the HUD and shows the banner. Restart and next level
 * either open the shop when at least 5 coins are saved, or store a build index in "scene_to_load"
 * and switch to "loadingScene".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour {

	/// <summary>
	/// The current level number is taken as Application.loadedLevel - 1, so the last level sits at
	/// build index 31.
	/// </summary>
	public const int LEVELS_COUNT = 30;

	public GameObject player;
	/// <summary>
	/// When this is false, Update leaves the camera x alone and mMovementStopped keeps its last
	/// value.
	/// </summary>
	public bool followX = true;

	public AudioClip attackSnd, coinSnd, burstSnd, powerupSnd, finishSnd, skrzyniaDestroySnd;
	public Transform leftBorder, rightBorder;

	/// <summary>
	/// Each panel is found by tag in Start and shown or hidden through Animator triggers.
	/// </summary>
	private RectTransform levelCompletePanel, gameOverPanel, shopPanel, pausePanel;

	private PersistentScript persistentScript;
	/// <summary>
	/// mGamePaused is flipped by Escape. While mTutorialPause is set, Escape cannot toggle pause.
	/// </summary>
	private bool mGamePaused, mTutorialPause;
	private AudioSource audioSource;
	/// <summary>
	/// mButtonsOffset loosens only the left-border test, so the camera keeps following until its
	/// left edge is up to 8 units past leftBorder.
	/// </summary>
	private float diff_y, mButtonsOffset = 8f;
	private PlayerControl playerControl;
	private bool soundMuted, vibrationsMuted;
	private const float UP_LIMIT = 8f;
	/// <summary>
	/// Measured once in Start, so a later change to the camera's size or aspect does not update
	/// mWidth.
	/// </summary>
	private Bounds mBounds;
	private float mWidth;
	/// <summary>
	/// Set when either border test fails and following stops. ConstantMove reads it each
	/// LateUpdate.
	/// </summary>
	private bool mMovementStopped;

	void Start () {
		// Pause sets this static flag to true; clearing it here lets a newly loaded scene start
		// with audio playing.
		AudioListener.pause = false;

		// At least two AudioSource components are required. The first is started here unless
		// muted, and the second plays every one-shot effect.
		AudioSource[] sources = GetComponents<AudioSource>();
		audioSource = sources[1];
		audioSource.volume = 0.8f;

		playerControl = player.GetComponent<PlayerControl>();
		// Only a stored value of 1 mutes; any other value leaves sound on.
		if(PlayerPrefs.GetInt("muted", 0) == 1) {
			soundMuted = true;
		}
		else
		{
			soundMuted = false;
			sources[0].Play();
		}

		if(PlayerPrefs.GetInt("vibr_muted", 0) == 1) {
			vibrationsMuted = true;
		}
		else {
			vibrationsMuted = false;
		}

		// Forces leftBorder to x = -17.5 whatever its scene position, keeping its y and z.
		leftBorder.transform.position = new Vector3(-17.5F, leftBorder.transform.position.y, leftBorder.transform.position.z);

		mBounds = PositionCameraAnchor.OrthographicBounds(this.GetComponent<Camera>());
		mWidth = mBounds.max.x - mBounds.min.x;

		// May be null; every later use checks for that first.
		persistentScript = FindObjectOfType<PersistentScript>();
		if (persistentScript != null) {
			persistentScript.Banner.Hide();
		}

		levelCompletePanel = GameObject.FindGameObjectWithTag ("PanelComplete").GetComponent<RectTransform>();
		pausePanel = GameObject.FindGameObjectWithTag ("PanelPause").GetComponent<RectTransform>();
		gameOverPanel = GameObject.FindGameObjectWithTag ("PanelGameover").GetComponent<RectTransform>();
		shopPanel = GameObject.FindGameObjectWithTag ("PanelShop").GetComponent<RectTransform> ();
		// These sizes override whatever the scene set on the panels.
		levelCompletePanel.sizeDelta = new Vector2 (550, 320);
		gameOverPanel.sizeDelta = new Vector2 (550, 320);
		shopPanel.sizeDelta = new Vector2 (570, 360);
		// The tutorial runs only in "scene1" and only while "tutorial_shown" is 0; otherwise the
		// shadow panel is switched off.
		if(Application.loadedLevelName.Equals("scene1")) {
			if(PlayerPrefs.GetInt("tutorial_shown", 0) == 0) {
				StartCoroutine(ShowTutorial());
			}
			else {
				GameObject.Find("Canvas/PanelShadow").SetActive(false);
			}
		}
	}

	void Update () {
		diff_y = player.transform.position.y - transform.position.y;

		if(followX) {
			// Example with mWidth 20 and leftBorder at -17.5: the camera follows while player x >
			// -15.5 and player x + 10 < rightBorder x.
			if((player.transform.position.x - mWidth/2 + mButtonsOffset > leftBorder.transform.position.x)
				&& (player.transform.position.x + mWidth/2 < rightBorder.transform.position.x)) {
				// Only x changes; the camera's y and z stay where they are.
				transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
				mMovementStopped = false;
			}
			else {
				mMovementStopped = true;
			}
		}

		// The shop takes priority: Escape closes it first, and toggles pause only when the shop is
		// closed and no tutorial is up.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(shopPanel.GetComponent<ShopScript>().isVisible()) {
				shopPanel.GetComponent<ShopScript>().Hide();
			}
			else if(!mTutorialPause) {
				if(mGamePaused)
					Resume();
				else
					Pause();
			}
		}
		
		// Input is read even while mGamePaused is true. A press starts running and the release
		// stops it.
		if (Input.GetKeyDown ("right")) {
			playerControl.SetRunRight(true);
		} else if (Input.GetKeyUp ("right")) {
			playerControl.SetRunRight(false);
		}
		
		if (Input.GetKeyDown ("left")) {
			playerControl.SetRunLeft(true);
		} else if (Input.GetKeyUp ("left")) {
			playerControl.SetRunLeft(false);
		}

		// For up and Space, a press starts the action and the release cancels it.
		if (Input.GetKeyDown ("up")) {
			playerControl.Climb ();
		} else if (Input.GetKeyUp ("up")) {
			playerControl.ClimbCancel ();
		}
		
		if (Input.GetKeyDown (KeyCode.Space)) {
			playerControl.Jump ();
		} else if (Input.GetKeyUp (KeyCode.Space)) {
			playerControl.JumpCancel ();
		}
		
		// Each attack key fires once per press, not while held.
		if (Input.GetKeyDown (KeyCode.Z)) {
			playerControl.Attack1 ();
		}
		if (Input.GetKeyDown (KeyCode.X)) {
			playerControl.Attack2 ();
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			playerControl.Attack3 ();
		}
		if (Input.GetKeyDown (KeyCode.V)) {
			playerControl.Attack4 ();
		}
		if (Input.GetKeyDown (KeyCode.R)) {
			playerControl.Attack5 ();
		}
		if (Input.GetKeyDown (KeyCode.B)) {
			playerControl.AttackBomb ();
		}
	}

	/// <summary>
	/// Waits 0.4 s of scaled time, then pauses by broadcast without the pause panel, shows the
	/// tutorial and tints the shadow to 30% black.
	/// </summary>
	private IEnumerator ShowTutorial() {
		yield return new WaitForSeconds(0.4F);
		PauseForTutorial();
		GameObject.Find("Canvas/TutorialPanel").GetComponent<TutorialScript>().Display();
		GameObject.Find("Canvas/PanelShadow").GetComponent<Image>().color = new Color(0,0,0,0.3F);
	}

	/// <summary>
	/// Each play method returns silently when soundMuted is set. PlayOneShot lets effects overlap
	/// on the second source.
	/// </summary>
	public void playAttackSnd() {
		if(!soundMuted) {
			audioSource.PlayOneShot(attackSnd);
		}
	}
	
	public void playCoinSnd() {
		if(!soundMuted) {
			audioSource.PlayOneShot(coinSnd);
		}
	}
	
	public void playBurstSound() {
		if(!soundMuted) {
			audioSource.PlayOneShot(burstSnd);
		}
	}

	public void playSkrzyniaSound() {
		if(!soundMuted) {
			audioSource.PlayOneShot(skrzyniaDestroySnd);
		}
	}
	
	public void playPowerupSnd() {
		if(!soundMuted) {
			audioSource.PlayOneShot(powerupSnd);
		}
	}
	
	public void playFinishSound() {
		if(!soundMuted) {
			// Resets the effect source to the same 0.8 volume that Start sets before playing the
			// finish clip.
			audioSource.volume = 0.8F;
			audioSource.PlayOneShot(finishSnd);
		}
	}

	public void vibrateDevice() {
		if(!vibrationsMuted) {
			Handheld.Vibrate();
		}
	}
	
	/// <summary>
	/// "level_reached" advances only when it equals the current level. Example: at build index 4
	/// the level is 3, so a stored 3 becomes 4, while a stored 5 is left as is.
	/// </summary>
	public void displayLevelCompleteWindow() {
		if(PlayerPrefs.GetInt("level_reached", 1) == Application.loadedLevel - 1) {
			PlayerPrefs.SetInt("level_reached", Application.loadedLevel - 1 + 1);
		}
		// On level 30 the Next button is switched off.
		if(Application.loadedLevel - 1 == LEVELS_COUNT) {
			GameObject.Find("Canvas/LevelCompletePanel/ButtonNext").SetActive(false);
		}
		levelCompletePanel.GetComponent<Animator>().SetTrigger("show");
		resetBoughtItems();
		
		// Adds the coins collected in this run to the saved total, and Save writes PlayerPrefs to
		// disk.
		int coins = PlayerPrefs.GetInt("coins", 0);
		PlayerPrefs.SetInt("coins", coins + playerControl.getCoins());
		PlayerPrefs.Save();

		hideObjectsUnderBanner();
		if (persistentScript != null && persistentScript.Banner != null) {
			persistentScript.Banner.Show();
		}
	}
	
	/// <summary>
	/// Unlike level completion, this does not add the collected coins to the saved total.
	/// </summary>
	public void displayGameOverWindow() {
		gameOverPanel.GetComponent<Animator> ().SetTrigger ("show");
		resetBoughtItems ();

		hideObjectsUnderBanner();
		if (persistentScript != null && persistentScript.Banner != null) {
			persistentScript.Banner.Show();
		}
	}

	/// <summary>
	/// GameObject.Find returns null for missing or inactive objects, and those are skipped.
	/// </summary>
	private void hideObjectsUnderBanner() {
		System.Collections.Generic.List<GameObject> objs = new System.Collections.Generic.List<GameObject>(11);
		objs.Add( GameObject.Find("HUD") );
		objs.Add( GameObject.Find("Canvas/PanelButtons/ButtonPause") );
		objs.Add( GameObject.Find("Canvas/CoinImg") );
		objs.Add( GameObject.Find("Canvas/CoinsText") );
		objs.Add( GameObject.Find("Canvas/RacketImg") );
		objs.Add( GameObject.Find("Canvas/RacketsText") );
		objs.Add( GameObject.Find("Canvas/KeyImg") );
		objs.Add( GameObject.Find("Canvas/LifeImg") );
		objs.Add( GameObject.Find("Canvas/ExtraLivesText") );
		objs.Add( GameObject.Find("Canvas/BombImg") );
		objs.Add( GameObject.Find("Canvas/BombsText") );
		foreach(GameObject obj in objs) {
			if(obj != null) {
				obj.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Sets the "life", "racket" and "bomb" counts to 0. Only displayLevelCompleteWindow calls Save
	/// after this.
	/// </summary>
	public void resetBoughtItems() {
		PlayerPrefs.SetInt("life", 0);
		PlayerPrefs.SetInt("racket", 0);
		PlayerPrefs.SetInt("bomb", 0);
	}
	
	/// <summary>
	/// Build index 0 is stored for the loading scene.
	/// </summary>
	public void LoadMenuScene() {
		PlayerPrefs.SetInt("scene_to_load", 0);
		Application.LoadLevel("loadingScene");
	}

	/// <summary>
	/// With at least 5 saved coins, the banner is hidden and the shop opens with true instead of
	/// reloading. Otherwise the current build index is stored.
	/// </summary>
	public void LoadLevelAgain() {
		if(PlayerPrefs.GetInt("coins", 0) >= 5) {
			if (persistentScript != null && persistentScript.Banner != null) {
				persistentScript.Banner.Hide();
			}
			shopPanel.GetComponent<ShopScript>().Display( true );
		}
		else {
			PlayerPrefs.SetInt("scene_to_load", Application.loadedLevel);
			Application.LoadLevel("loadingScene");
		}
	}
	
	/// <summary>
	/// Same as LoadLevelAgain, but the shop gets false and the fallback stores the next build
	/// index.
	/// </summary>
	public void LoadNextLevel() {
		if(PlayerPrefs.GetInt("coins", 0) >= 5) {
			if (persistentScript != null && persistentScript.Banner != null) {
				persistentScript.Banner.Hide();
			}
			shopPanel.GetComponent<ShopScript>().Display( false );
		}
		else {
			PlayerPrefs.SetInt("scene_to_load", Application.loadedLevel + 1);
			Application.LoadLevel("loadingScene");
		}
	}

	/// <summary>
	/// DontRequireReceiver skips objects without a handler. FindObjectsOfType returns only active
	/// objects, so inactive ones are not told.
	/// </summary>
	public void Pause() {
		mGamePaused = true;
		var gameObjects = FindObjectsOfType (typeof(GameObject));
		foreach (GameObject gObject in gameObjects) {
			gObject.SendMessage ("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
		pausePanel.GetComponent<Animator>().SetTrigger("show");
		// Pauses all audio globally; Resume and the next scene's Start clear it.
		AudioListener.pause = true;
	}
	
	/// <summary>
	/// Pauses like Pause but shows no panel and leaves audio playing. Setting mTutorialPause blocks
	/// Escape until ResumeAfterTutorial.
	/// </summary>
	private void PauseForTutorial() {
		mGamePaused = true;
		mTutorialPause = true;
		var gameObjects = FindObjectsOfType (typeof(GameObject));
		foreach (GameObject gObject in gameObjects) {
			gObject.SendMessage ("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Clears both flags and resumes every active object, without touching the pause panel or
	/// audio.
	/// </summary>
	public void ResumeAfterTutorial() {
		mGamePaused = false;
		mTutorialPause = false;
		var gameObjects = FindObjectsOfType (typeof(GameObject));
		foreach (GameObject gObject in gameObjects) {
			gObject.SendMessage ("OnResumeGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Resume() {
		mGamePaused = false;
		var gameObjects = FindObjectsOfType (typeof(GameObject));
		foreach (GameObject gObject in gameObjects) {
			gObject.SendMessage ("OnResumeGame", SendMessageOptions.DontRequireReceiver);
		}
		pausePanel.GetComponent<Animator>().SetTrigger("hide");
		AudioListener.pause = false;
	}

	public bool isMovementStopped() {
		return mMovementStopped;
	}

	public bool isGamePaused() {
		return mGamePaused;
	}
}
