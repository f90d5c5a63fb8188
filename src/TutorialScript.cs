/*
 * Runs a five-page tutorial panel. NextPage and PrevPage move currentPage, and goToPage shows the
 * matching page and sets the Next button's label and colour. Display plays the panel's show
 * animation and then highlights the control buttons one by one. Leaving the last page through Next
 * saves a PlayerPrefs flag, hides the panel and hands control back to cameraScript. Start must run
 * first, because it caches the Next button colour and the button images that the other methods
 * use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	public CameraScript cameraScript;

	public GameObject page1;
	public GameObject page2;
	public GameObject page3;
	public GameObject page4;
	public GameObject page5;
	public Transform prevButton, nextButton;
	private const int PAGES = 5;
	private int currentPage;
	private Color nextColor;

	private Image btnRight;
	private Image btnLeft;
	private Image btnJump;
	private Image btnClimb;
	private Image btnAttack1;
	private Image btnAttack2;
	private Image btnAttack3;
	private Image btnAttack4;


	void Start () {
		currentPage = 1;
		prevButton.gameObject.SetActive (false);
		// Kept so that page 4 can undo the green that page 5 applies.
		nextColor = nextButton.GetComponent<Image> ().color;
		this.page1.SetActive (true);
		this.page2.SetActive (false);
		this.page3.SetActive (false);
		this.page4.SetActive (false);
		this.page5.SetActive (false);

		// The buttons are looked up by path under Canvas/PanelButtons, so renaming any of these
		// objects makes Find return null here.
		Transform buttons = GameObject.Find ("Canvas/PanelButtons").transform;
		btnRight = buttons.Find ("ButtonRight").GetComponent<Image> ();
		btnLeft = buttons.Find ("ButtonLeft").GetComponent<Image> ();
		btnJump = buttons.Find ("ButtonJump").GetComponent<Image> ();
		btnAttack1 = buttons.Find ("ButtonAttack1").GetComponent<Image> ();
		btnAttack2 = buttons.Find ("ButtonAttack2").GetComponent<Image> ();
		btnAttack3 = buttons.Find ("ButtonAttack3").GetComponent<Image> ();
		btnAttack4 = buttons.Find ("ButtonAttack4").GetComponent<Image> ();
	}

	void Update () {
	}


	public void NextPage () {
		/* submitujemy tutorial */
		if (currentPage == PAGES) {
			PlayerPrefs.SetInt ("tutorial_shown", 1); //shown tutorail
			HideAndResume ();
		} 

		currentPage++;

		if (!prevButton.gameObject.activeSelf) {
			prevButton.gameObject.SetActive (true);
		}

		goToPage (currentPage);
	}

	public void PrevPage() {
		// Page 1 is the floor, and the Prev button is hidden whenever the panel returns to it.
		if (currentPage < 2) {
			return;
		}

		currentPage--;

		if (currentPage == 1) {
			prevButton.gameObject.SetActive (false);
		}

		goToPage (currentPage);
	}

	private void goToPage(int page) {
		// Each case turns exactly one page on; only page 5 turns the Next button green and labels
		// it START!, and page 4, the way back, gives it its own colour again.
		switch (currentPage) {
			case 1:
				this.page1.SetActive (true);
				this.page2.SetActive (false);
				this.page3.SetActive (false);
				this.page4.SetActive (false);
				this.page5.SetActive (false);
				nextButton.GetComponentInChildren<Text>().text = "NEXT";
				break;
			case 2:
				this.page1.SetActive (false);
				this.page2.SetActive (true);
				this.page3.SetActive (false);
				this.page4.SetActive (false);
				this.page5.SetActive (false);
				nextButton.GetComponentInChildren<Text>().text = "NEXT";
				break;
			case 3:
				this.page1.SetActive (false);
				this.page2.SetActive (false);
				this.page3.SetActive (true);
				this.page4.SetActive (false);
				this.page5.SetActive (false);
				nextButton.GetComponentInChildren<Text>().text = "NEXT";
				break;
			case 4:
				this.page1.SetActive (false);
				this.page2.SetActive (false);
				this.page3.SetActive (false);
				this.page4.SetActive (true);
				this.page5.SetActive (false);
				nextButton.GetComponent<Image> ().color = nextColor;
				nextButton.GetComponentInChildren<Text>().text = "NEXT";
				break;
			case 5:
				this.page1.SetActive (false);
				this.page2.SetActive (false);
				this.page3.SetActive (false);
				this.page4.SetActive (false);
				this.page5.SetActive (true);
				nextButton.GetComponent<Image> ().color = Color.green;
				nextButton.GetComponentInChildren<Text>().text = "START!";
				break;
		}
	}

	public void Display() {
		// Needs an Animator on this object with show and hide triggers.
		GetComponent<Animator> ().SetTrigger ("show");
		StartCoroutine (ShowInstructions ());
	}

	public void HideAndResume() {
		// Turns off Canvas/PanelShadow by name and lets cameraScript resume. NextPage calls this
		// on the final page.
		GetComponent<Animator> ().SetTrigger ("hide");
		GameObject.Find ("Canvas/PanelShadow").SetActive (false);
		cameraScript.ResumeAfterTutorial ();
	}

	IEnumerator ShowInstructions() {
		// After a one-second pause, each button is tinted red for one second and then given back
		// its saved colour, in the order right, left, jump, then the four attacks. The whole
		// sequence takes about eight seconds.
		yield return new WaitForSeconds (1.0f);

		var btnRightColor = btnRight.color;
		btnRight.color = new Color (255, 0, 0, 255);
		yield return new WaitForSeconds (1.0f);
		btnRight.color = btnRightColor;

		var btnLeftColor = btnLeft.color;
		btnLeft.color = new Color (255, 0, 0, 255);
		yield return new WaitForSeconds (1.0f);
		btnLeft.color = btnLeftColor;

		var btnJumpColor = btnJump.color;
		btnJump.color = new Color (255, 0, 0, 255);
		yield return new WaitForSeconds (1.0f);
		btnJump.color = btnJumpColor;

		// The attack buttons keep their own alpha instead of taking the fixed alpha used for the
		// buttons above.
		var a1Color = btnAttack1.color;
		btnAttack1.color = new Color (255, 0, 0, btnAttack1.color.a);
		yield return new WaitForSeconds (1.0f);
		btnAttack1.color = a1Color;

		var a2Color = btnAttack2.color;
		btnAttack2.color = new Color (255, 0, 0, btnAttack2.color.a);
		yield return new WaitForSeconds (1.0f);
		btnAttack2.color = a2Color;

		var a3Color = btnAttack3.color;
		btnAttack3.color = new Color (255, 0, 0, btnAttack3.color.a);
		yield return new WaitForSeconds (1.0f);
		btnAttack3.color = a3Color;

		var a4Color = btnAttack4.color;
		btnAttack4.color = new Color (255, 0, 0, btnAttack4.color.a);
		yield return new WaitForSeconds (1.0f);
		btnAttack4.color = a4Color;
	}
}
