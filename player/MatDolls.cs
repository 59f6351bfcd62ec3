// Scene matdolls: nesting dolls that a tap opens (the top one closes) on one shared Animation.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Three dolls, doll1 to doll3; each pair joins a clip on the shared Animation to the box
	/// collider with the same name.
	/// </summary>
	public static void Matdolls()
	{
		// The camera starts where SmoothFollow3D keeps it for MatdollRootObject.
		var camera = Camera<MatDollsCameraBehaviourScript2>(new Vector3(0, 1, -3), Vector3.zero, typeof(AudioSource), typeof(SmoothFollow3D));
		camera.followScript = camera.GetComponent<SmoothFollow3D>();
		camera.Sound_Open = Clip("open", 0.5f);
		camera.Sound_Landing = Clip("landing", 0.5f);
		camera.Sound_Cheer = Clip("cheer", 1f);
		camera.OpenParticle = Obj("OpenParticle", new Vector3(0, 0.5f, 0), typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		camera.dollAnimationMaster = Obj("MatdollRootObject", Vector3.zero, typeof(Animation)).GetComponent<Animation>();
		Obj("DollShadow", new Vector3(0, -0.3f, 0));
		Box("Table", new Vector3(0, -1.5f, -2), new Vector3(12, 1, 14));
		camera.animationColliderPairs = new List<MatDollsCameraBehaviourScript2.AnimationColliderPair>();
		for (int i = 0; i < 3; i++)
		{
			var clip = new AnimationClip { name = "doll" + (i + 1), length = 1f };
			camera.dollAnimationMaster.AddClip(clip, clip.name);
			float size = 1f - 0.2f * i;
			// Each doll is 0.2 smaller than the one before and ends at y -1, the top of the Table
			// box (centre -1.5, 1 high). doll1 (size 1) is 1.4 high and centred at -0.3. doll2
			// (size 0.8) is 1.12 high and centred at -0.44.
			var doll = Box(clip.name, new Vector3(-1.2f + 1.2f * i, size * 0.7f - 1f, 0), new Vector3(0.9f * size, 1.4f * size, 0.9f * size));
			// Only doll1's collider starts enabled, so the outer doll is the only one the first
			// tap can hit.
			doll.GetComponent<Collider>().enabled = i == 0;
			camera.animationColliderPairs.Add(new MatDollsCameraBehaviourScript2.AnimationColliderPair { clip = clip, collider = doll.GetComponent<Collider>() });
		}
		// The master Animation starts on doll1's clip, the first entry of the pairs list.
		camera.dollAnimationMaster.clip = camera.animationColliderPairs[0].clip;
	}
}
