// Scene train: the train runs round a closed path of points; its wheels have their axle on their local z.
using UnityEngine;

static partial class Scenes
{
	public static void Train()
	{
		// (10, 0, 0) is path[0]. Once speed is above 0, PathFollow's first step lands there and
		// heads on to path[1].
		var train = Obj("Train", new Vector3(10, 0, 0));
		var follow = train.AddComponent<PathFollow>();
		follow.path = new Vector3[8];
		for (int i = 0; i < 8; i++)
			follow.path[i] = new Vector3(10f * (float)System.Math.Cos(i * Mathf.PI / 4f), 0, 10f * (float)System.Math.Sin(i * Mathf.PI / 4f));
		for (int i = 0; i < 4; i++)
		{
			// Wheels 1 and 2 are on the -x side and 3 and 4 on +x. Even-numbered i is at z -1 and
			// odd i at +1. All are 0.5 below the train.
			var wheel = Obj("Wheel" + (i + 1), train.transform.position + new Vector3(i < 2 ? -0.6f : 0.6f, -0.5f, i % 2 == 0 ? -1f : 1f), typeof(Renderer));
			// Aims local z along world -x, across the first leg, which runs mostly along +z from
			// (10, 0, 0) to (7.07, 0, 7.07).
			wheel.transform.rotation = Quaternion.LookRotation(-Vector3.right);
			wheel.transform.parent = train.transform;
			wheel.AddComponent<Wheel>();
		}
		var smoke = Obj("Smoke", new Vector3(10, 1, 1), typeof(ParticleEmitter), typeof(ParticleAnimator));
		smoke.transform.parent = train.transform;

		var script = Camera<TrainCameraBehaviourScript>(new Vector3(20, 10, 0), train.transform.position, typeof(AudioSource));
		script.trainTransform = train.transform;
		script.trainPathFollowScript = follow;
		script.LocoSoundGameObject = Obj("LocoSound", Vector3.zero, typeof(AudioSource));
		script.LocoSoundGameObject.audio.clip = Clip("loco", 60f);
		script.Sound_Whistle1 = Clip("whistle1", 1f);
		script.Sound_Whistle2 = Clip("whistle2", 1f);
		script.emitter = smoke.GetComponent<ParticleEmitter>();
		script.particleAnimator = smoke.GetComponent<ParticleAnimator>();
		script.key = Obj("Key", new Vector3(10, 1, -1));
		script.key.transform.parent = train.transform;
		// The camera starts 10 up and 10 out from the train. This matches CameraHeight and lies
		// inside cameraDistanceRange of 6 to 12.
		script.CameraHeight = 10f;
		script.TargetCameraHeight = 3f;
		script.cameraDistanceRange = new Vector2(6f, 12f);
		script.maxCameraDistanceSpeed = 1f;
		script.speedBoost = 3f;
		script.speedBoostPerSecond = 6f;
		script.maxTrainSpeed = 9f;
		script.trainSpeedDrag = 0.3f;
		script.minimumDrag = 0.2f;
	}
}
