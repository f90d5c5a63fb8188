/*
 * When a box-collider object enters this trigger, it is shifted numOfPanels widths, to the right
 * if leftSide is set and to the left otherwise, forming a looping strip.
 */
using UnityEngine;


public class CloudLooper : MonoBehaviour {

	private int side;

	public int numOfPanels = 2;
	public bool leftSide = true;
	private float overlap = 0.01f;

	// Use this for initialization
	void Start () {
		side = leftSide ? 1 : -1;
	}

	void OnTriggerEnter2D(Collider2D collider){
		float groundHorizontalLength = ((BoxCollider2D)collider).size.x;
		Vector3 newP = collider.transform.position;
		// Example: width 10, scale 1 and 2 panels move it 19.98 units.
		newP.x += side * numOfPanels * (groundHorizontalLength - overlap) * collider.transform.localScale.x;
		collider.transform.position = newP;

	}
}
