/*
 * Toggles menu music mute by swapping the button sprite, storing "muted" in PlayerPrefs and
 * pausing or resuming music through MenuScript. Start restores the sprite from that flag, which
 * PersistentScript resets to 0 at each launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonControl : MonoBehaviour {

	public MenuScript menuScript;

	public Sprite soundEnabled;
	public Sprite soundDisabled;

	Image buttonImage;
	bool muted;

	void Start () {
		buttonImage = GetComponent<Image>();
		muted = false;
		if(PlayerPrefs.GetInt ("muted", 0) == 1) {
			buttonImage.sprite = soundDisabled;
			muted = true;
		}
	}
	
	void Update () {
		
	}

	public void changeState() {
		if(!muted) {
			buttonImage.sprite = soundDisabled;
			muted = true;
			PlayerPrefs.SetInt("muted", 1);
			menuScript.stopMenuSound();
		} else {
			buttonImage.sprite = soundEnabled;
			muted = false;
			PlayerPrefs.SetInt("muted", 0);
			menuScript.playMenuSound();
		}
	}
}
