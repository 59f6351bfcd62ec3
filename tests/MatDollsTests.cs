using System.Linq;
using UnityEngine;
using Xunit;

public class MatDollsTests
{
	static MatDollsCameraBehaviourScript2 Dolls { get { return Camera.main.GetComponent<MatDollsCameraBehaviourScript2>(); } }
	static AnimationState State(string clip) { return Dolls.dollAnimationMaster[clip]; }
	static int Count(string output, string line) { return output.Split('\n').Count(l => l == line); }

	/// <summary>Holds the mouse down over a doll's centre.</summary>
	static string Down(string doll)
	{
		var p = Camera.main.WorldToScreenPoint(GameObject.Find(doll).transform.position);
		return "down " + p.x + " " + p.y;
	}

	[Fact]
	public void TheTopDollClosesTheOthersOpenWithTheirSoundsAndTheCameraFollows()
	{
		var output = Play.Run("matdolls", "tap doll1");
		Assert.Equal(-1f, State("doll1").speed);
		Assert.True(Dolls.dollAnimationMaster.IsPlaying("doll1"));
		Assert.Equal(1, Count(output, "[sound] open"));
		Assert.Equal(1, Count(output, "[emit] OpenParticle"));
		Assert.True(Dolls.animationColliderPairs[1].collider.enabled);
		Assert.False(Dolls.animationColliderPairs[2].collider.enabled);
		Assert.Equal("DollShadow", Dolls.followScript.target.name);

		// Held on the second doll: its clip plays forward from 0, where the landing sound plays
		// (the top doll left the dolls open); at its end the open sound and particles, once;
		// the release plays it again from 0, and the landing sound with it.
		output = Play.Do("wait 1.5", Down("doll2"), "wait 0.5");
		Assert.Equal(1f, State("doll2").speed);
		Assert.True(Dolls.animationColliderPairs[2].collider.enabled);
		Assert.Equal(1, Count(output, "[sound] landing"));
		output = Play.Do("wait 1.5");
		Assert.False(Dolls.dollAnimationMaster.isPlaying);
		Assert.Equal(1, Count(output, "[sound] open"));
		Assert.Equal(1, Count(output, "[emit] OpenParticle"));
		output = Play.Do("up", "wait 0.1");
		Assert.Equal(1, Count(output, "[sound] landing"));
		Assert.DoesNotContain("[sound] open", output);
	}

	[Fact]
	public void ATapOnNoDollOrOnNothingStopsTheClipAndReturnsTheCameraToTheRoot()
	{
		Play.Run("matdolls", "tap doll1", "wait 1", "tap doll2");
		Assert.True(Dolls.dollAnimationMaster.IsPlaying("doll2"));
		Play.Do("down 512 40", "up");
		Assert.False(Dolls.dollAnimationMaster.isPlaying);
		Assert.Equal("MatdollRootObject", Dolls.followScript.target.name);

		// A tap on empty space, where the ray hits nothing at all, does the same.
		Play.Do("tap doll2", "wait 0.3");
		Play.Do("down 512 760", "up");
		Assert.False(Dolls.dollAnimationMaster.isPlaying);
		Assert.Equal("MatdollRootObject", Dolls.followScript.target.name);
	}
}
