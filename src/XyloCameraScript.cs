using UnityEngine;

/// <summary>
/// Xylophone camera script.
/// </summary>

public class XyloCameraScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Needs a "ContinousMusic" object in the scene, or Find returns null and this throws.
		GameObject continousMusic = GameObject.Find("ContinousMusic");
		
		ContinousMusic continousMusicScript = continousMusic.GetComponent<ContinousMusic>();
		
		// Nearly mutes background music in this scene.
		continousMusicScript.SetAudioVolumeLevel(0.005f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
