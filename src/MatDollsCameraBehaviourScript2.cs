/*
 * Opens and closes nested dolls from touch or mouse input through one shared Animation component.
 * Start repeats the MyUpdate coroutine, one pass per frame, while runmyupdate stays true. When a
 * touch begins or ends, its hit collider is matched to an index in animationColliderPairs. That
 * pair's clip plays forward, or backward for index 0, the next pair's collider is enabled and the
 * follow camera is retargeted. For each tracked touch, the clicked clip's playback fraction then
 * toggles its collider and plays the open or landing sound once per transition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatDollsCameraBehaviourScript2 : MonoBehaviour {
	
	/// <summary>
	/// Set when the clicked clip reaches its end and cleared when it returns to its start, so
	/// Sound_Open and Sound_Landing each play once per full open or close.
	/// </summary>
	private bool fullyopened=false;
	
	public Animation dollAnimationMaster;
	public AudioClip Sound_Open;
	public AudioClip Sound_Landing;
	public AudioClip Sound_Cheer;
	public ParticleEmitter OpenParticle;
	
	
	/// <summary>
	/// List order defines the doll order; index 0 is the top doll, whose clip is played in reverse.
	/// </summary>
	[System.Serializable]
	public class AnimationColliderPair{
		public AnimationClip clip;
		public Collider collider;
	}
	
	/// <summary>
	/// Index of the pair hit by the last began or ended touch, or -1 for none; it persists across
	/// frames and drives the progress check further down.
	/// </summary>
	public int clickindex;
	public int previousanimationindex;
	public bool lastdirectionforward;
	public int dollindex = 0; //we need this because the animations/colliders are shared on all dolls, we are not swapping references when opening up matdolls
	public List<AnimationColliderPair> animationColliderPairs;
	
	public SmoothFollow3D followScript;
	
	private TouchSystem touchSystem = new TouchSystem();
	private bool runmyupdate = true;
	
	public float previousfirstanimationspeed=-1.0f;
	
	/// <summary>
	/// Yielding on StartCoroutine waits for MyUpdate, which yields once at its end, so the loop
	/// advances one frame per pass.
	/// </summary>
	IEnumerator Start () {
		
		iTween.CameraFadeAdd();
		while (runmyupdate) {
			yield return StartCoroutine ( MyUpdate() );
		}
		
		yield return null;
		
	}
	
	
	IEnumerator MyUpdate () {

		touchSystem.CaptureTouchInputLoop(camera);
		touchSystem.AddMouseTouch(camera);

		foreach (TouchSystem.TouchData touchData in touchSystem.touchdata.Values) {
			touchData.DebugLogNow();
			if (touchData.currentphase == TouchPhase.Began || touchData.currentphase == TouchPhase.Ended){
				
				// Both the start and the end of a touch redo the selection; if several pairs share
				// the hit collider, the last one in the list wins.
				clickindex = -1;
				if (touchData.currentGameobject!=null){
					for (int i=0; i < animationColliderPairs.Count; i++){
						if (animationColliderPairs[i].collider==touchData.rayCastHit.collider){
							clickindex = i;
							animationColliderPairs[clickindex].clip.wrapMode = WrapMode.Once;
						}
					}
					
				} else {
					Debug.Log ("null");
					
				}
				
				string currentanimation=" nulled animation or not playing"; 
				string currentcollider="nulled collider or not playing";
				
				// The pair at dollindex only feeds this debug message; nothing in this class
				// changes dollindex.
				if (animationColliderPairs[dollindex].clip != null){
					currentanimation = animationColliderPairs[dollindex].clip.name;
				}
				if (dollAnimationMaster.IsPlaying(animationColliderPairs[dollindex].clip.name)){
					currentanimation = animationColliderPairs[dollindex].clip.name;
				}
				if (animationColliderPairs[dollindex].collider != null){
					currentcollider = animationColliderPairs[dollindex].collider.name;
				}
				string message = string.Format ("doll (){0}, animation {1}, collider{2} ",dollindex,currentanimation,currentcollider);
				Debug.Log (message);
				
				
				// Only the previously started clip is stopped, and only when its index is inside
				// the list.
				if (dollAnimationMaster.isPlaying) { //if any animation is playing
					Debug.Log ("still playing a doll animation "+previousanimationindex);
					if (previousanimationindex < animationColliderPairs.Count){
						dollAnimationMaster.Stop(animationColliderPairs[previousanimationindex].clip.name);
					}
				} 
					if (clickindex>=0){
						// Equal indices leave lastdirectionforward unchanged.
						if (clickindex > previousanimationindex){
							lastdirectionforward = true;
						} else if (clickindex < previousanimationindex){
							lastdirectionforward = false;
						}
						previousanimationindex = clickindex;
						Debug.Log ("last animation was: index="+previousanimationindex+ "direction="+lastdirectionforward);
						
						// Index 0 starts at its last frame with speed -1, so the clip runs
						// backward and closes; other indices restart from time 0 at normal speed.
						if (clickindex == 0){  //top doll clicked so reverse the animation to close it
							dollAnimationMaster[animationColliderPairs[clickindex].clip.name].time = dollAnimationMaster[animationColliderPairs[clickindex].clip.name].length;
							dollAnimationMaster[animationColliderPairs[clickindex].clip.name].speed = -1.0f;
						} else {
							dollAnimationMaster[animationColliderPairs[clickindex].clip.name].time = 0.0f;
							dollAnimationMaster[animationColliderPairs[clickindex].clip.name].speed = 1.0f;
						}
						dollAnimationMaster.Play(animationColliderPairs[clickindex].clip.name);
						if (clickindex + 1 < animationColliderPairs.Count){
							// The next doll becomes touchable as soon as this clip starts.
							animationColliderPairs[clickindex+1].collider.enabled=true;
						}
						followScript.target = GameObject.Find("DollShadow").transform;
					} else {
						lastdirectionforward=false;
						dollAnimationMaster.Stop(animationColliderPairs[previousanimationindex].clip.name);
						followScript.target = GameObject.Find("MatdollRootObject").transform;
					}
				dollAnimationMaster.enabled = true;
				
			}
			if (clickindex>=0){
				
				Debug.Log("exist clickindex="+clickindex + "& dolllength="+dollAnimationMaster.clip.length +" & percentage="+(dollAnimationMaster[animationColliderPairs[clickindex].clip.name].time/dollAnimationMaster[animationColliderPairs[clickindex].clip.name].length));
				// Progress is time divided by length; e.g. time 1.5 on a 1.5 s clip gives 1.0
				// (fully open), and a reversed clip reaching time 0 gives 0.0 (landed).
				if (dollAnimationMaster[animationColliderPairs[clickindex].clip.name].time/dollAnimationMaster[animationColliderPairs[clickindex].clip.name].length >= 1.0f){
					
					animationColliderPairs[clickindex].collider.enabled=true;
					if (fullyopened == false){
						audio.PlayOneShot(Sound_Open);
						OpenParticle.Emit();
						fullyopened = true;
					}
				} else if (dollAnimationMaster[animationColliderPairs[clickindex].clip.name].time/dollAnimationMaster[animationColliderPairs[clickindex].clip.name].length <= 0.0f){
					
					if (fullyopened == true){
						audio.PlayOneShot(Sound_Landing);
						fullyopened = false;
					}
					
				} else {
					// Mid-play the collider is off, so raycasts cannot select this doll until its
					// fraction reaches 1 and the collider is enabled again.
					animationColliderPairs[clickindex].collider.enabled=false;
					if (animationColliderPairs[clickindex].clip.wrapMode != WrapMode.Once){
						animationColliderPairs[clickindex].clip.wrapMode = WrapMode.Once;
					}
					
				}
				
			}
		}
		
		yield return null;
		
	}

}
