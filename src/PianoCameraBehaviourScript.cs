/*
 * Sets up twelve piano keys and turns touch or mouse input into press and release calls on them.
 * Start finds each key by name, adds a PianoKeyScript and an AudioSource to it, and gives it its
 * note clip. Update reads touches through TouchSystem each frame and acts only on objects whose
 * names start with k_. Such a key is pressed on Began and released on Ended or Canceled. When a
 * drag moves from one object to another, the new key is pressed and the old one released.
 */
using UnityEngine;

public class PianoCameraBehaviourScript : MonoBehaviour {
	
	public AudioClip Sound_NoteC4;
	public AudioClip Sound_NoteC4S;
	public AudioClip Sound_NoteD4;
	public AudioClip Sound_NoteD4S;
	public AudioClip Sound_NoteE4;
	public AudioClip Sound_NoteF4;
	public AudioClip Sound_NoteF4S;
	public AudioClip Sound_NoteG4;
	public AudioClip Sound_NoteG4S;
	public AudioClip Sound_NoteA4;
	public AudioClip Sound_NoteA4S;
	public AudioClip Sound_NoteB4;
	
	private TouchSystem touchSystem = new TouchSystem();

	
	// Use this for initialization
	void Start () {
		
		iTween.CameraFadeAdd();
		
		AssignKeySound ("k_c4", Sound_NoteC4);
		AssignKeySound ("k_c4s", Sound_NoteC4S);
		AssignKeySound ("k_d4", Sound_NoteD4);
		AssignKeySound ("k_d4s", Sound_NoteD4S);
		AssignKeySound ("k_e4", Sound_NoteE4);
		AssignKeySound ("k_f4", Sound_NoteF4);
		AssignKeySound ("k_f4s", Sound_NoteF4S);
		AssignKeySound ("k_g4", Sound_NoteG4);
		AssignKeySound ("k_g4s", Sound_NoteG4S);
		AssignKeySound ("k_a4", Sound_NoteA4);
		AssignKeySound ("k_a4s", Sound_NoteA4S);
		AssignKeySound ("k_b4", Sound_NoteB4);
		
		
		
	}
	
	/// <summary>
	/// GameObject.Find needs an active object with exactly this name; the added AudioSource is what
	/// PianoKeyScript plays its note through when the key reaches its down state.
	/// </summary>
	private void AssignKeySound ( string keyname, AudioClip soundclip){
		GameObject keyGameobject = GameObject.Find(keyname);
		Debug.Log ( "Assigned Script + Audio to " + keyname );
		PianoKeyScript keypressobject = (PianoKeyScript)keyGameobject.AddComponent(typeof(PianoKeyScript));
		keyGameobject.AddComponent(typeof(AudioSource));
		keypressobject.Sound_Note = soundclip;
	}
	
	// Update is called once per frame
	void Update () {

		// Set every frame, so Unity reports a single touch at a time to the loop below.
		Input.multiTouchEnabled = false; // for now
		
		touchSystem.CaptureTouchInputLoop(camera);
		touchSystem.AddMouseTouch(camera);
		
		foreach (TouchSystem.TouchData touchData in touchSystem.touchdata.Values) {
			
			//DEBUG displaying this here for now
			
			touchData.DebugLogNow();
			
			switch (touchData.currentphase) {
				
			case TouchPhase.Began:
					
				// The k_ prefix check keeps non-key objects from receiving key events;
				// Substring(0,2) expects names of at least two characters.
				if (touchData.currentGameobject!=null && touchData.currentGameobject.name.Substring(0,2)=="k_"){
					Debug.Log (string.Format("'{0}' Key Pressed",touchData.currentGameobject));
	                PianoKeyScript keypressobject = (PianoKeyScript)touchData.currentGameobject.GetComponent(typeof(PianoKeyScript));
	                keypressobject.Action_KeyPressed();
				}
				break;
				
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				if (touchData.currentGameobject!=null && touchData.currentGameobject.name.Substring(0,2)=="k_"){
					PianoKeyScript keypressobject = (PianoKeyScript)touchData.currentGameobject.GetComponent(typeof(PianoKeyScript));
	                keypressobject.Action_KeyReleased();
				}
				break;
				
			// Stationary and Moved share a path that acts only when objectChanged says the touch
			// moved onto a different object; e.g. sliding from k_c4 to k_d4 presses k_d4 and then
			// releases k_c4.
			case TouchPhase.Stationary: //dragging case
				case TouchPhase.Moved:
				
				if (touchData.objectChanged){
					//both keys
					if (touchData.currentGameobject!=null && touchData.currentGameobject.name.Substring(0,2)=="k_"){
						PianoKeyScript keypressobject = (PianoKeyScript)touchData.currentGameobject.GetComponent(typeof(PianoKeyScript));
		                keypressobject.Action_KeyPressed();
					}
					//first key
					if (touchData.previousGameobject!=null && touchData.previousGameobject.name.Substring(0,2)=="k_"){
						PianoKeyScript keypressobject = (PianoKeyScript)touchData.previousGameobject.GetComponent(typeof(PianoKeyScript));
		                keypressobject.Action_KeyReleased();
					}
				}
				
				break;
			}
		}
		        
		
		
		
	}
	
	
    
       
}
