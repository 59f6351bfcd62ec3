using UnityEngine;

/// <summary>
/// Plays its sound once when the projectile is created.
/// </summary>
public class CannonballScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
