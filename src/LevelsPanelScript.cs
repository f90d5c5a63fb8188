/*
 * Shows and hides the level-selection panel and switches between two pages of levels by setting
 * Animator bools on a container. On start it opens the page that holds the furthest level reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsPanelScript : MonoBehaviour {

	const int LEVELS_PER_PAGE = 15;

	public RectTransform panelsContainer;

	bool mVisible;

	void Start () {
		int levelReached = PlayerPrefs.GetInt ("level_reached", 1);
		// Pages hold 15 levels each, so level_reached 15 gives 14/15+1 = 1 and 16 gives 15/15+1 =
		// 2.
		NavigateToPage((levelReached-1)/LEVELS_PER_PAGE+1);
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

	/// <summary>
	/// Only pages 1 and 2 change the animator; any other value leaves it untouched. The two bools
	/// are always set opposite each other.
	/// </summary>
	public void NavigateToPage(int level_panel) {
		if(level_panel == 1) {
			panelsContainer.GetComponent<Animator>().SetBool("should_restore", true);
			panelsContainer.GetComponent<Animator>().SetBool("should_go_left", false);
		} else 
		if(level_panel == 2) {
			panelsContainer.GetComponent<Animator>().SetBool("should_go_left", true);
			panelsContainer.GetComponent<Animator>().SetBool("should_restore", false);
		}
	}

	public bool isVisible() {
		return mVisible;
	}

}
