/*
 * Turns touches and mouse clicks into touch data each frame. A touch that begins on the top or its
 * collider spins it, or resets it once SpinningTop has reported that it stopped. The
 * reset-complete callback clears the flag so the next touch spins again.
 */
using UnityEngine;

public class SpinningTopCameraBehaviourScript : MonoBehaviour 
{
	public SpinningTop spintop;
	
	bool spinfinished;
	
	readonly TouchSystem touchSystem = new TouchSystem();
	
	// Update is called once per frame
	void Update () 
	{
		iTween.CameraFadeAdd();
		Input.multiTouchEnabled = false;
		
		touchSystem.CaptureTouchInputLoop(camera);
		touchSystem.AddMouseTouch(camera);

		// loop touches
		foreach(TouchSystem.TouchData touchData in touchSystem.touchdata.Values)	
		{	
			touchData.DebugLogNow();
			
			if(touchData.currentphase == TouchPhase.Began && touchData.currentGameobject != null)
			{	
				if(touchData.currentGameobject.name == "spintopcollider" || touchData.currentGameobject.name=="spintop")
				{
					Debug.Log("Spin!");
					if (spinfinished)
					{
						spintop.Reset ();
					}
					else
					{
						spintop.Spin ();
					}

				}
			}
		}
	}
	
	public void Action_Stopped_Spinning()
	{
		Debug.Log("Stopped spinning");
		
		spinfinished = true;
	}
	
	public void Action_Finished_Reset()
	{
		Debug.Log("Stopped Reset");
		
		spinfinished = false;
	}
}
