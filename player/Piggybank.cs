// Scene piggybank: the pig faces 250 degrees (where the script rolls its eyes from), the camera in front of it.
using UnityEngine;

static partial class Scenes
{
	/// <summary>A point in the pig's frame: x to its right, y up, z out of its face.</summary>
	static Vector3 Pig(float x, float y, float z)
	{
		// Turns a point 250 degrees about y. Pig(0, 0, 1), one unit out of the face, is about
		// (-0.94, 0, -0.34) in the world.
		return Quaternion.Euler(0, 250, 0) * new Vector3(x, y, z);
	}

	public static void Piggybank()
	{
		var piggy = Camera<PiggybankCameraBehaviourScript>(Pig(0, 3, 8), Vector3.zero, typeof(AudioSource));
		var views = new[] { Pig(0, 3, 8), Pig(-5, 5, 5) };
		piggy.cameraPositions = new Transform[views.Length];
		for (int i = 0; i < views.Length; i++)
		{
			piggy.cameraPositions[i] = Obj("CameraPosition" + i, views[i], typeof(Camera)).transform;
			// LookRotation of the negated position aims each view at the origin, as Camera does
			// for the main camera, whose start matches view 0.
			piggy.cameraPositions[i].rotation = Quaternion.LookRotation(-views[i]);
		}
		piggy.MaxCoins = 3;

		var pig = Obj("PiggyBank", new Vector3(0, 0.8f, 0), typeof(Renderer));
		pig.transform.rotation = Quaternion.Euler(0, 250, 0);
		// The body collider is a 1.6 cube centred on the pig at y 0.8, so its bottom is at 0. That
		// is the top of CubeFloorCollider, which is centred at y -0.5 and 1 high.
		Box("PiggyBodyCollider", pig.transform.position, new Vector3(1.6f, 1.6f, 1.6f)).transform.parent = pig.transform;
		// Eye places are measured from the origin, not from the pig. At y 1.4 they are 0.6 above
		// the pig's centre, 0.3 to either side and 0.8 out of its face.
		foreach (var eye in new[] { Obj("EyeLeft", Pig(-0.3f, 1.4f, 0.8f), typeof(Renderer)), Obj("EyeRight", Pig(0.3f, 1.4f, 0.8f), typeof(Renderer)) })
		{
			eye.transform.rotation = pig.transform.rotation;
			eye.transform.parent = pig.transform;
		}

		Box("CubeFloorCollider", Pig(0, -0.5f, 4), new Vector3(16, 1, 16)).transform.rotation = pig.transform.rotation;
		Box("TouchPot", Pig(-2.5f, 0.4f, 1), new Vector3(1, 0.8f, 1));
		// Four coins 1.6 apart along the pig's x (-2.4, -0.8, 0.8, 2.4) and 3 out in front. Each
		// is 0.1 thick and centred at 0.05, so it rests on the floor at 0.
		for (int i = 0; i < 4; i++)
			Box("coinactive" + (i + 1), Pig(-2.4f + 1.6f * i, 0.05f, 3), new Vector3(0.6f, 0.1f, 0.6f)).AddComponent<Rigidbody>();
		piggy.CoinStartTarget = Obj("CoinStartTarget", Pig(-2.5f, 1, 1)).transform;
		piggy.CoinEndTarget = Obj("CoinEndTarget", new Vector3(0, 1.9f, 0)).transform;

		var coin = Template(Obj("Coin", Vector3.zero));
		var core = Obj("CoinCore", Vector3.zero, typeof(Renderer));
		core.transform.parent = coin.transform;
		coin.AddComponent<CoinBehaviourScript>().coreGameobject = core;
		piggy.CoinEatPrefab = coin;

		var burst = Template(Box("CoinBurst", Vector3.zero, new Vector3(0.4f, 0.05f, 0.4f)));
		burst.AddComponent<Rigidbody>();
		burst.AddComponent<AudioSource>().clip = Clip("Coin Tuh", 0.3f);
		burst.AddComponent<CoinBurstScript>();
		piggy.CoinBurstPrefab = burst;

		piggy.Sound_CoinEnter = Clip("Coin Enter", 0.5f);
		piggy.Sound_YumYum = Clip("Yum Yum", 1f);
		piggy.Sound_Tasty = Clip("Tasty", 1f);
		piggy.Sound_Knock = Clip("Knock", 0.5f);
		piggy.Sound_OinkOink = Clip("Oink Oink", 1f);
		piggy.Sound_EEThatTickled = Clip("That Tickled", 1f);
		piggy.Sound_WhosThere = Clip("Who's There", 1f);
	}
}
