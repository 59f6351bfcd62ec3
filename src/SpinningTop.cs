/*
 * Spins a rigidbody top on request and winds it back. Spin releases the body and applies torque,
 * then a coroutine scales audio volume with the spin and tells the camera script once the top has
 * nearly stopped. Reset tweens the top back to its start pose and reports when done, and the
 * resetting flag blocks Spin meanwhile.
 */
using UnityEngine;
using System.Collections;

public class SpinningTop : MonoBehaviour 
{
	public float TorqueSpin;
	public GameObject spinningtopCamera;
	
	Vector3 startPosition;
	Quaternion startRotation;
	
	SpinningTopCameraBehaviourScript spinningTopCameraBehaviourScript;
	
	public ParticleEmitter sparkParticles;
	
	bool resetting;

	// Use this for initialization
	void Start () 
	{
		rigidbody.isKinematic = true;
		
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		
		spinningTopCameraBehaviourScript = (SpinningTopCameraBehaviourScript)spinningtopCamera.GetComponent("SpinningTopCameraBehaviourScript");
	}
	
	public void Spin()
	{
		audio.Play();
		
		if(resetting==false)
		{
			Debug.Log("SpinningTop: Spin!");
			
			rigidbody.isKinematic = false;
		
			rigidbody.AddTorque(Vector3.up*TorqueSpin);
		
			StartCoroutine(CheckForAngularVelocity());
		}
	}
	
	IEnumerator CheckForAngularVelocity()
	{
		// The short wait lets physics apply the torque first; otherwise the zero starting velocity
		// would end the loop at once.
		yield return new WaitForSeconds(0.1f);
		
		while(true)
		{
			if(rigidbody.angularVelocity.sqrMagnitude<0.01f) break;	
			
			// Volume is angular speed over TorqueSpin: a speed of 25 with TorqueSpin 50 gives 0.5.
			audio.volume = rigidbody.angularVelocity.magnitude / TorqueSpin;
			Debug.Log("AV: "+audio.volume);
			
			yield return null;
		}
		
		audio.Stop();
		
		spinningTopCameraBehaviourScript.Action_Stopped_Spinning();
		
		yield break;
	}
	
	public void Reset()
	{
		Debug.Log("SpinningTop: Resetting!");
		
		rigidbody.isKinematic = true;
		
		iTween.MoveTo(gameObject,iTween.Hash("position",startPosition,
											  "time",1.0f,
											  "onComplete","Reset_Complete"));
		
		gameObject.RotateTo(startRotation.eulerAngles,
										1.0f,
										0.0f);
		
		resetting = true;
	}
	
	void Reset_Complete()
	{
		Debug.Log("Reset_Complete");
		
		resetting = false;
		
		spinningTopCameraBehaviourScript.Action_Finished_Reset();
	}

	// Update is called once per frame
	void Update () 
	{
		// Emission follows squared angular speed: a speed of 10 gives 100 × 0.2 = 20, and the 800
		// cap is reached at a squared speed of 4000.
		float sparkEmission = Mathf.Clamp(rigidbody.angularVelocity.sqrMagnitude*0.2f,0.0f,800f);
		
		sparkParticles.minEmission = sparkEmission; 
		sparkParticles.maxEmission = sparkEmission; 
	}
}
