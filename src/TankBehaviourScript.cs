using UnityEngine;
using System;

/// <summary>
/// Gives each tank a new random attack point after it finishes a move.
/// </summary>
public class TankBehaviourScript : MonoBehaviour 
{
	public GameObject TankExitMovePointLeft;
	public GameObject TankExitMovePointRight;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	// new attacking point at edge of level
	// unity events	
	void FSM_FinishedMoveEvent(GameObject owner)
	{
		Debug.Log("FSM_FinishedMoveEvent");
		
		// A fresh System.Random per call is seeded from the clock, so calls in quick succession
		// may repeat values.
		System.Random random = new System.Random();
		PlayMakerFSM attackFSM = owner.GetPlayMakerFsmByName("AttackFSM");
		
		// Random point on the line between the two exit markers; t = 0.5 gives the midpoint.
		Vector3 newAttackVector3 = Vector3.Lerp(TankExitMovePointLeft.transform.position ,  TankExitMovePointRight.transform.position  ,  (float)random.NextDouble() );
		
		attackFSM.FsmVariables.FindFsmVector3("AttackMovePointVector3").Value = newAttackVector3;
	}
}
