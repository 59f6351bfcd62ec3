/*
 * Models one piano key as a four-state machine that drives its tilt, color and note. Start
 * registers four events and four states with FSMSystem and wires the transitions between them. Up
 * goes to Pressing on a press; Pressing goes to Down when its tween ends, or to Rising on a
 * release. Down goes to Rising on a release; Rising goes back to Pressing on a press, or to Up
 * when its tween ends. Action_KeyPressed and Action_KeyReleased are the outside inputs, iTween
 * callbacks fire the completion events by method name, and Update calls Execute every frame.
 */
using UnityEngine;

public class PianoKeyScript : MonoBehaviour {
	
	
	public AudioClip Sound_Note;
	
	private enum PianoKeyState {
		Pressing = 0,
		Down = 1,
		Rising = 2,
		Up = 3
	}
	
	private enum PianoKeyEvent {
		KeyPressed = 0,
		KeyPressComplete = 1,
		KeyReleased = 2,
		KeyReleaseComplete =3
	}
	
	private FSMSystem<PianoKeyScript> fsmSystem;
	/// <summary>
	/// Event ids come from PianoKeyEvent and state ids from PianoKeyState, so those enum values are
	/// the ids FSMSystem works with.
	/// </summary>
	private FSMEvent KeyPressed = new FSMEvent((int)PianoKeyEvent.KeyPressed, "Key Pressed");
    private FSMEvent KeyPressComplete = new FSMEvent((int)PianoKeyEvent.KeyPressComplete, "Key Press Completed");
	private FSMEvent KeyReleased = new FSMEvent((int)PianoKeyEvent.KeyReleased, "Key Released");
    private FSMEvent KeyReleaseComplete = new FSMEvent((int)PianoKeyEvent.KeyReleaseComplete, "Key Release Completed");
	

	// Use this for initialization
	void Start () {
		fsmSystem = new FSMSystem<PianoKeyScript>(this);
		fsmSystem.RootObjectName = gameObject.name;
		fsmSystem.ErrorOnFailedTransition = true;
		fsmSystem.AddEvent(KeyPressed);
		fsmSystem.AddEvent(KeyReleased);
        fsmSystem.AddEvent(KeyPressComplete);
        fsmSystem.AddEvent(KeyReleaseComplete);


        // Create the states
        PianoKeyScript.UpState upstate = new PianoKeyScript.UpState((int)PianoKeyState.Up, "UP");
        PianoKeyScript.PressingState pressingstate = new PianoKeyScript.PressingState((int)PianoKeyState.Pressing, "PRESSING");
        PianoKeyScript.DownState downstate = new PianoKeyScript.DownState((int)PianoKeyState.Down, "DOWN");
        PianoKeyScript.RisingState risingstate = new PianoKeyScript.RisingState((int)PianoKeyState.Rising, "RISING");
        
        // Add the states
        fsmSystem.AddState(upstate);
        fsmSystem.AddState(pressingstate);
        fsmSystem.AddState(downstate);
        fsmSystem.AddState(risingstate);
        
        // Make the transitions
        upstate.AddTransition(KeyPressed,pressingstate);
        pressingstate.AddTransition(KeyPressComplete, downstate);
        pressingstate.AddTransition(KeyReleased, risingstate);
        risingstate.AddTransition(KeyPressed, pressingstate);
        risingstate.AddTransition(KeyReleaseComplete, upstate);
        downstate.AddTransition(KeyReleased, risingstate);
		
		
		
	}
	
	/// <summary>
	/// Runs a fixed sequence of events, calling Execute and logging the current state between them.
	/// </summary>
	void TestFSM () {
		
		fsmSystem.Execute();
		fsmSystem.LogCurrentState();
		
		fsmSystem.FireEvent(KeyReleased);
		fsmSystem.Execute();
		fsmSystem.LogCurrentState();
		
		fsmSystem.FireEvent(KeyPressed);
		fsmSystem.Execute();
        fsmSystem.FireEvent(KeyPressed);
		fsmSystem.Execute();
		fsmSystem.LogCurrentState();
		
		fsmSystem.FireEvent(KeyReleased);
		fsmSystem.Execute();

		
	}
	
	void Update () {
		
		fsmSystem.Execute();
		
		
	}
	
	/// <summary>
	/// Named in PressingState's iTween onComplete; iTween sends it to the key object, which ends
	/// the press and moves the machine to Down.
	/// </summary>
	void PressingState_KeyTweenComplete(){
		fsmSystem.FireEvent(KeyPressComplete);
	}
	
	/// <summary>
	/// Named in RisingState's iTween onComplete; firing KeyReleaseComplete returns the machine to
	/// Up.
	/// </summary>
	void RisingState_KeyTweenComplete(){
		fsmSystem.FireEvent(KeyReleaseComplete);
	}
	
	
	
	/// <summary>
	/// From Rising this re-enters Pressing, so a quick re-press restarts the downward tween before
	/// the key is back up.
	/// </summary>
	public void Action_KeyPressed (){
		Debug.Log("Key Pressed");
		fsmSystem.FireEvent(KeyPressed);
	}
	
	public void Action_KeyReleased (){
		Debug.Log("Key Released");
		fsmSystem.FireEvent(KeyReleased);
	}
	
	
	
    public class UpState : FSMState<PianoKeyScript>{
        /// <summary>
        /// Init
        /// </summary>
	    public UpState(int stateID, string name):base(stateID, name){
	    }
		
	    public override void Enter()
        {
            base.Enter();
		
            // White marks the resting Up state.
            so.gameObject.renderer.material.color= Color.white;
		}
	}
	
	public class PressingState : FSMState<PianoKeyScript>{
        /// <summary>
        /// Init
        /// </summary>
	    public PressingState(int stateID, string name):base(stateID, name){

	    }
		
		public override void Enter()
            {
                base.Enter();
                // The key tilts to 5 degrees on z in 0.05 s, then iTween calls
                // PressingState_KeyTweenComplete on the key object; red marks a press in progress.
                iTween.RotateTo(so.gameObject, iTween.Hash("z", 5.0f, "time", 0.05, "onComplete", "PressingState_KeyTweenComplete"));
				
				so.gameObject.renderer.material.color= Color.red;
            }
	}
	
    public class DownState : FSMState<PianoKeyScript>{
        /// <summary>
        /// Init
        /// </summary>
	    public DownState(int stateID, string name):base(stateID, name){
	    }
		
	    public override void Enter()
            {
                base.Enter();
                // A missing clip is logged with the state name, and the key still turns blue.
                if (so.Sound_Note == null)
                {
                Debug.LogError(string.Format("{0}No Sound Assigned",name));
                }
                else
                {
                    // Plays through the AudioSource component on the key object.
                    so.audio.PlayOneShot(so.Sound_Note);
                }
				so.gameObject.renderer.material.color= Color.blue;
            }
	}
	
    public class RisingState : FSMState<PianoKeyScript>{
        /// <summary>
        /// Init
        /// </summary>
	    public RisingState(int stateID, string name):base(stateID, name){

	    }
		
		public override void Enter()
            {
                base.Enter();
                // The return to 0 degrees takes 0.5 s, ten times the press, and its completion
                // callback leads to Up; green marks the rise.
                iTween.RotateTo(so.gameObject, iTween.Hash("z",0.0f,"time",0.5,"onComplete","RisingState_KeyTweenComplete"));
				
				so.gameObject.renderer.material.color= Color.green;
            }
	}
	
}
