/*
 * Animates a panel in and out with the "show" and "hide" triggers and tracks whether it is open,
 * so callers such as the menu's back-key handling know what to close.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPanelScript : MonoBehaviour {

	bool mVisible;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void Display() {
		GetComponent<Animator>().SetTrigger ("show");
		mVisible = true;
	}
	public void Hide() {
		GetComponent<Animator>().SetTrigger ("hide");
		mVisible = false;
	}


	public bool isVisible() {
		return mVisible;
	}

	public void ExitGame() {
		Application.Quit();
	}

}
