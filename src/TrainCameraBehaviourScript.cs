/*
 * Drives a touch-controlled train and its chase camera. Start runs MyUpdate once per frame as a
 * coroutine. MyUpdate first lowers the camera to its target height, then turns touches into speed
 * boosts, applies drag, plays whistles and loco sound, and scales smoke with speed. LateUpdate
 * places the camera beside the train at a distance that depends on speed and eases its rotation
 * toward the train.
 */
using UnityEngine;
using System.Collections;


public class TrainCameraBehaviourScript : MonoBehaviour 
{
	readonly TouchSystem touchSystem = new TouchSystem();
	
	public float workingCameraDistance;
	float cameraDistanceVelocity;
	float Trainvelocity;
	public GameObject LocoSoundGameObject;
	public AudioClip Sound_Whistle1;
	public AudioClip Sound_Whistle2;
	public AudioClip Sound_Loco;
	
	
	public float maxCameraDistanceSpeed ; 
	
	public ParticleEmitter emitter;
	public ParticleAnimator particleAnimator;
	public PathFollow trainPathFollowScript;
	public float trainSpeedDrag;
	public float minimumDrag;
	public float speedBoost;
	public Vector2 cameraDistanceRange;
	
	public float CameraHeight;
	public float TargetCameraHeight;
	
	public Transform trainTransform;
	
	public float maxTrainSpeed;
	
	public bool Whistle1Played = false;
	public bool Whistle2Played = false;
	
	public float trainPathFollowSpeed;
	
	public GameObject key;
	
	private float slowDownAmount;
	
	bool runmyupdate = true;
	
	public bool camerashowskey = true;
	
	float scenezoomincameraDistanceVelocity;
	
	bool scenezoomin  = true;
	
	public float speedBoostPerSecond;
	private float accumulatedSpeedBoost;
	
	void OnGUI()
	{
	}
	
	IEnumerator Start()
	{
		iTween.CameraFadeAdd();
		
		workingCameraDistance = cameraDistanceRange.x;
		
		// Call the coroutine (this will block until it is complete)
		while(runmyupdate == true)
		{
			yield return StartCoroutine(MyUpdate(  ));
		}
		
		yield return null;
	}  // start
	
	IEnumerator MyUpdate( )
	{
		if(scenezoomin == true)
		{
			// change height
			CameraHeight = Mathf.SmoothDamp (CameraHeight, TargetCameraHeight, ref scenezoomincameraDistanceVelocity,  0.75f);
			// Ends the zoom-in once height is within 0.1 of the target, which assumes the camera
			// starts above it.
			if(CameraHeight < TargetCameraHeight + 0.1f)
			{
				// stop it
				scenezoomin = false;
			}
		}
		else
		{	
			#region SpeedBoostHack
			if (accumulatedSpeedBoost > 0.0f)
			{
				float currentSpeedBoost = Time.deltaTime*speedBoostPerSecond;
				// The boost is fed in at speedBoostPerSecond until used up. A boost of 3 at 6 per
				// second adds 0.12 per 0.02 s frame and lasts half a second.
				trainPathFollowSpeed += Mathf.Min(currentSpeedBoost,accumulatedSpeedBoost);
				accumulatedSpeedBoost = Mathf.Max(accumulatedSpeedBoost - currentSpeedBoost,0.0f);
			}
			#endregion
			
			Input.multiTouchEnabled = false;
			
			touchSystem.CaptureTouchInputLoop(camera);
			touchSystem.AddMouseTouch(camera);

			// loop touches
			foreach(TouchSystem.TouchData touchData in touchSystem.touchdata.Values)	
			{	
				// A new touch replaces any pending boost with a full speedBoost rather than adding
				// to it.
				if(touchData.currentphase == TouchPhase.Began)
				{
					#region SpeedBoostHack
					// add accumulated boost each touch and ignore time sent
					accumulatedSpeedBoost = speedBoost;
					#endregion
				}
			}
		
		
			trainPathFollowScript.speed = Mathf.Min(maxTrainSpeed, trainPathFollowSpeed);
			
			#region SpeedBoostHack
			if(trainPathFollowSpeed >= maxTrainSpeed)
			{
				// Reaching the cap drops the rest of the boost, so drag resumes at once.
				accumulatedSpeedBoost = 0.0f;
			}
			#endregion
		
		
			// Each whistle plays once when speed rises past its threshold of 4 or 7, and is
			// re-armed only after speed falls back to that threshold or below.
			if(trainPathFollowSpeed > 4.0f)
			{
				if(Whistle1Played == false)
				{
					audio.clip = Sound_Whistle1;
					audio.Play();
					Whistle1Played = true;
				}
			}
			else
			{
				Whistle1Played = false;
				
			}
			
			if(trainPathFollowSpeed > 7.0f)
			{
				if(Whistle2Played == false)
				{
					audio.clip = Sound_Whistle2;
					audio.Play();
					Whistle2Played = true;
				}
			}
			else
			{
				
				// remove/reset allflags to replay whistles when stopped
				Whistle2Played = false;
			}
			
			if(trainPathFollowScript.speed < 0.01f)
			{
				// ensure it stops
				trainPathFollowScript.speed = 0.0f;
				LocoSoundGameObject.audio.Stop();
			}
			else
			{
				if(LocoSoundGameObject.audio.isPlaying == false)
				{
					LocoSoundGameObject.audio.Play();
				}
				
				if(Mathf.Approximately(accumulatedSpeedBoost,0.0f)==true)
				{		
					// Drag applies only while no boost is pending. At speed 5, drag 0.1 and
					// minimum 0.2, it removes max(0.5, 0.2) = 0.5 per second.
					slowDownAmount =  Mathf.Max(trainPathFollowScript.speed * trainSpeedDrag, minimumDrag) * Time.deltaTime;
					trainPathFollowSpeed -= slowDownAmount;
				}
			}
			
		
			//--particles
			emitter.minEmission =  Mathf.Min( 100.0f, trainPathFollowScript.speed * 6.0f);
			// Emission is six per unit of speed, capped at 100, so speed 10 gives 60.
			emitter.maxEmission = emitter.minEmission;
			
			Vector3 particleAnimatorForce = particleAnimator.force;
		
			particleAnimatorForce.z = -trainPathFollowScript.speed/10.0f;
			particleAnimator.force = particleAnimatorForce;
		
			//---rotate key
			key.transform.Rotate( new Vector3(trainPathFollowSpeed*20*Time.deltaTime,0,0) );
			
			
			yield return null;
		}
	} // myupdate
	
	
	
	void LateUpdate() 
	{
		// camera positioning
		
		// change distance
		float speedPert = trainPathFollowScript.speed / maxTrainSpeed;
		
		
		// At half of maxTrainSpeed with a range of (5, 15), the target distance is 10.
		float targetCameraDistance = cameraDistanceRange.x + ((cameraDistanceRange.y - cameraDistanceRange.x) * speedPert);
		
		// maxCameraDistanceSpeed is passed as SmoothDamp's smooth time, so larger values make the
		// distance follow more slowly.
		workingCameraDistance = Mathf.SmoothDamp (workingCameraDistance, targetCameraDistance,ref cameraDistanceVelocity,  maxCameraDistanceSpeed);
		
		// set position
		transform.localPosition = trainTransform.localPosition + (trainTransform.right * workingCameraDistance);

		transform.localPosition += Vector3.up * CameraHeight;
		
		// set lookat slerped
		Quaternion thelastrot = transform.localRotation;
		
		transform.LookAt(trainTransform);				
		
		// Moving only 40% from last frame's rotation toward the look-at rotation makes the
		// camera's turn lag behind the train.
		transform.localRotation = Quaternion.Slerp ( thelastrot,transform.localRotation, 0.4f) ;
	} 
}
