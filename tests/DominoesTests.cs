/*
 * Drives the dominoes scene with the Play helper's typed commands, then checks the printed gui,
 * sound and log lines and the camera script's private list of spawned dominoes, which is read by
 * reflection. The one test follows a whole game: two drawn strokes, a push, collisions, and then
 * waiting until the scene clears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DominoesTests
{
	static List<GameObject> Dominoes
	{
		get
		{
			// Reads the private instance field by reflection. If the field is renamed, GetField
			// returns null and this fails with a null reference.
			return (List<GameObject>)typeof(DominoeCameraBehaviourScriptFSM).GetField("dominoes", BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(Camera.main.GetComponent<DominoeCameraBehaviourScriptFSM>());
		}
	}

	static int Count(string output, string line) { return output.Split('\n').Count(l => l == line); }

	[Fact]
	public void DrawnDominoesArePushedCountedOnceEachAndClearedWhenNoPushCameForTheAllowedTime()
	{
		Play.Run("dominoes", "up");
		Play.Do("down 300 384", "move 360 384", "move 420 384", "up");
		Assert.Equal(2, Dominoes.Count);
		Assert.True(Dominoes[0].rigidbody.isKinematic);
		// The second stroke on the same row brings the total to four. Afterwards every domino is
		// no longer kinematic and faces +x.
		Assert.Contains("[gui] Dominoes: 4", Play.Do("down 420 384", "move 480 384", "move 540 384", "up"));
		Assert.All(Dominoes, d => Assert.False(d.rigidbody.isKinematic));
		Assert.All(Dominoes, d => Assert.Equal(1f, d.transform.forward.x, 3));

		// After the push, the fourth domino in the list moves toward -x.
		Assert.Contains("[gui] Pushes: 1", Play.Do("tap Domino(Clone)"));
		Assert.True(Dominoes[3].rigidbody.velocity.x < 0f);
		// Two identical collide commands give one clack and a pushed run of 1, so a repeated
		// collision is counted once.
		var output = Play.Do("collide Domino(Clone) Domino(Clone)", "collide Domino(Clone) Domino(Clone)");
		Assert.Equal(1, Count(output, "[sound] DominoClack"));
		Assert.Contains("[gui] Pushed Run: 1", output);
		output = Play.Capture(() =>
		{
			// Sending OnCollisionEnter to all four dominoes adds three clacks, one for each domino
			// not yet counted, and prints the all-over message exactly once.
			foreach (var d in Dominoes) d.SendMessage("OnCollisionEnter", new Collision(Dominoes[0].GetComponent<Collider>()));
		});
		Assert.Equal(3, Count(output, "[sound] DominoClack"));
		Assert.Equal(1, Count(output, "Pushed All Over"));

		// The tap in the middle stops the four seconds from counting as one quiet stretch. The
		// timescale is reset only after one more second.
		Assert.DoesNotContain("Setting Timescale to 1.0", Play.Do("wait 2", "tap Domino(Clone)", "wait 2"));
		Assert.Contains("Setting Timescale to 1.0", Play.Do("wait 1"));
		// Two further seconds remove every domino and zero all three counters.
		output = Play.Do("wait 2");
		Assert.Null(GameObject.Find("Domino(Clone)"));
		Assert.Empty(Dominoes);
		Assert.Contains("[gui] Pushes: 0", output);
		Assert.Contains("[gui] Pushed Run: 0", output);
		Assert.Contains("[gui] Dominoes: 0", output);
	}
}
