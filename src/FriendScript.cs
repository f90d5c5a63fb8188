/*
 * Forwards two callbacks to the assigned camera's CameraScript: jump start plays the finish sound,
 * and jump end shows the level-complete window.
 */
using UnityEngine;

public class FriendScript : MonoBehaviour {
    public Camera cam;

    void Start () {
    
    }

    void Update () {
    
    }

    public void OnJumpStarted() {
        cam.GetComponent<CameraScript>().playFinishSound();
    }

    public void OnJumpFinished() {
        cam.GetComponent<CameraScript>().displayLevelCompleteWindow();
    }
}
