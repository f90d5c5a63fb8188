/*
 * Drives the main menu. Start locks or unlocks level buttons from level_reached, starts music
 * unless muted, and may show the cookies and rate prompts. Escape closes open panels one at a
 * time. Level choice either opens the shop or sets scene_to_load and switches to the loading
 * scene. Menu music state is shared with SoundButtonControl through stopMenuSound and
 * playMenuSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

	public RectTransform shopPanel;
	public RectTransform levelsPanel;
	public RectTransform exitPanel;
	public RectTransform cookiesPanel;
	public RectTransform aboutPanel;
	public RectTransform pleaseRatePanel;

	public Button[] levelButtons;
	public Sprite levelUnlocked;
	public Sprite levelLocked;

	PersistentScript persistentScript;
	AudioSource audioSource;
	bool soundPaused;

	bool aboutPanelVisible;

	void Start () {
		persistentScript = FindObjectOfType<PersistentScript>();

		int levelReached = PlayerPrefs.GetInt ("level_reached", 1);
		// Buttons are indexed from 0 while levels count from 1, so level_reached 3 unlocks buttons
		// 0, 1 and 2.
		for(int i=0; i < levelButtons.Length ; i++) {
			if(i <= levelReached-1) {
				levelButtons[i].image.sprite = levelUnlocked;
				levelButtons[i].interactable = true;
			} else {
				levelButtons[i].image.sprite = levelLocked;
				levelButtons[i].interactable = false;
			}
		}
		audioSource = GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt ("muted", 0) != 1) {
			audioSource.Play();
		}
		// Clears the global listener pause so menu audio can be heard.
		AudioListener.pause = false;

		if(PlayerPrefs.GetInt ("cookiesAccepted", 0) == 0) {
			showCookiesInfo();
		}

		// The rate prompt appears at most once per session, because the flag lives on the
		// persistent object. It never appears after rating, and only when run_counter is a
		// multiple of 4, for example on the 4th or 8th launch.
		if(persistentScript.PleaseVoteShown==false && PlayerPrefs.GetInt("rated", 0) == 0 && PlayerPrefs.GetInt("run_counter", 1) % 4 == 0) {
			pleaseRatePanel.GetComponent<ExitPanelScript>().Display();
			persistentScript.PleaseVoteShown = true;
		}
	}
	
	void Update () {

		// Each press closes only the first open panel in this order. With none open, it shows the
		// exit panel.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(aboutPanelVisible) {
				hideAboutPanel();

			} else if(pleaseRatePanel.GetComponent<ExitPanelScript>().isVisible()) { 
				pleaseRatePanel.GetComponent<ExitPanelScript>().Hide();

			} else if(shopPanel.GetComponent<ShopScript>().isVisible()) {
				shopPanel.GetComponent<ShopScript>().Hide();
			} else if(levelsPanel.GetComponent<LevelsPanelScript>().isVisible()) {
				levelsPanel.GetComponent<LevelsPanelScript>().Hide();
			} else if(exitPanel.GetComponent<ExitPanelScript>().isVisible()) {
				exitPanel.GetComponent<ExitPanelScript>().Hide();
			} else {
				displayExitWindow();
			}
		}
	}

	public void UnlockLevelButtons() {
		// Sets the coin total to exactly 30 and unlocks every level button, whatever level_reached
		// holds.
		PlayerPrefs.SetInt ("coins", 30);
		for(int i=0; i < levelButtons.Length ; i++) {
			levelButtons[i].image.sprite = levelUnlocked;
			levelButtons[i].interactable = true;
		}
	}

	void displayExitWindow() {
		exitPanel.GetComponent<ExitPanelScript>().Display();
	}

	public void LoadLevelWithShop(string selected_level) {
		PlayerPrefs.SetString("selected_level", selected_level);
		// With at least 5 coins, the cheapest shop price, the shop opens before the level.
		// Otherwise the level loads directly as scene number level+1, for example "3" loads scene
		// 4. int.Parse throws if the string is not a number.
		if(PlayerPrefs.GetInt("coins", 0) >= 5) {
			levelsPanel.GetComponent<LevelsPanelScript>().Hide();
			shopPanel.GetComponent<ShopScript>().Display(false);
		} else {
			PlayerPrefs.SetInt ("scene_to_load", int.Parse(selected_level)+1);
			Application.LoadLevel ("loadingScene");
		}
	}

	public void stopMenuSound() {
		// soundPaused records the pause so playMenuSound resumes from the same point instead of
		// restarting.
		if(audioSource.isPlaying) {
			audioSource.Pause();
			soundPaused = true;
		}
	}
	
	public void playMenuSound() {
		if(soundPaused) {
			audioSource.UnPause();
		} else {
			audioSource.Play();
		}
	}

	void showCookiesInfo() {
		cookiesPanel.GetComponent<Animator>().SetTrigger("show");
	}
	
	public void acceptCookiesInfo() {
		PlayerPrefs.SetInt("cookiesAccepted", 1);
		cookiesPanel.GetComponent<Animator>().SetTrigger("hide");
		// Saves immediately so the acceptance is written to storage at once rather than waiting
		// for a later save.
		PlayerPrefs.Save ();
	}

	public void showMoreAboutCookies() {
		Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
	}
	
	public void showAboutPanel() {
		aboutPanel.GetComponent<Animator>().SetTrigger("show");
		aboutPanelVisible = true;
	}

	public void hideAboutPanel() {
		aboutPanel.GetComponent<Animator>().SetTrigger("hide");
		aboutPanelVisible = false;
	}

	public void navigateToAppMarketPage() {
		PlayerPrefs.SetInt("rated", 1);
		// Rating marks the prompt as done and grants 3 extra lives before the store page opens.
		PlayerPrefs.SetInt("life", PlayerPrefs.GetInt("life", 0) + 3);
		PlayerPrefs.Save ();
		string url = "https://play.google.com/store/apps/details?id=com.darekapps.stickmaninvasion" ;
		url = "market://details?id=com.darekapps.stickmaninvasion";
		pleaseRatePanel.GetComponent<ExitPanelScript>().Hide();
		Application.OpenURL (url);
	}

	public void navigateToMarket() {
		string url = "https://play.google.com/store/search?q=pub:SolvoliaK" ;
		url = "market://search?q=pub:SolvoliaK";
		Application.OpenURL (url);
	}

	public void navigateToGalnorelFacebook() {
		Application.OpenURL ("https://www.facebook.com/privireldev/");
	}

	public void Exit() {
		Application.Quit();
	}
}
