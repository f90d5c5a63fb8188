/*
 * Eases the camera toward the position that puts the target at the viewport centre, using
 * SmoothDamp with roughly dampTime seconds of lag. The velocity field carries SmoothDamp's state
 * between frames.
 */
using UnityEngine;

public class SmoothFollowCamera : MonoBehaviour {

	public Transform target;
	private Camera camera;
	public float dampTime = .15f;
	private Vector3 velocity = Vector3.zero;

	private void Start() {
		camera = GetComponent<Camera> ();
	}
	void Update () {
		if (target) {
			Vector3 point = camera.WorldToViewportPoint(target.position);
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z)); 
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
