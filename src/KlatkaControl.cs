/*
 * Opens a cage: Start finds the children named pokrywa and klodka. Open plays klodka's opening
 * animation, throws pokrywa upward and triggers the friend's jump.
 */
using UnityEngine;

public class KlatkaControl : MonoBehaviour {
    public GameObject friend;

    private Transform pokrywa;
    private Transform klodka;

	// Use this for initialization
	void Start () {
        // Lookups use exact child names; Open needs both children and a Rigidbody2D on pokrywa.
        pokrywa = transform.Find("pokrywa");
        klodka = transform.Find("klodka");
    }

    // Update is called once per frame
    void Update () {
    
    }

    public void Open() {
        klodka.GetComponent<Animator>().SetTrigger("openTrigger");
        // An upward impulse of 20 is applied at once, not as a force spread over time.
        pokrywa.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 20), ForceMode2D.Impulse);

        friend.GetComponent<Animator>().SetTrigger("jump");
    }
}
