/*
 * Fades a spawned object to transparent after a delay and destroys it, and plays its sound when it
 * hits anything not named CoinBurst(Clone).
 */
using UnityEngine;

public class CoinBurstScript : MonoBehaviour {
	
	public float fadedelay = 3.0f;
	public float fadetime = 3.0f;
		
	// Use this for initialization
	void Start () {
		// A transparent shader is needed for the alpha fade to show; by default CleanUp runs after
		// 3 s of delay plus 3 s of fade.
		Shader shader = Shader.Find ("Transparent/Diffuse");
        renderer.material.shader = shader;
		iTween.FadeTo(this.gameObject, iTween.Hash("delay",fadedelay,"time",fadetime,"alpha",0, "onComplete", "CleanUp"));
	}
	
	void CleanUp (){
		Destroy(this.gameObject);
	}
	
	void OnCollisionEnter (Collision collision) {
		Debug.Log ("OnCollisionEnter", gameObject);
		
		foreach (ContactPoint contact in collision.contacts) {
			    if (contact.otherCollider.gameObject.name != "CoinBurst(Clone)"){
					audio.Play();
				}
			}
	}
	
	
}
