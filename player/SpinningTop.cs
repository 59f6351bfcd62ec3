// Scene spinningtop: a top that a tap spins, with its sound and sparks, and the next tap sends home.
using UnityEngine;

static partial class Scenes
{
	public static void Spinningtop()
	{
		var camera = Camera<SpinningTopCameraBehaviourScript>(new Vector3(0, 2, -6), Vector3.zero);
		var top = Box("spintop", Vector3.zero, new Vector3(1, 1.2f, 1));
		top.AddComponent<AudioSource>().clip = Clip("spin", 10f);
		// A light top: one frame of TorqueSpin gives 30 rad/s, the drag stops it in about 3 s.
		var body = top.AddComponent<Rigidbody>();
		body.mass = 0.02f;
		body.angularDrag = 2f;
		camera.spintop = top.AddComponent<SpinningTop>();
		camera.spintop.TorqueSpin = 30f;
		camera.spintop.spinningtopCamera = camera.gameObject;
		var sparks = Obj("sparks", new Vector3(0, -0.6f, 0), typeof(ParticleEmitter));
		sparks.transform.parent = top.transform;
		camera.spintop.sparkParticles = sparks.GetComponent<ParticleEmitter>();
	}
}
