/*
 * A pickup that, on first touch by a non-trigger Player collider, triggers its goUp animation,
 * adds 1 coin (10 if klejnot is set), updates the coins text and plays the coin sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinScript : MonoBehaviour {

    public bool klejnot;

	private Text textCoins;
	private PlayerControl playerScript;
	private CameraScript cameraScript;
	/// <summary>
	/// Keeps a pickup from counting twice when several player colliders enter.
	/// </summary>
	private bool touched;

	// Use this for initialization
	void Start () {
	    touched = false;
		textCoins = GameObject.FindWithTag ("CoinsText").GetComponent<Text> ();
		playerScript = GameObject.FindWithTag ("Player").GetComponent<PlayerControl>();
		cameraScript = GameObject.FindWithTag ("MainCamera").GetComponent<CameraScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag.Equals("Player") && !other.isTrigger && !touched) {
			touched = true;
			this.GetComponent<Animator>().SetTrigger("goUp");

            if (klejnot)
                playerScript.addCoins(10);
            else
			    playerScript.addCoins(1);
			textCoins.text = playerScript.getCoins() + "";

			cameraScript.playCoinSnd();
		}
	}

	/// <summary>
	/// Destroys the whole GameObject; nothing in this class calls it.
	/// </summary>
	public void destroyMe() {
		Destroy (this.gameObject);
	}
}
