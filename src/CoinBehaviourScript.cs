/*
 * Animates a coin lobbed from a start marker to an end marker with iTween, then notifies the
 * camera script and destroys the coin. Start picks a random lob height and duration, snaps the
 * coin to the start transform and queues every tween at once. The core object rises and falls by
 * the random height over the duration, then drops one unit and fades in. Meanwhile the root moves
 * linearly to the end marker and then fades to zero. iTween calls CleanUp by name when that fade
 * ends.
 */
using UnityEngine;

public class CoinBehaviourScript : MonoBehaviour {
	
	public float LobHeightMin = 0.1f; //values relative to pig, non world space (just lining coin up plus lob works)
	public float LobHeightMax = 0.2f;
	public float LobTimeMinSecs = 1f; //time to note player boink, then come starting up at higher location
	public float LobTimeMaxSecs = 2f;
	
	public Transform coinStartTarget;
	public Transform coinEndTarget;
	public GameObject coreGameobject;
	
	private GameObject maincamera;
	private PiggybankCameraBehaviourScript piggybankCameraBehaviourScript;
	
	// Use this for initialization
	void Start () {
		
		// GameObject.Find matches by exact name, so an object named MainCamera carrying
		// PiggybankCameraBehaviourScript must exist; CleanUp later calls into it.
		maincamera = GameObject.Find("MainCamera");
		piggybankCameraBehaviourScript = (PiggybankCameraBehaviourScript) maincamera.GetComponent("PiggybankCameraBehaviourScript");
		
		print ("coin move started");
		
		// Example: height 0.15 and time 1.6 give a 0.8 s rise, a 0.8 s fall starting at 0.8 s, and
		// from 1.6 s a 0.8 s one-unit drop alongside a 0.5 s root fade.
		float randomheight = Random.Range( LobHeightMin, LobHeightMax);
		
		float randomtime = Random.Range( LobTimeMinSecs, LobTimeMaxSecs);
		
		this.gameObject.transform.position = coinStartTarget.position;
		this.gameObject.transform.rotation = coinStartTarget.rotation;
		
		iTween.Init(this.gameObject);
		
		iTween.FadeTo(coreGameobject, iTween.Hash("delay",randomtime, "time",0.5, "alpha",1));
		// The rise and the delayed fall each take half the duration, so the core is back at its
		// start height when the root reaches the end marker.
		iTween.MoveBy (coreGameobject, iTween.Hash( "y", randomheight, "time", randomtime/2, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy (coreGameobject, iTween.Hash( "y", -randomheight, "time", randomtime/2, "delay",randomtime/2, "easeType", iTween.EaseType.easeInCubic));
		iTween.MoveBy (coreGameobject, iTween.Hash( "y", -1, "time", randomtime/2, "delay", randomtime, "easeType", iTween.EaseType.linear, "onComplete", "CoinEaten"));
		iTween.MoveTo(this.gameObject, iTween.Hash("position",coinEndTarget.position,"time",randomtime, "easeType", iTween.EaseType.linear));
		
		iTween.FadeTo(this.gameObject, iTween.Hash("delay",randomtime,"time",0.5,"alpha",0, "onComplete", "CleanUp"));
	}
	
	void CleanUp (){
		print ("coin destroyed");
		// The coroutine runs on the camera script, so it keeps going after this coin is destroyed
		// on the next line.
		piggybankCameraBehaviourScript.StartCoroutine(piggybankCameraBehaviourScript.Action_CoinEaten());
		
		
		Destroy(this.gameObject);
		
	}
	
	void CoinEaten() {
		
	}
	

}
