/*
 * Once at start, places this object at a fixed offset from the top-left corner of an orthographic
 * camera's view.
 */
using UnityEngine;

public class PositionCameraAnchor : MonoBehaviour {
	public Camera cam;
	public bool topLeft = true;
	public float offsetX = 2;
	public float offsetY = -1;

	// Use this for initialization
	void Start () {
		if (topLeft) {
			float leftmostX = OrthographicBounds (cam).min.x + offsetX;
			float topY = OrthographicBounds (cam).max.y + offsetY;
			transform.position = new Vector3 (leftmostX, topY, transform.position.z);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Width is height times the screen aspect. For example, orthographicSize 5 on a 1920×1080
	/// screen gives a 10 by about 17.8 box centered on the camera.
	/// </summary>
	public static Bounds OrthographicBounds(Camera camera) {
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(
			camera.transform.position,
			new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		return bounds;
	}
}
