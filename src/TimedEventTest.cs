/*
 * Start builds an FSMSystem for this component and registers one event. It then calls
 * PushingCompleted after one second through Invoke and starts four coroutines that log after a
 * delay. Each TimedCallBackCoRoutine overload waits the given milliseconds, then calls its
 * delegate, passing along the extra argument when there is one. Invoke finds the method by its
 * string name, so renaming it is not caught at compile time.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class TimedEventTest : MonoBehaviour
{
	// FSM Application Logic
	private enum DominoSceneEvent
	{
		DrawingComplete,
		PushingStarted,
		PushingComplete,
		CleaningComplete,
	}
	
	private enum DominoSceneState
	{
		Drawing,
		AwaitingPushing,
		Pushing,
		Cleaning
	}

	private FSMSystem<TimedEventTest> fsmSystem;
	/// <summary>
	/// The id is the enum value cast to int, so reordering DominoSceneEvent changes it.
	/// </summary>
	private FSMEvent PushingComplete = new FSMEvent((int)DominoSceneEvent.PushingComplete, "Pushing Complete");

	// Use this for initialization
	void Start () 
	{
		fsmSystem = new FSMSystem<TimedEventTest>(this);
		fsmSystem.RootObjectName = gameObject.name;
		fsmSystem.ErrorOnFailedTransition = false;

		fsmSystem.AddEvent(PushingComplete);

		//test timed callback
		Invoke("PushingCompleted", 1);

		// Waits 1000/1000f = 1 second of game time, then logs two lines stamped with Time.time.
		StartCoroutine(TimedCallBackCoRoutine(1000,delegate() {
			Debug.Log(string.Format("test {0}",Time.time));
			Debug.Log(string.Format("test line 2 {0}",Time.time));

		}));

		// A 2-second wait, so this logs about one second after the first callback.
		StartCoroutine(TimedCallBackCoRoutine(2000, delegate() {
			Debug.Log(string.Format("test {0}",Time.time));
			
		}));

		StartCoroutine(TimedCallBackCoRoutine(1000, delegate(string myparams) {
			Debug.Log(string.Format("string params {0}, param passed {1}",Time.time,myparams));
			
		},"string test"));


		// The object parameter selects the object overload, and the delegate casts the argument
		// back to string.
		StartCoroutine(TimedCallBackCoRoutine(1000, delegate(object myparams) {
			Debug.Log(string.Format("object params just use string for now {0}, param passed {1}",Time.time,(string)myparams));
			
		},"object test"));

		
	}
	
	// Update is called once per frame
	void Update () 
	{
		

	}

	private void PushingTestCallback(object sender, ElapsedEventArgs args, FSMEvent eventfired)
	{
	}

	private void PushingCompleted()
	{
		Debug.Log("Pushing Completed - so.fsmSystem.FireEvent(so.PushingComplete");
	}
	
	// general coroutine callback after time in millisecs.
	public IEnumerator TimedCallBackCoRoutine(int timems,coroutinenoparamsdelegate callback)
	{
		// Dividing by 1000f keeps the fraction, so 1500 gives 1.5 seconds, not 1.
		yield return new WaitForSeconds(timems/1000f);
		callback();
		
	}
	
	public IEnumerator TimedCallBackCoRoutine(int timems, coroutinestringparamsdelegate callback, string myparams)
	{
		yield return new WaitForSeconds(timems/1000f);
		
		callback(myparams);
	}

		public IEnumerator TimedCallBackCoRoutine(int timems, coroutineobjectparamsdelegate callback, object myparams)
	{
		yield return new WaitForSeconds(timems/1000f);
		
		callback(myparams);
	}

	public delegate void coroutinenoparamsdelegate();
	public delegate void coroutinestringparamsdelegate(string myparams);	
		public delegate void coroutineobjectparamsdelegate(object myparams);
}
