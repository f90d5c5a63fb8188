/*
 * Shop panel for buying lives, rackets and bombs with coins, all stored in PlayerPrefs. Display
 * rereads the counts and coins and enables only affordable buttons. Each purchase increments a
 * count, deducts its price and refreshes the buttons. Finally, a level is loaded through
 * loadingScene, chosen either from the menu's selected_level or from the current scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour {

	public Text textShopCoins;
	public Button buttonLife;
	public Button buttonRacket;
	public Button buttonBomb;

	public Text textAmount1;
	public Text textAmount2;
	public Text textAmount3;

	bool mPlayAgain;
	bool mVisible;

	void Start () {
		textShopCoins.text = (PlayerPrefs.GetInt("coins", 0)).ToString();
		mPlayAgain = false;
		mVisible = false;
	}

	void Update () {
		
	}

	/// <summary>
	/// The balance is not checked here; refreshButtons disables any button whose price exceeds the
	/// coins. Prices are 5, 10 and 15.
	/// </summary>
	public void buyLife() {
		int count = PlayerPrefs.GetInt("life", 0) ;
		count++;
		PlayerPrefs.SetInt("life", count);
		textAmount1.text = "x"+count;
		spendMoney(5);
		refreshButtons();
	}

	public void buyRacket() {
		int count = PlayerPrefs.GetInt("racket", 0) ;
		count++;
		PlayerPrefs.SetInt("racket", count);
		textAmount2.text = "x"+count;
		spendMoney(10);
		refreshButtons();
	}

	public void buyBomb() {
		int count = PlayerPrefs.GetInt("bomb", 0) ;
		count++;
		PlayerPrefs.SetInt("bomb", count);
		textAmount3.text = "x"+count;
		spendMoney(15);
		refreshButtons();
	}

	/// <summary>
	/// The stored total and the label are updated together, so 12 coins minus 5 leaves 7 in both.
	/// </summary>
	void spendMoney(int amount) {
		int coins = PlayerPrefs.GetInt("coins", 0);
		coins = coins - amount;
		PlayerPrefs.SetInt("coins", coins);
		textShopCoins.text = ""+coins;
	}

	public void LoadSelectedLevel() {
		string level_to_load = PlayerPrefs.GetString("selected_level", "1");
		// Scene index is the level number plus 1, the same mapping MenuScript uses.
		PlayerPrefs.SetInt ("scene_to_load", int.Parse(level_to_load)+1);
		Application.LoadLevel ("loadingScene");
	}

	public void LoadLevel() {
		// Replay reloads the current scene index, otherwise the next index is loaded, both through
		// loadingScene.
		if(mPlayAgain) {
			PlayerPrefs.SetInt ("scene_to_load", Application.loadedLevel);
			Application.LoadLevel ("loadingScene");
		} else {
			PlayerPrefs.SetInt ("scene_to_load", Application.loadedLevel+1);
			Application.LoadLevel ("loadingScene");
		}
	}

	/// <summary>
	/// isPlayAgain decides which scene LoadLevel opens later. Everything shown is reread from
	/// PlayerPrefs on each display.
	/// </summary>
	public void Display(bool isPlayAgain) {
		mPlayAgain = isPlayAgain;
		textShopCoins.text = (PlayerPrefs.GetInt("coins", 0)).ToString();
		refreshButtons();
		textAmount1.text = "x"+PlayerPrefs.GetInt("life",0);
		textAmount2.text = "x"+PlayerPrefs.GetInt("racket",0);
		textAmount3.text = "x"+PlayerPrefs.GetInt("bomb",0);
		GetComponent<Animator>().SetTrigger("show");
		mVisible = true;
	}

	public void Hide() {
		GetComponent<Animator>().SetTrigger("hide");
		mVisible = false;
	}

	private void refreshButtons() {
		int moneyAmount = PlayerPrefs.GetInt("coins", 0);
		// Thresholds match the prices charged, so 12 coins enables life and racket but not bomb.
		if(moneyAmount >= 5 ) {
			buttonLife.interactable = true;
		} else {
			buttonLife.interactable = false;
		}
		if(moneyAmount >= 10 ) {
			buttonRacket.interactable = true;
		} else {
			buttonRacket.interactable = false;
		}
		if(moneyAmount >= 15 ) {
			buttonBomb.interactable = true;
		} else {
			buttonBomb.interactable = false;
		}
	}

	public bool isVisible() {
		return mVisible;
	}

}
