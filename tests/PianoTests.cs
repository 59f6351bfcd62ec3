/*
 * Presses, slides and releases the mouse over keys k_c4 and k_c4s in the piano scene. It checks
 * each key's colour and tilt and the printed note sounds, since the colours show how a key's state
 * changes while pressed, slid off and released.
 */
using UnityEngine;
using Xunit;

public class PianoTests
{
	static Renderer Key(string name) { return GameObject.Find(name).renderer; }

	[Fact]
	public void APressedKeyTiltsAndPlaysItsNoteAndSlidingMovesThePressToTheNextKey()
	{
		Play.Run("piano", "up");
		// Pressing turns the key red at once. Within 0.1 s it plays its note, turns blue and tilts
		// 5 degrees about z.
		Play.Do("down 146 384");
		Assert.Equal(Color.red, Key("k_c4").material.color);
		Assert.Contains("[sound] C4", Play.Do("wait 0.1"));
		Assert.Equal(Color.blue, Key("k_c4").material.color);
		Assert.Equal(5f, Key("k_c4").transform.eulerAngles.z, 3);

		// Sliding presses the next key and turns the first one green. After release, the first key
		// is white and level, and the second is green.
		var output = Play.Do("move 213 384", "wait 0.1");
		Assert.Contains("[sound] C4S", output);
		Assert.Equal(Color.blue, Key("k_c4s").material.color);
		Assert.Equal(Color.green, Key("k_c4").material.color);
		Play.Do("wait 0.3");
		Assert.Equal(Color.green, Key("k_c4").material.color);
		Play.Do("up", "wait 0.2");
		Assert.Equal(Color.white, Key("k_c4").material.color);
		Assert.Equal(0f, Mathf.DeltaAngle(0f, Key("k_c4").transform.eulerAngles.z), 3);
		Assert.Equal(Color.green, Key("k_c4s").material.color);
	}

	[Fact]
	public void AKeyWithNoClipLogsTheErrorAndStaysSilent()
	{
		Play.Run("piano", "up");
		// With no clip, a press logs the error and plays nothing, but the key still turns blue.
		GameObject.Find("k_c4").GetComponent<PianoKeyScript>().Sound_Note = null;
		var output = Play.Do("down 146 384", "wait 0.1");
		Assert.Contains("[error] DOWNNo Sound Assigned", output);
		Assert.DoesNotContain("[sound]", output);
		Assert.Equal(Color.blue, Key("k_c4").material.color);
		Play.Do("up");
	}
}
