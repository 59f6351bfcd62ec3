/*
 * Runs the intro scene. Start copies the first-load and free-version flags from ApplicationModel
 * and tells this object's PlayMaker state machine whether to fly in. It then notifies the version
 * manager and reruns MyUpdate while myupdateloop stays true. OnGUI draws an about button, and the
 * paid-action methods show or hide the paid panel.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class IntroCameraScript : MonoBehaviour
{
	public float RotateSpeedDegreesPerSec = 90f;
	public Texture2D AboutTexture;
	public GameObject camerastart;
	public GameObject cameraend;
	
	public GameObject paidPlane;
	public GameObject buyButton;
	
	public GameObject VersionManGameObject;
			
	readonly TouchSystem touchSystem = new TouchSystem();
	/// <summary>
	/// Start reruns MyUpdate only while this stays true.
	/// </summary>
	bool myupdateloop = true;
	public bool FirstLoad = true;
	public bool FreeVersion = true;
	public bool showingpaidaction = false;
	UtilScript utilScript = new UtilScript();
		
	// Use this for initialization
	IEnumerator Start ()
	{
		Input.multiTouchEnabled = false;
		
		iTween.CameraFadeAdd();
				
		// Read before the global flag is cleared below.
		FirstLoad = ApplicationModel.firstload;
		FreeVersion = ApplicationModel.freeversion;
		// Only the first load of the intro in a run flies in.
		ApplicationModel.firstload = false;
		
		Debug.Log("FirstLoad: " + FirstLoad);
		Debug.Log("Free Version: " + FreeVersion);
		
		// The events are sent only when the state machine is found.
		var introFsm = gameObject.GetPlayMakerFsm();
		if (FirstLoad)
		{
			if (introFsm!=null)
			{
				introFsm.SendEvent("FlyInEvent");
			}
		}
		else
		{
			if (introFsm!=null)
			{
				introFsm.SendEvent("NoFlyInEvent");
			}
		}
		
		if (VersionManGameObject!=null)
		{
			VersionManGameObject.GetPlayMakerFsm().SendEvent("StartCompleteEvent");			
		}			
		
		while (myupdateloop)
		{
			// Each pass waits for MyUpdate to finish before starting the next.
			yield return StartCoroutine( MyUpdate() ); 
		}  
	}
	
	void OnGUI()
	{
		// On a 1024x768 screen this gives a 10.24 px border and a 240x50 button at y = 768 - (50 +
		// 10.24) = 707.76, near the bottom-left corner.
		var borderpx = Screen.width*0.01f;		
		var width = Screen.width*0.234375f;
		var height = Screen.height*0.0651041641f;
		if (GUI.Button(new Rect (borderpx,Screen.height - (height + borderpx), width, height), AboutTexture, GUIStyle.none)) 
		{
			// Runs utilScript's coroutine on this MonoBehaviour.
			StartCoroutine(utilScript.FadeToLevel("about"));
		}
	}
	
	/// <summary>
	/// Clears showingpaidaction and hides both paid objects together, the reverse of
	/// ShowPaidAction.
	/// </summary>
	void ClosePaidAction()
	{
		Debug.Log("ClosePaidAction");
		showingpaidaction = false;
		paidPlane.SetActive(false);
		buyButton.SetActive (false);
	}
	
	void ShowPaidAction()
	{
		Debug.Log("ShowPaidAction");
		showingpaidaction = true;
		paidPlane.SetActive(true);
		buyButton.SetActive (true);
	}
}
