/*
 * Drives the train scene with tap, press and wait commands, then checks the camera, sounds, speed,
 * smoke, key and wheel rotation through the live objects found by name.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TrainTests
{
	static TrainCameraBehaviourScript Script { get { return GameObject.Find("MainCamera").GetComponent<TrainCameraBehaviourScript>(); } }
	static Transform Train { get { return GameObject.Find("Train").transform; } }
	static float Speed { get { return Script.trainPathFollowScript.speed; } }
	/// <summary>
	/// Counts output lines of the form "[sound] clip" ending in a newline; the clip is a regex
	/// fragment, so "whistle." matches both whistles.
	/// </summary>
	static int Count(string output, string clip) { return Regex.Matches(output, @"\[sound\] " + clip + "\n").Count; }

	[Fact]
	public void CameraComesDownThenTapsDriveTheTrainWithSmokeKeyAndCameraUntilDragStopsIt()
	{
		Play.Run("train", "tap Train");
		Assert.Equal(0f, Script.trainPathFollowSpeed);
		// At start the camera sits above its target height and only settles there within three
		// seconds.
		Assert.True(Script.CameraHeight > Script.TargetCameraHeight + 0.1f);
		Play.Do("wait 3");
		Assert.True(Script.CameraHeight < Script.TargetCameraHeight + 0.1f);

		// Three taps in about a second must start the loco sound and blow each whistle exactly
		// once.
		var output = Play.Do("tap Train", "wait 0.3", "tap Train", "wait 0.3", "tap Train", "wait 0.5");
		Assert.Equal(1, Count(output, "loco"));
		Assert.Equal(1, Count(output, "whistle1"));
		Assert.Equal(1, Count(output, "whistle2"));
		Assert.True(Speed > 7f);
		Assert.InRange(Train.position.magnitude, 9.2f, 10.01f);
		Assert.True(Train.position.z > 1f);
		// Smoke emission follows speed times 6, capped at 100; for example, a speed of 8 gives 48.
		Assert.Equal(Mathf.Min(100f, Speed * 6f), Script.emitter.minEmission, 4);
		Assert.Equal(Script.emitter.minEmission, Script.emitter.maxEmission);
		Assert.Equal(-Speed / 10f, Script.particleAnimator.force.z, 4);
		Assert.NotEqual(0f, Script.key.transform.localRotation.x);
		var camera = Script.transform;
		Assert.True(Script.workingCameraDistance > Script.cameraDistanceRange.x + 1f);
		Assert.Equal(Train.position.y + Script.CameraHeight, camera.position.y, 3);
		// A dot product above 0.99 keeps the camera pointing at the train to within about 8
		// degrees.
		Assert.True(Vector3.Dot(camera.forward, (Train.position - camera.position).normalized) > 0.99f);

		Play.Do("wait 20");
		var stop = Train.position;
		Assert.Equal(0f, Speed);
		Assert.False(Script.LocoSoundGameObject.audio.isPlaying);
		// Once the drag has stopped the train, a further second prints nothing and the train stays
		// in place.
		Assert.Equal("", Play.Do("wait 1"));
		Assert.Equal(stop, Train.position);
		Assert.Equal(Script.cameraDistanceRange.x, Script.workingCameraDistance, 1);
	}

	[Fact]
	public void WhistlesBlowAgainOnlyAfterTheSpeedFellBelowThem()
	{
		// A fourth tap is added, but while the speed stays above a whistle's threshold that
		// whistle does not blow again.
		var output = Play.Run("train", "wait 3", "tap Train", "wait 0.3", "tap Train", "wait 0.3", "tap Train", "wait 0.5", "tap Train", "wait 0.5");
		Assert.Equal(1, Count(output, "whistle1"));
		Assert.Equal(1, Count(output, "whistle2"));
		Assert.Equal(0, Count(Play.Do("wait 3"), "whistle."));
		Assert.True(Script.trainPathFollowSpeed < 4f);
		// After slowing below 4, a single tap blows only the first whistle.
		output = Play.Do("tap Train", "wait 1");
		Assert.Equal(1, Count(output, "whistle1"));
		Assert.Equal(0, Count(output, "whistle2"));
	}

	[Fact]
	public void SpeedIsCappedAndWheelsTurnByTheDistanceMoved()
	{
		Play.Run("train", "wait 3");
		var wheels = Enumerable.Range(1, 4).Select(i => GameObject.Find("Wheel" + i).transform).ToArray();
		bool capped = false;
		float travelled = 0f;
		for (int i = 0; i < 300; i++)
		{
			var last = Train.position;
			var turns = wheels.Select(w => w.localRotation).ToArray();
			// For the first 100 steps the mouse goes down at every 20th step and up on the next,
			// five presses in all; every other step waits 0.02 seconds.
			Play.Do(i >= 100 || i % 20 > 1 ? "wait 0.02" : i % 20 == 0 ? "down 512 384" : "up");
			Assert.True(Speed <= Script.maxTrainSpeed);
			capped |= Speed == Script.maxTrainSpeed;
			float move = (Train.position - last).magnitude;
			travelled += move;
			for (int w = 0; w < 4; w++)
			{
				var turn = Quaternion.Inverse(turns[w]) * wheels[w].localRotation;
				// Taking the relative turn as a pure z rotation, twice the arcsine of its z part
				// is the angle in degrees, which must equal minus 360 per π units moved, so moving
				// π units turns a wheel back one full turn.
				Assert.Equal(-move / Mathf.PI * 360f, 2f * Mathf.Asin(turn.z) * Mathf.Rad2Deg, 1);
			}
		}
		Assert.True(capped);
		Assert.True(travelled > 20f);
	}
}
