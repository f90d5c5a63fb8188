/*
 * Toggles vibration by swapping the button sprite and storing "vibr_muted" in PlayerPrefs, which
 * Start reads back. Turning vibration back on triggers one Handheld.Vibrate call.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrationsButtonControl : MonoBehaviour {

	public Sprite vibrationsEnabled;
	public Sprite vibrationsDisabled;

	Image buttonImage;
	bool mDisabled;

	void Start () {
		buttonImage = GetComponent<Image>();
		mDisabled = false;
		if(PlayerPrefs.GetInt ("vibr_muted", 0) == 1) {
			buttonImage.sprite = vibrationsDisabled;
			mDisabled = true;
		}
	}
	
	void Update () {
		
	}

	public void changeState() {
		if(!mDisabled) {
			buttonImage.sprite = vibrationsDisabled;
			mDisabled = true;
			PlayerPrefs.SetInt("vibr_muted", 1);
		} else {
			buttonImage.sprite = vibrationsEnabled;
			mDisabled = false;
			PlayerPrefs.SetInt("vibr_muted", 0);
			Handheld.Vibrate();
		}
	}
}
