/*
 * Runs the intro menu. A coroutine reads touches each frame through TouchSystem, with mouse clicks
 * counted as touches, and when a touch begins on one of six selector objects it fades the camera
 * out over two seconds and loads the matching scene. Between selections it spins three showcase
 * objects, looked up by name, every frame.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Intro2CameraScript : MonoBehaviour
{
	public float RotateSpeedDegreesPerSec = 90f;

	TouchSystem touchSystem = new TouchSystem();

	// Use this for initialization
	void Start ()
	{
		Input.multiTouchEnabled = false;

		// Creates the fade overlay that every later CameraFadeTo call animates, so it must run
		// before any selection.
		iTween.CameraFadeAdd();
		
		// MyUpdate is a coroutine rather than Update so it can wait out a fade before loading.
		StartCoroutine( MyUpdate() );     
	}
	
	IEnumerator MyUpdate()
	{    		
		while (true) 
		{
			touchSystem.CaptureTouchInputLoop(camera);			
			// Adding the mouse as a touch lets desktop clicks select the same objects.
			touchSystem.AddMouseTouch(camera);	
			
			foreach (TouchSystem.TouchData tdata in touchSystem.touchdata.Values) 
			{
				if (tdata.currentphase == TouchPhase.Began) 
				{
					// Lower-casing makes the name checks below case-insensitive; a touch on
					// nothing gives an empty name, which matches no branch.
					var touchitname = (tdata.currentGameobject != null) ? tdata.currentGameobject.name.ToLower() : string.Empty;
					if (touchitname != string.Empty) 
					{
						Debug.Log(touchitname);
					}
					
					if (touchitname == "blockselectprefab1") {
						iTween.CameraFadeTo(1,2);
						// This wait suspends the whole loop mid-foreach, so nothing rotates and no
						// input is read during the fade.
						yield return new WaitForSeconds(2);
	                    Application.LoadLevel("piggybank");
	                }
					else if (touchitname == "blockselectprefab2")					{
						// Waits for FadeToLevel to finish, giving the same fade-and-load as the
						// other branches.
						yield return StartCoroutine(FadeToLevel("train"));
					}
					else if (touchitname == "blockselectprefab3") {
						iTween.CameraFadeTo(1,2);
						yield return new WaitForSeconds(2);
	                    Application.LoadLevel("blocks");
	                }
		            else if (touchitname == "blockselectprefab4") {	
		               	iTween.CameraFadeTo(1,2);
						yield return new WaitForSeconds(2);
		                Application.LoadLevel("blocks2");
		            }
					else if (touchitname == "blockselectprefab5") {
						iTween.CameraFadeTo(1,2);
						yield return new WaitForSeconds(2);
	                    Application.LoadLevel("dominoes");
	                }
		            else if (touchitname == "blockselectprefab6") {					
		                iTween.CameraFadeTo(1,2);
						yield return new WaitForSeconds(2);
		                Application.LoadLevel("piano");
		            }
				}
			}
			
			// These objects must exist in the scene, because they are found by name and used every
			// frame.
			GameObject go = GameObject.Find ("PiggyBank");
			GameObject pivot = GameObject.Find ("Piggy");
		
			// At 90 degrees per second and 60 frames per second, each frame turns about 1.5
			// degrees around the pivot's forward axis.
			go.transform.RotateAround(pivot.transform.position, pivot.transform.forward, RotateSpeedDegreesPerSec * Time.deltaTime);
			
			go = GameObject.Find ("Train");
			pivot =  GameObject.Find ("Body Base");
			
			go.transform.RotateAround(pivot.transform.position, pivot.transform.forward, RotateSpeedDegreesPerSec * Time.deltaTime);
			
			go = GameObject.Find ("Block");			
			// The angle is Time.deltaTime itself and does not use RotateSpeedDegreesPerSec.
			go.transform.RotateAroundLocal(go.transform.up, Time.deltaTime);
			
			// Resumes on the next frame.
			yield return null;
		}
	}
	
	IEnumerator FadeToLevel(string levelname) 
	{
	
		iTween.CameraFadeTo(1,2);	
		yield return new WaitForSeconds(2);
		
        Application.LoadLevel(levelname);
	}
}
