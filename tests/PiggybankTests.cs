/*
 * Plays the piggybank scene with taps, waits and collide commands. It checks coins flying from the
 * pot, the slow-motion burst after the last coin of a round, pokes at the pig, and the eyes
 * turning toward a floor tap. Taps that must be spaced apart are separated by Thread.Sleep, which
 * is real time, between Play.Do calls.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class PiggybankTests
{
	/// <summary>
	/// Matches either of the two poke sounds.
	/// </summary>
	const string Poked = @"\[sound\] (Oink Oink|That Tickled)";

	static string Until(string text)
	{
		var output = "";
		// Polls in 0.02 s waits up to 500 times, which is 10 s of scene time. It returns all the
		// output so far, and that output lacks the text if the polling ran out.
		for (int i = 0; i < 500 && !output.Contains(text); i++) output += Play.Do("wait 0.02");
		return output;
	}

	/// <summary>Counts the objects of a name; they are renamed on the way.</summary>
	static int Count(string name)
	{
		int count = 0;
		// Find returns one object at a time, so each object found is renamed to drop it from the
		// next search. The objects keep the new name afterwards.
		for (GameObject go; (go = GameObject.Find(name)) != null; count++) go.name = "counted";
		return count;
	}

	static string Sounds(string output)
	{
		// Strips the 8-character "[sound] " prefix and joins the names with commas; for example,
		// "[sound] Tasty" gives "Tasty".
		return string.Join(",", output.Split('\n').Where(line => line.StartsWith("[sound] ")).Select(line => line.Substring(8).Trim()));
	}

	[Fact]
	public void CoinsFromThePotAreEatenOneAtATimeAndTheLastOfARoundBurstsInSlowMotion()
	{
		Play.Run("piggybank");
		var pig = GameObject.Find("PiggyBank").transform;
		var output = "";
		for (int i = 0; i < 3; i++)
		{
			Thread.Sleep(260);
			output += Play.Do("tap TouchPot");
		}
		Transform coin = GameObject.Find("Coin(Clone)").transform, core = GameObject.Find("CoinCore").transform;
		output += Play.Do("wait 0.5");
		// Half a second in, the coin has left its start target, and the core is lined up with it
		// in x and z.
		Assert.True(Vector3.Distance(coin.position, GameObject.Find("CoinStartTarget").transform.position) > 0.5f);
		Assert.Equal(coin.position.x, core.position.x, 3);
		Assert.Equal(coin.position.z, core.position.z, 3);
		// By 2.6 s all three coins are eaten, and a fourth pot tap starts no coin during the
		// burst.
		output += Play.Do("wait 2.1");
		Assert.Contains("3 coins eaten from max 3", output);
		Assert.Null(GameObject.Find("Coin(Clone)"));
		Thread.Sleep(260);
		var tap = Play.Do("tap TouchPot");
		Assert.DoesNotContain("coin move started", tap);

		// Each coin gives Coin Enter and then one of two eating sounds, three times in all, before
		// the burst.
		Assert.Matches("^(Coin Enter,(Yum Yum|Tasty),?){3}$", Sounds(output + tap + Until("Burst Fun!!!!")));
		// During the burst the pig is stretched and time runs at half speed. After 8.6 s more,
		// both are restored, the camera is back and six burst coins exist.
		Assert.True(pig.localScale.x > 1.2f && pig.localScale.z > 1.25f);
		Assert.Equal(0.5f, Time.timeScale);

		Play.Do("wait 8.6");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Vector3.one, pig.localScale);
		Assert.True(Vector3.Distance(Camera.main.transform.position, GameObject.Find("CameraPosition1").transform.position) < 0.01f);
		Assert.Equal(6, Count("CoinBurst(Clone)"));
		Thread.Sleep(260);
		Assert.Contains("coin move started", Play.Do("tap TouchPot"));
	}

	[Fact]
	public void APokeShakesThePigAndThrowsABurstCoinATappedCoinJumpsAndAFloorTapKnocks()
	{
		Play.Run("piggybank");
		Assert.Matches(Poked, Play.Do("tap PiggyBodyCollider"));
		Assert.NotNull(GameObject.Find("PiggyBank").GetComponent<iTween>());
		var burst = GameObject.Find("CoinBurst(Clone)");
		// The burst coin makes a sound on the floor but not on another burst coin.
		Assert.Contains("[sound] Coin Tuh", Play.Do("collide CoinBurst(Clone) CubeFloorCollider"));
		Assert.DoesNotContain("[sound]", Play.Do("collide CoinBurst(Clone) CoinBurst(Clone)"));

		Play.Do("tap coinactive2");
		Assert.True(GameObject.Find("coinactive2").rigidbody.velocity.y > 0f);
		Assert.Equal(Vector3.zero, GameObject.Find("coinactive1").rigidbody.velocity);
		Assert.Matches(@"\[sound\] Knock\s[\s\S]*\[sound\] Who's There", Play.Do("tap CubeFloorCollider"));

		// The burst coin is fading by 4.8 s and is gone by 6 s.
		Play.Do("wait 4.8");
		Assert.True(burst != null && burst.renderer.material.color.a < 1f);
		Play.Do("wait 1.2");
		Assert.True(burst == null);
	}

	[Fact]
	public void PokesAreHalfASecondApartAndNotWhileACoinFlies()
	{
		Play.Run("piggybank");
		Assert.Matches(Poked, Play.Do("tap PiggyBodyCollider"));
		// A second poke straight away is ignored. A flying coin also blocks pokes, and 2.6 s later
		// they work again.
		Assert.DoesNotMatch(Poked, Play.Do("tap PiggyBodyCollider"));
		Thread.Sleep(510);
		Play.Do("tap TouchPot");
		Assert.DoesNotMatch(Poked, Play.Do("tap PiggyBodyCollider"));
		Play.Do("wait 2.6");
		Assert.Matches(Poked, Play.Do("tap PiggyBodyCollider"));
	}

	[Fact]
	public void AFloorTapTurnsBothEyesTowardThePointByAtMostEyeAngleMax()
	{
		Play.Run("piggybank");
		Transform left = GameObject.Find("EyeLeft").transform, right = GameObject.Find("EyeRight").transform;
		var start = GameObject.Find("EyeLeft(Clone)").transform.position;
		RaycastHit hit;
		// The hit point is taken before the tap so that the expected direction, flattened to the
		// horizontal, can be compared with both eyes' forward vectors.
		Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(20, 200, 0)), out hit);
		Play.Do("down 20 200", "up", "wait 2.1");
		var toward = hit.point - start;
		toward.y = 0;
		Assert.True(Vector3.Angle(left.forward, toward) < 0.5f);
		Assert.True(Vector3.Angle(right.forward, toward) < 0.5f);

		Play.Do("down 1000 400", "up", "wait 2.1");
		// A tap far to the right asks for more than the allowed turn, so both eyes stop at a yaw
		// of 185 degrees.
		Assert.Equal(185f, left.eulerAngles.y, 2);
		Assert.Equal(185f, right.eulerAngles.y, 2);
	}
}
