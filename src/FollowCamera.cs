/*
 * Keeps this object at a fixed offset from the camera on x and y, leaving z unchanged.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

	private Camera cam;  
	private float diff_x;
	private float diff_y;  

	void Start () {
		cam = FindObjectOfType<Camera>();
	}

	void Update () {
        // Records the offset before any LateUpdate camera movement this frame.
        diff_x = cam.transform.position.x - transform.position.x;
        diff_y = cam.transform.position.y - transform.position.y;
	}

	void LateUpdate() {
        // Reapplies that offset, so camera movement after Update carries this object along.
        transform.position = new Vector3 (cam.transform.position.x - diff_x, cam.transform.position.y - diff_y, transform.position.z);
	}
}
