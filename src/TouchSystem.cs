/*
 * Gathers device touches and a mouse-driven touch into one dictionary keyed by finger id, where
 * each TouchData entry persists and is updated across frames. CaptureTouchInputLoop marks entries
 * stale, feeds each Unity touch through AddTouch, then drops any entry that was not refreshed.
 * AddMouseTouch builds a touch from the left mouse button and sends it through the same AddTouch.
 * AddTouch updates or creates the entry, flags phase and hit-object changes, raycasts from the
 * camera to find the object under the touch, and appends a history sample. The mouse entry is
 * exempt from stale removal and is removed by AddMouseTouch itself once its phase is Ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchSystem
{
	//Collection of touches
	public Dictionary<int, TouchData> touchdata = new Dictionary<int, TouchData>();
	/// <summary>
	/// Fixed key for the mouse touch, which CaptureTouchInputLoop skips when removing stale
	/// entries.
	/// </summary>
	private int mousefingerid = -99;
	/// <summary>
	/// Compared against stationerytimer in seconds after dividing by 1000, so 500 means the mouse
	/// must stay still for more than 0.5 s.
	/// </summary>
	public int PauseForStationeryMs = 500;
	/// <summary>
	/// Seconds the held mouse has stayed in place, kept on the instance across frames because there
	/// is only one mouse touch.
	/// </summary>
	private float stationerytimer;
	
	public TouchSystem()
	{}
	
	/// <summary>
	/// While the button is held, the phase is Began, Moved or Stationary, depending on position
	/// change and stationerytimer; on release it is Ended. An Ended entry is removed at the start
	/// of the next call, so a release is reported for one frame only.
	/// </summary>
	public void AddMouseTouch(Camera camera)
	{
		//Skip if IPHONE or ANDROID
	    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)return;
	
		var providemousetouch=false;
		
		var newMouseTouch = new TouchData();
		TouchData existingMouseTouch=null;
		if (touchdata.ContainsKey(mousefingerid))
		{
			existingMouseTouch = touchdata[mousefingerid];
			if(existingMouseTouch.currentphase == TouchPhase.Ended) {
				//clean up previously completed mouse touch
				touchdata.Remove(mousefingerid);
				existingMouseTouch = null;
			}
		}
				
		newMouseTouch.position=new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		newMouseTouch.fingerId=mousefingerid;
		newMouseTouch.tapCount=1;
		newMouseTouch.deltaTime = Time.deltaTime;
		
		if(existingMouseTouch!=null)
		{
			//New position? then moving
			newMouseTouch.deltaPosition= newMouseTouch.position - existingMouseTouch.position;
			// Carry the previous phase forward by default, so a held, unmoved press stays Began or
			// Moved until the timer passes the threshold.
			newMouseTouch.currentphase=existingMouseTouch.currentphase;
			if(Input.GetMouseButton(0))
			{
				switch(existingMouseTouch.currentphase)
				{
				case TouchPhase.Moved:
					//Has it been a moved event or a stationary event?
					if(existingMouseTouch.position == newMouseTouch.position){
						// The timer accumulates only while the position is unchanged; a move or a
						// new press zeroes it.
						stationerytimer=stationerytimer + newMouseTouch.deltaTime;
						// At 60 fps each unmoved frame adds about 0.0167 s, so it takes roughly 30
						// still frames to exceed 0.5 s and become Stationary.
						if(stationerytimer > PauseForStationeryMs/1000f)
						{
							newMouseTouch.currentphase=TouchPhase.Stationary;
						}
					}
					else
					{
						stationerytimer=0;
					}
					
					break;
				case TouchPhase.Stationary:
					if(existingMouseTouch.position != newMouseTouch.position)
					{
						stationerytimer=0;
						newMouseTouch.currentphase=TouchPhase.Moved;
					}
					break;
				case TouchPhase.Began:
					if(existingMouseTouch.position == newMouseTouch.position)
					{
						stationerytimer=stationerytimer + newMouseTouch.deltaTime;
						if(stationerytimer > PauseForStationeryMs/1000f)
						{
							newMouseTouch.currentphase=TouchPhase.Stationary;
						}
					}
					else
					{
						newMouseTouch.currentphase=TouchPhase.Moved;
					}
					
					break;
				}
			}
			else
			{
				// Button released while a mouse touch is live: report Ended for this frame.
				newMouseTouch.currentphase = TouchPhase.Ended;
			}
			
			//inflight mouse touch
			providemousetouch=true;
		}
		else if(Input.GetMouseButtonDown(0))
		{
			// With no live mouse entry, only a press that starts this frame creates one; holding
			// the button without a fresh press-down creates nothing.
			newMouseTouch.currentphase=TouchPhase.Began;
			stationerytimer=0;
			providemousetouch=true;
		}
		
		if(providemousetouch)
			AddTouch(newMouseTouch, camera);
	}

	
	/// <summary>
	/// Copies the Unity touch fields into the given TouchData, leaving its hit-object fields as
	/// they were.
	/// </summary>
	public void CreateTouchDataFromUnityTouch(TouchData touch, Touch unitytouch, Camera camera)
	{
		touch.fingerId = unitytouch.fingerId;
		touch.position = unitytouch.position;
		touch.tapCount = unitytouch.tapCount;
		touch.deltaTime = unitytouch.deltaTime;
		touch.deltaPosition = unitytouch.deltaPosition;
		touch.currentphase = unitytouch.phase;
	}

	public void AddTouch(Touch unitytouch, Camera camera)
	{		
		TouchData touch = new TouchData();
		CreateTouchDataFromUnityTouch(touch, unitytouch, camera);
		AddTouch(touch, camera);
	}
		
	/// <summary>
	/// Updates the stored entry for the finger id in place, or fills a fresh entry that is added at
	/// the end. Existing TouchData objects therefore keep their identity, history and hit objects
	/// across frames. newTouch, phaseChanged and objectChanged describe only this call, and
	/// keepAlive tells CaptureTouchInputLoop the entry was seen.
	/// </summary>
	public void AddTouch(TouchData newtouch, Camera camera)
	{		
		TouchData touch;
		var touchPositionHistory = new TouchPositionHistory();
		
		if (touchdata.ContainsKey(newtouch.fingerId))
		{
			//existing touch
			touch = touchdata[newtouch.fingerId];
			touch.newTouch = false;
		}
		else
		{
			//new touch
			touch = new TouchData();
			touch.newTouch = true;
		}
	
		touch.keepAlive = true;
			
		//new or updated touch? updated it regardless
		touch.fingerId=newtouch.fingerId;
		touch.tapCount=newtouch.tapCount;
		touch.deltaTime=newtouch.deltaTime;
		touch.deltaPosition=newtouch.deltaPosition;
		touch.position=newtouch.position;
		
		touch.phaseChanged =false;
		TouchPhase newphase =  newtouch.currentphase;
		
		// A fresh entry starts at the enum default, Began, so a first Began touch does not set
		// phaseChanged.
		if(newphase != touch.currentphase)
		{
			touch.previousphase = touch.currentphase;
			touch.phaseChanged =true;
			
		}
		
		touch.currentphase = newtouch.currentphase;
		
		GameObject thisGameObject = null;

		//Get Ray object
		RaycastHit hit;
		var ray = camera.ScreenPointToRay(touch.position);
		
		//Find Collisions
		if (Physics.Raycast(ray, out hit)) {
            thisGameObject = hit.collider.gameObject;
			touchPositionHistory.touchhitpoint = hit.point;
			touch.rayCastHit = hit;
        }
		
		//update game object
		touch.objectChanged = false;
		// True only on the call where the hit object differs, including moving onto or off
		// nothing; a fresh touch over an object sets it on its first call.
		if (thisGameObject != touch.currentGameobject) {
			touch.previousGameobject = touch.currentGameobject;
			touch.currentGameobject = thisGameObject;
			touch.objectChanged = true;
        }

		//create history record
		touchPositionHistory.position=newtouch.position;
		touchPositionHistory.Time=Time.time;
		touch.AddHistory(touchPositionHistory);
		// Only fresh entries are inserted; existing ones were already updated through the shared
		// reference.
		if(touch.newTouch) touchdata.Add(touch.fingerId, touch);
		
	}
		
	/// <summary>
	/// Runs only in the editor or on iPhone and Android; on other platforms the dictionary holds
	/// just the mouse touch. A device touch reported Ended is kept for that frame and removed on
	/// the next call, when Unity no longer lists it.
	/// </summary>
	public void CaptureTouchInputLoop(Camera camera)
	{
		if(Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			//Turn OFF all previous touches
			
			foreach( TouchData touch in touchdata.Values)
			{
				touch.keepAlive = false;
			}
			
			
			//Record touches
			for (int i = 0; i < Input.touchCount; ++i) {
				//Loop through touches
				
				Touch unitytouch = Input.GetTouch(i);
				AddTouch(unitytouch, camera);
				
        	}//end touchloop
			
			//Now go through and REMOVE any touches that have ended
			
			
			List<int> removables = new List<int>();
			
			// Keys are collected first because the dictionary cannot be modified while it is being
			// enumerated.
			foreach( KeyValuePair<int, TouchData> entry in touchdata)
			{
				if(!entry.Value.keepAlive) removables.Add(entry.Key);
			}
			
			//NOW remove then
			foreach(int removingtouch in removables)
			{
				if(removingtouch!=mousefingerid) touchdata.Remove(removingtouch);
			}
		}
	}
	
	public void DebugTouchSystem()
	{
		Debug.Log("Current Touch Data");
		foreach( TouchData touch in touchdata.Values)
		{
			touch.DebugLogNow();
		}
	}

	public class TouchData
	{
		public TouchData()
		{
			//empty object for collision for no collision found
			this.currentGameobject = null;
			this.previousGameobject = null;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase currentphase { get; set; }
		public TouchPhase previousphase { get; set; }
		public bool phaseChanged { get; set; }
		public bool newTouch { get; set; }
		public bool keepAlive { get; set; }
		public GameObject currentGameobject { get; set; }
		public GameObject previousGameobject { get; set; }
		public bool objectChanged { get; set; }
		public RaycastHit rayCastHit { get; set; }


		/// <summary>
		/// Grows by one sample per AddTouch call for as long as the touch lives.
		/// </summary>
		public ArrayList touchPositionHistories = new ArrayList();

		public void DebugLogNow()
		{
			// The GO section prints {9} then {8}, which reads as the previous object's name > the
			// current one.
			Debug.Log(string.Format("ID: {0} XY:[{1},{2}] DXY:[{3},{4}] Phase:[ {6} from {7} ] GO: [ {9} > {8} ] Tap:{5} DTime: {10}, Changed Object: {11}",fingerId,position.x, position.y, deltaPosition.x, deltaPosition.y, tapCount, currentphase , previousphase, (currentGameobject==null) ? string.Empty : currentGameobject.name,(previousGameobject==null) ? string.Empty : previousGameobject.name, deltaTime, objectChanged));
		}

		public void DebugLogHistory()
		{
			foreach(TouchPositionHistory history in touchPositionHistories )
			{
				history.DebugLog();
			}
		}

		public void AddHistory(object touchPositionHistory)
		{
			touchPositionHistories.Add(touchPositionHistory);
		}
	}

	
	/// <summary>
	/// One sample per AddTouch call; touchhitpoint stays at zero when the ray hit nothing.
	/// </summary>
	public class TouchPositionHistory
	{
		public Vector2 position { get; set; }
		public float Time { get; set; }
		public Vector3 touchhitpoint { get; set; }

		public void DebugLog()
		{
			Debug.Log(string.Format("Mouse [{0},{1}] HitPoint[{2},{3},{4}] at [{5}]",position.x,position.y,touchhitpoint.x,touchhitpoint.y,touchhitpoint.z,Time));
		}
	}
		
}
