/*
 * Plays its audio and notifies the main camera's domino controller once, on the first collision
 * with an object sharing its name.
 */
using UnityEngine;

public class DominoePieceAudioScript : MonoBehaviour {

bool played;
DominoeCameraBehaviourScriptFSM dominoeCameraBehaviourScriptFsm;

	// Use this for initialization
	void Start () {
		dominoeCameraBehaviourScriptFsm = Camera.main.GetComponent<DominoeCameraBehaviourScriptFSM>();
	}

	
	void OnCollisionEnter(Collision col)
	{
		if(col.transform.name == transform.name)//Sensitive
		{
				Debug.Log("Domino Collision: " + col.transform.name);
				
				if(!played)
				{
					this.audio.Play();
					// Set before notifying, so each piece adds at most one to the pushed count.
					played=true;
					
					dominoeCameraBehaviourScriptFsm.ProcessCollision();
					
				}
		}
	}
	
}
