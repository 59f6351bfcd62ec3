/*
 * Plays one full cycle of the spinning top. A tap spins it, and the sound volume and spark
 * emission fall as it slows, until a single stop message. A tap then resets it upright and
 * kinematic in about a second, and a further tap spins it again.
 */
using UnityEngine;
using Xunit;

public class SpinningTopTests
{
	[Fact]
	public void ATapSpinsTheTopWithSoundAndSparksUntilItStopsThenTheNextTapSendsItHome()
	{
		var output = Play.Run("spinningtop", "wait 0.1", "tap spintop", "wait 0.5");
		Assert.Contains("[sound] spin", output);
		Assert.Contains("SpinningTop: Spin!", output);
		var top = GameObject.Find("spintop").GetComponent<SpinningTop>();
		float volume = top.audio.volume, sparks = top.sparkParticles.minEmission;
		// Volume and emission are read mid-spin; a second later both must be lower while the sound
		// still plays.
		Assert.InRange(volume, 0.1f, 0.99f);
		Assert.InRange(sparks, 1f, 800f);
		Assert.True(Vector3.Angle(top.transform.forward, Vector3.forward) > 10f);

		output = Play.Do("wait 1");
		Assert.DoesNotContain("Stopped spinning", output);
		Assert.True(top.audio.volume < volume && top.sparkParticles.minEmission < sparks);
		Assert.True(top.audio.isPlaying);

		output = Play.Do("wait 3");
		// The stop is logged exactly once within 4.5 s of the tap.
		Assert.Single(output.Split('\n'), l => l == "Stopped spinning");
		Assert.False(top.audio.isPlaying);

		output = Play.Do("tap spintop", "wait 0.9");
		Assert.Contains("SpinningTop: Resetting!", output);
		// The reset takes between 0.9 s and 1.1 s. At its end the top faces forward again to
		// within 0.1 degrees.
		Assert.DoesNotContain("Reset_Complete", output);
		Assert.Contains("Stopped Reset", Play.Do("wait 0.2"));
		Assert.True(Vector3.Angle(top.transform.forward, Vector3.forward) < 0.1f);
		Assert.True(top.rigidbody.isKinematic);

		Assert.Contains("SpinningTop: Spin!", Play.Do("tap spintop"));
		Assert.False(top.rigidbody.isKinematic);
	}
}
