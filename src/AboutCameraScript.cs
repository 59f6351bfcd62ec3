using UnityEngine;

public class AboutCameraScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Only one touch registers while this screen runs.
		Input.multiTouchEnabled = false;
		// Adds the overlay that iTween camera fades draw.
		iTween.CameraFadeAdd();
	}
}
