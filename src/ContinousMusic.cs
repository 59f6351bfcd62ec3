using UnityEngine;

/// <summary>
/// Background music that scenes turn down or up through SetAudioVolumeLevel.
/// </summary>
public class ContinousMusic : MonoBehaviour
{
	public void SetAudioVolumeLevel(float level)
	{
		Debug.Log("Music volume " + level);
		audio.volume = level;
	}
}
