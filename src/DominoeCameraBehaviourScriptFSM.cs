using UnityEngine;
using System.Collections.Generic;


public class DominoeCameraBehaviourScriptFSM : MonoBehaviour {

  enum DominoSceneEvent{DrawingComplete=0,PushingStarted=1, PushingComplete=2, CleaningComplete=3};
  
  //Internal references
  FSMSystem<DominoeCameraBehaviourScriptFSM> fsmSystem;
  /// <summary>
  /// Event ids must match the DominoSceneEvent values used for the transitions registered in Start.
  /// </summary>
  private FSMEvent DrawingComplete = new FSMEvent((int)DominoSceneEvent.DrawingComplete, "Drawing Complete");
  private FSMEvent PushingStarted = new FSMEvent((int)DominoSceneEvent.PushingStarted, "Pushing Started");
  private FSMEvent PushingComplete = new FSMEvent((int)DominoSceneEvent.PushingComplete, "Pushing Complete");
  private FSMEvent CleaningComplete = new FSMEvent((int)DominoSceneEvent.CleaningComplete, "Cleaning Complete");
  

  enum DominoSceneState {Drawing=0, AwaitingPushing=1,Pushing=2, Cleaning=3};
  private TouchSystem touchSystem = new TouchSystem();
  private GameObject domino;
  private GameObject firstdomino;
  private Vector3 lastDominoPosition;
  
  
  //Scene values
  public float DistanceBetweenDominoes=0.5f;
  
  private List<GameObject> dominoes = new List<GameObject>();
  public  float PushingForce;
  public int MinDrawDominoes = 10;
  public GameObject dominoPrefab;
  public float PushingTimescale = 1;
  public float AllowedPushingTime = 5;
  public int NoDominoesToPush = 0;
  public int NoDominoesPushed = 0;
  public int NoDominoesPushes = 0;
  
  void OnGUI()
  {

      GUI.TextArea(new Rect(10, Screen.height-50, 100,20), "Dominoes: " + NoDominoesToPush);
      GUI.TextArea(new Rect(10, Screen.height-30, 100,20), "Pushed Run: " + NoDominoesPushed);
      GUI.TextArea(new Rect(10, Screen.height-70, 100,20), "Pushes: " + NoDominoesPushes);

  }
  
	// Use this for initialization
	void Start () {
	
		//iTween fade
  		iTween.CameraFadeAdd();
		
		fsmSystem = new FSMSystem<DominoeCameraBehaviourScriptFSM>(this);
		fsmSystem.RootObjectName = gameObject.name;
		// A fired event with no transition from the current state is tolerated rather than raised
		// as an error.
		fsmSystem.ErrorOnFailedTransition = false; //set to false to fallback more gently
		
		// FSM
		// ----------
		//Build Events
		fsmSystem.AddEvent(DrawingComplete);
		fsmSystem.AddEvent(PushingStarted);
		fsmSystem.AddEvent(PushingComplete);
		fsmSystem.AddEvent(CleaningComplete);
		//Build States
		var drawingState = new DrawingState((int)DominoSceneState.Drawing, "Drawing");
		var pushingState = new PushingState((int)DominoSceneState.Pushing, "Pushing");
		var awaitingPushingState = new AwaitingPushingState((int)DominoSceneState.AwaitingPushing, "Awaiting Pushing");
		var cleaningState = new CleaningState((int)DominoSceneState.Cleaning, "Cleaning");
		
		
		//Set state logging
		drawingState.TraceOn = false;
		pushingState.TraceOn = false;
		cleaningState.TraceOn = false;
		awaitingPushingState.TraceOn = false;
		
		//Register states
		fsmSystem.AddState(drawingState);
 		fsmSystem.AddState(awaitingPushingState);
		fsmSystem.AddState(pushingState);
		fsmSystem.AddState(cleaningState);
		//Register transitions
		drawingState.AddTransition(DrawingComplete, awaitingPushingState);
		awaitingPushingState.AddTransition(PushingStarted, pushingState);
		pushingState.AddTransition(PushingComplete, cleaningState);
		cleaningState.AddTransition(CleaningComplete, drawingState);
		//----------

		//iPhone multitouch
		Input.multiTouchEnabled = false;

	}
	
	// Update is called once per frame
	void Update () {		
		
		//Touches
		touchSystem.CaptureTouchInputLoop(camera);
		// Touch capture runs before the mouse so the removal pass does not see the mouse entry as
		// stale; the FSM then reads both this frame.
		touchSystem.AddMouseTouch(camera);		
		
		//Now run the state running loop
		fsmSystem.Execute();
	}
	
	private void AwaitingPushingTimeout()
	{
				
		//Transition to Cleaning
		fsmSystem.FireEvent(PushingComplete);
	}
	
	/// <summary>
	/// Invoked by name from CleaningState; it must destroy the dominoes before firing the event,
	/// since DrawingState builds a new list.
	/// </summary>
	private void CleaningTimeout()
	{
		//Clear the dominoes
		foreach(GameObject domino in this.dominoes)
		{
			Destroy(domino);
		}
		
		//Clear the collections
		this.dominoes.Clear();

		//Transition back to drawing
		fsmSystem.FireEvent(CleaningComplete);
	}

	/// <summary>
	/// Called once per domino by its audio script on that domino's first matching collision.
	/// </summary>
	public void ProcessCollision()
	{
	   Debug.Log("ProcessCollision");
	   NoDominoesPushed++;
	   if (NoDominoesPushed >= NoDominoesToPush)
       {
		   Debug.Log("Pushed All Over");	   
	   }	
	}	
	
	#region States
	
	//--------------------------------------------------------------
  	//Drawing State
    public class DrawingState : FSMState<DominoeCameraBehaviourScriptFSM>
    {
		
		public DrawingState(int stateID, string name) : base (stateID, name) {}
		public override void Enter ()
		{
			base.Enter ();
			
			//reset counters
			so.NoDominoesPushed = 0;
			so.NoDominoesToPush = 0;
			so.NoDominoesPushes = 0;
		}
		
		public override void Execute ()
		{
			base.Execute();

			foreach(TouchSystem.TouchData touch in so.touchSystem.touchdata.Values)
	   		{
				switch(touch.currentphase){
				
				case TouchPhase.Moved:
					//Using raycast to position container
					var actualpoint = touch.rayCastHit.point;
					
					//hit plane
					if(touch.currentGameobject!=null && touch.currentGameobject.name.ToLower()=="plane" 
						&& Vector3.Distance(actualpoint, so.lastDominoPosition) > so.DistanceBetweenDominoes)
					{	
						// Atan2 of the x and z deltas gives the yaw from the last domino, so a step
						// along +x yields 90.
						var anglebetweencollisionpoints = Mathf.Rad2Deg * Mathf.Atan2(actualpoint.x - so.lastDominoPosition.x, actualpoint.z - so.lastDominoPosition.z);		
						// Spawns slightly above the hit point so the piece does not start inside
						// the floor.
						var actualpointoffset = actualpoint + (Vector3.up * 0.1f);
						
						//Create domino
						var newDominoGameObject = Instantiate(so.dominoPrefab, actualpointoffset, Quaternion.identity) as GameObject;	
						//Tween
						newDominoGameObject.ScaleFrom(new Vector3(0.01f,0.01f,0.01f), 3f,0.0f);
						
						//Record the domino
						so.dominoes.Add(newDominoGameObject);
						
						//Increment the number of dominoes to push
						so.NoDominoesToPush++;
						
						
						//Correct the forward of the first domino towards the second domino
						if(so.dominoes.Count==2) so.dominoes[0].transform.forward = (so.dominoes[1].transform.position - so.dominoes[0].transform.position).normalized;
						
						//Turn the domino along the drawing direction
						newDominoGameObject.transform.Rotate(new Vector3(0.0f,anglebetweencollisionpoints,0.0f));
						
						// Spacing is measured from the last placed domino, so a slow drag places
						// nothing until it travels more than DistanceBetweenDominoes.
						so.lastDominoPosition=actualpoint;
					}
					break;
				case TouchPhase.Ended:
					//user has finished drawing
					Debug.Log("Drawing TouchPhase.Ended");
					// Needs strictly more than MinDrawDominoes; a shorter line stays in Drawing
					// and the next drag extends it.
					if(so.dominoes.Count > so.MinDrawDominoes)so.fsmSystem.FireEvent(so.DrawingComplete);
					return;
				}
	   		}
			
		}
		
	}
    //--------------------------------------------------------------
    //Awaiting Pushing State
    public class AwaitingPushingState : FSMState<DominoeCameraBehaviourScriptFSM>
    {
		
		public AwaitingPushingState(int stateID, string name) : base (stateID, name) {}
		
		public override void Enter ()
		{
			base.Enter ();
			
			
			//Make the Dominoes NonKinematic
			foreach(GameObject domino in so.dominoes)
			{				
				// Dominoes stay kinematic while drawn so they cannot topple before physics is
				// enabled here.
				domino.rigidbody.isKinematic=false;
				
			}
			
			//Go Time!
			if(so.PushingTimescale!=0)
			{	
				Debug.Log ("Setting Timescale to " + so.PushingTimescale);
				Time.timeScale=so.PushingTimescale;
			}
			
			
			
		}
		
		public override void Execute ()
		{
			base.Execute();
			
			
			
			//Pushing the last domino!
			foreach(TouchSystem.TouchData touch in so.touchSystem.touchdata.Values)
			{
				if(touch.currentphase == TouchPhase.Began)
				{
					// Pushes the last domino toward the one before it; this needs at least two
					// dominoes, which the minimum count ensures.
					so.dominoes[so.dominoes.Count-1].rigidbody.AddForce((so.dominoes[so.dominoes.Count-2].transform.position - so.dominoes[so.dominoes.Count-1].transform.position).normalized * so.PushingForce);
					//Increment the number of pushes
					so.NoDominoesPushes++;
					
					//Transition to Pushing
					so.fsmSystem.FireEvent(so.PushingStarted);
					break;
				}
			}
		}
		
	}
    //--------------------------------------------------------------
    //Pushing State
    public class PushingState : FSMState<DominoeCameraBehaviourScriptFSM>
    {
		
		public PushingState(int stateID, string name) : base (stateID, name) {}
		
		public override void Enter ()
		{
			base.Enter ();
			
			//Set the AWAITING pushing timer
			so.Invoke("AwaitingPushingTimeout", so.AllowedPushingTime * Time.timeScale);
			
		}
		
		public override void Execute ()
		{
			base.Execute();
			

			
			Debug.Log("PushingState Execute");
			
			//Pushing everything
			foreach(TouchSystem.TouchData touch in so.touchSystem.touchdata.Values)
			{
				if (touch.currentGameobject == null) continue;
				
				Debug.Log(string.Format("Dominoes Push Multiple: '{0}'",touch.currentGameobject.name));
				
				// Once a domino: on the frame the finger reaches it, not each frame it stays there.
				if (touch.objectChanged && touch.currentGameobject.name.Trim() == "Domino(Clone)")
				{
					touch.currentGameobject.rigidbody.AddForce(-touch.currentGameobject.transform.forward * so.PushingForce);
					
					//Increment the number of pushes
					so.NoDominoesPushes++;
					
					//Reset the awaiting time
					
					so.CancelInvoke("AwaitingPushingTimeout");
					// Each push restarts the countdown, so pushing ends only after
					// AllowedPushingTime with no push.
					so.Invoke("AwaitingPushingTimeout", so.AllowedPushingTime * Time.timeScale);
	
				}
			}
		}
		
		public override void Exit ()
		{
			base.Exit ();
			
		}
		
	}
    //--------------------------------------------------------------
    //Cleaning State
    public class CleaningState : FSMState<DominoeCameraBehaviourScriptFSM>
    {
		
		public CleaningState(int stateID, string name) : base (stateID, name) {}
		
		public override void Enter ()
		{
			base.Enter ();
			
			//2 types of cleaning (come down or disintegrate)
			var cleanType = Random.Range(0,2);			
			var offset = 0f;
			
			if(cleanType==0){
				foreach(GameObject domino in so.dominoes)
				{
					offset = offset + 0.01f;
					domino.ScaleTo(new Vector3(0.001f,0.001f,0.001f), 1f, 0.0f );
				}				
			}
			else if(cleanType==1){
				foreach(GameObject domino in so.dominoes)
				{	
					// Kinematic so the tween moves the dominoes without physics acting on them.
					domino.rigidbody.isKinematic=true;
					offset = offset + 0.025f;
					// The growing delay lifts the dominoes one after another, 0.025 s apart.
					domino.MoveTo(domino.transform.position + new Vector3(0.0f,1f,0.0f), 2f, offset);
				}	
			}
			

			//ReInvoke Cleaning
			so.Invoke("CleaningTimeout", 2f);
			
			//Physically dissintegrate the touched domino
			foreach(TouchSystem.TouchData touch in so.touchSystem.touchdata.Values)
			{
				
				
				
				if(touch.currentphase == TouchPhase.Began && touch.currentGameobject!=null && touch.currentGameobject.name.StartsWith("Domino", System.StringComparison.Ordinal) )
				{					
					//nudge the domino
					touch.currentGameobject.rigidbody.AddForce(Camera.mainCamera.transform.forward * 200f);
				}
			}
			
			Debug.Log("Setting Timescale to 1.0");
			// Restores normal speed changed in AwaitingPushingState.
			Time.timeScale=1.0f;
		}
		
		
		
		
	}
    //--------------------------------------------------------------
	#endregion
	
}
