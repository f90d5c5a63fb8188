/*
 * Reads the target scene index from PlayerPrefs, counts loads of scenes 2 and above, hides the
 * banner, waits briefly, shows a ready interstitial on every fourth such load, then loads the
 * scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScript : MonoBehaviour {

	int sceneToLoad;

	PersistentScript persistentScript;

	void Start () {
		persistentScript = FindObjectOfType<PersistentScript>();
		sceneToLoad = PlayerPrefs.GetInt ("scene_to_load", 0);
		if(sceneToLoad >= 2) {
			persistentScript.LoadCounter++;
		}
		StartCoroutine (waitAndLoad());
	}
	
	void Update () {
		
	}

	public IEnumerator waitAndLoad() {
		if(persistentScript.Banner != null) {
			persistentScript.Banner.Hide();
		}

		yield return new WaitForSeconds(0.7f);
		if(sceneToLoad >= 2 && persistentScript != null) {
			// LoadCounter was already incremented in Start, so the 4th, 8th, 12th level load shows
			// the ad.
			if( persistentScript.LoadCounter % 4 == 0 ) {
				if(persistentScript.Interstitial!=null && persistentScript.Interstitial.IsLoaded()) {
					persistentScript.Interstitial.Show();
				}
			} 
		}
		AsyncOperation asyn = Application.LoadLevelAsync(sceneToLoad);
		yield return asyn;

	}


}
