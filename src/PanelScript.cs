/*
 * Forwards pause and end-of-level panel buttons to the CameraScript on the object tagged
 * MainCamera, found once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelScript : MonoBehaviour {

	private CameraScript camScript;
	
	void Start () {
		camScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>();
	}
	
	void Update () {
		
	}

	public void ResumeGame() {
		camScript.Resume();
	}
	
	public void GoToMenu() {
		camScript.LoadMenuScene();
	}

	public void NextLevel() {
		camScript.LoadNextLevel();
	}
	
	public void PlayAgain() {
		camScript.LoadLevelAgain();
	}
}
