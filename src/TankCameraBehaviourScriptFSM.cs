/*
 * Runs a tank-defence round driven by a level-manager PlayMaker FSM whose active state name gates
 * behaviour. During Attacking, each touch or click release fires a projectile; on frames without a
 * release, tanks spawn on a timer and the win and lose conditions are checked. In Win or Lose, a
 * release sends RestartEvent. Tank FSMs call the public FSM_ methods, which count kills, add
 * score, shorten tank move time, take lives and reset counters for a new round.
 */
using UnityEngine;
using System;
using HutongGames.PlayMaker;
using HutongGames;


 
public class TankCameraBehaviourScriptFSM : MonoBehaviour 
{
	public float ProjectileForceAmount = 200f;
	public float ProjectileTorqueAmount = 2f;
	
	public GameObject ProjectilePrefab;
	readonly TouchSystem touchSystem = new TouchSystem();
	
	public float DelayBetweenSpawnSecs = 1.0f;
	
	public GameObject TankGameObject; 
	public GameObject TankSpawnPointLeft;
	public GameObject TankSpawnPointRight;
	
	
	public GameObject TankAttackMovePointLeft;
	public GameObject TankAttackMovePointRight;
	
	float LastSpawnTime;
	
	public int StartLives = 1;
	public int NoLives = 3;
	public float Score = 0.0f;
	
	public GameObject LevelManagerGameObject;
	
	public int NoTanksToWin = 5;
	
	public int NoTanksSent = 0;
	public int NoTanksDestroyed = 0;
	
	public int TankForceMin = 100;
	public int TankForceMax = 100;
	
	public float TimeToMove = 7.5f;
	public float HowMuchFasterPerTank = 0.1f;
	
	void OnGUI() 
	{
		GUI.TextArea(new Rect(10, Screen.height - 50, 100, 20), "Score: " + Score.ToString());
		GUI.TextArea(new Rect(10, Screen.height - 30, 100, 20), "Lives: " + NoLives.ToString());
	}
	


	void Start () 
	{
		iTween.CameraFadeAdd();
		Input.multiTouchEnabled = false;
		
		TankGameObject.RequireInitialise("TankGameObject");
		TankSpawnPointLeft.RequireInitialise("TankSpawnPointLeft");
		TankSpawnPointRight.RequireInitialise("TankSpawnPointRight");
		
		TankAttackMovePointLeft.RequireInitialise("TankAttackMovePointLeft");
		TankAttackMovePointRight.RequireInitialise("TankAttackMovePointRight");
		
		
		if(TankSpawnPointLeft == null)
		{
			Debug.LogError("TankSpawnPointLeft needs Initialise");
		}
		
		LastSpawnTime =  Time.realtimeSinceStartup;
		
		// Whatever NoLives holds from the Inspector is replaced by StartLives here, and again in
		// FSM_ReadyToStart.
		NoLives = StartLives;
	} // start
	
	
	
	void Update () 
	{
		touchSystem.CaptureTouchInputLoop(camera);
		touchSystem.AddMouseTouch(camera);
		
		// Set by any touch that ended this frame; such a frame can restart from Win or Lose, but
		// it skips spawning and the win and lose checks.
		bool clickednow = false;

		PlayMakerFSM levelManagerFSM = LevelManagerGameObject.GetPlayMakerFsm();
		string levelManagerFSMStateName = levelManagerFSM.ActiveStateName;
		
		// loop touches
		foreach(TouchSystem.TouchData touchData in touchSystem.touchdata.Values)	
		{	
			if(touchData.currentphase == TouchPhase.Ended)
			{
				clickednow = true;
				
				if(levelManagerFSMStateName == "Attacking")
				{
						// The projectile starts at the ray hit point with its height clamped to
						// 0.1..0.4, so a hit at y 0.7 spawns at 0.4 and one at y 0 spawns at 0.1.
						Vector3 pos = touchData.rayCastHit.point;
						if(pos.y <= 0.1f)
						{
							pos = new Vector3(pos.x, 0.1f, pos.z);
						}
						if(pos.y >= 0.4f)
						{
							pos = new Vector3(pos.x, 0.4f, pos.z);
						}
												
						GameObject go =  Instantiate(ProjectilePrefab, pos, Quaternion.identity)	as GameObject;
						if(go!= null)
						{
							go.rigidbody.AddForce(Camera.main.transform.forward* ProjectileForceAmount );
						}
				}	
			}
		}
		
		// if clicked
		if(clickednow)
		{
			// if we have started
			if(levelManagerFSMStateName == "Attacking")
			{	
			}
			else if(levelManagerFSMStateName == "Lose")
			{	
				// restart
				levelManagerFSM.SendEvent("RestartEvent");
			}
			else if(levelManagerFSMStateName == "Win")
			{	
				// restart
				levelManagerFSM.SendEvent("RestartEvent");
			}
		}
		else
		{
			// if we have started
			if(levelManagerFSMStateName == "Attacking")
			{	
				// send tank attack if we can
				if(Time.realtimeSinceStartup > LastSpawnTime + DelayBetweenSpawnSecs)
				{
					// At most one tank per frame, and only once DelayBetweenSpawnSecs has passed
					// since the last spawn.
					SpawnSingleTank();
				}
				
				// win test
				if(NoTanksDestroyed >= NoTanksToWin)
				{
					// Sent again on every qualifying frame for as long as the state stays
					// Attacking.
					LevelManagerGameObject.GetPlayMakerFsm().SendEvent("WonEvent");
				}				
				
				// check lose condition
				if(NoLives <= 0)
				{
					LevelManagerGameObject.GetPlayMakerFsm().SendEvent("LoseEvent");
				}
			}
		}
	} // update

	
	void SpawnSingleTank()
	{
		System.Random random = new System.Random();
		// Next(0,100) yields 0 to 99, so values below 50 pick the left spawn point and both sides
		// are equally likely.
		float randomside = random.Next(0,100);
		
		Vector3 spawnpoint =TankSpawnPointRight.transform.position;
		if(randomside<50)
		{
			spawnpoint = TankSpawnPointLeft.transform.position;
		}
		
		
		GameObject spawnedTankGameObject  = 
			(GameObject)Instantiate(TankGameObject, spawnpoint, Quaternion.identity);
		
		PlayMakerFSM attackFSM = spawnedTankGameObject.GetPlayMakerFsmByName("AttackFSM");
		PlayMakerFSM coreFSM = spawnedTankGameObject.GetPlayMakerFsmByName("CoreFSM");
		
		coreFSM.FsmVariables.FindFsmFloat("TimeToMoveFloat").Value = TimeToMove;
		
		
		if(attackFSM == null)
		{
			throw new Exception("Could not find CoreFSM on Tank Object");
		}
		
		// NextDouble lies in [0,1), so the attack point is a random point on the segment from the
		// left to the right attack marker.
		Vector3 initialAttackVector3 = Vector3.Lerp(TankAttackMovePointLeft.transform.position , TankAttackMovePointRight.transform.position ,    (float)random.NextDouble() );
		
		attackFSM.FsmVariables.FindFsmVector3("AttackMovePointVector3").Value = initialAttackVector3;
		attackFSM.SendEvent("StartAttackEvent");
		
		LastSpawnTime = Time.realtimeSinceStartup;
		NoTanksSent++;
		
	}
	
	
	// called from unity events
	// to setup game
	
	public void FSM_ReadyToStart()
	{
		Debug.Log("FSM_StartSpawning");
		// Resets lives, score and kill count for a new round; NoTanksSent and TimeToMove keep
		// their values.
		NoLives = StartLives;
		Score = 0;
		NoTanksDestroyed = 0;
	}
	
	
	public void FSM_DestroyAllTanks()
	{
		Debug.Log("FSM_DestroyAllTanks");
		
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Tank");
		
		Debug.Log(string.Format("Found {0} Tanks", objects.Length ));
		
		foreach (var go in objects)
		{
			// Instantiate names copies with a (Clone) suffix, so only spawned tanks are matched
			// here.
			if (go.name == "Tank(Clone)" )
			{
				PlayMakerFSM fsmcore = go.GetPlayMakerFsmByName("CoreFSM");
				
				Debug.Log(string.Format("Destroying {0} in {1}", go.name, fsmcore.ActiveStateName));
				
				// Tanks already exploding or destroyed are skipped and get no second BeenHitEvent.
				if(fsmcore != null && fsmcore.ActiveStateName != "Exploding" && fsmcore.ActiveStateName != "Destroyed")
				{
					fsmcore.SendEvent("BeenHitEvent");
				}
				
				
			}
		}
	}
	
	
	public void FSM_TankDestroyed(GameObject tankGameObject)
	{
		UtilScript.FSMUpdateLog("FSM_TankDestroyed");
		
		NoTanksDestroyed++;
		
		System.Random random = new System.Random();
		// Next's upper bound is exclusive, and Next(100,100) returns 100, so with the default min
		// and max the force is always 100.
		float randomforce = random.Next(TankForceMin,TankForceMax);
		
		// should tank get removed in the behaviour script - but needs to finish movement first
		
		if(tankGameObject.GetComponent<Rigidbody>()==null)
		{
			tankGameObject.AddComponent<Rigidbody>();
			tankGameObject.rigidbody.AddForceAtPosition( tankGameObject.transform.up* randomforce  , tankGameObject.transform.position + new Vector3(0.01f, 0.0f,0.01f));
		}
		
		tankGameObject.FadeTo(0.0f,1.0f,0.0f);
	
		
		// Destroy waits the same 1 second as the fade, so the tank is removed once it has faded
		// out.
		Destroy(tankGameObject, 1.0f);
		
		Score += 10;
		
		// make tanks much faster each kill;
		if(TimeToMove > 2.0f)
		{
			// With defaults, 7.5 drops by 0.1 per kill until it is no longer above 2.0, after
			// about 55 kills.
			TimeToMove -= HowMuchFasterPerTank;
		}
	}
	
	// hit player functions
	public void FSM_TankHitPlayer()
	{
		UtilScript.FSMUpdateLog("FSM_TankHitPlayer");

		PlayMakerFSM cameraShaker = Camera.main.gameObject.GetPlayMakerFsm();
		cameraShaker.SendEvent("HitEvent");
		
		
		// Losing the last life sends LoseEvent at once; Update repeats that check while the state
		// is still Attacking.
		NoLives -- ;
		if(NoLives <=0 )
		{
			LevelManagerGameObject.GetPlayMakerFsm().SendEvent("LoseEvent");
		}
	}

}
