/*
 * A Unity component whose Start, Update and OnGUI callbacks have empty bodies.
 */
using UnityEngine;

public class FPSCounter: MonoBehaviour
{
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	void OnGUI()
	{

	}
}
