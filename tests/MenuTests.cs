/*
 * Loads the intro and intro2 menu scenes and checks fsm, load and url lines together with the
 * alpha of the camera fade. Tiles and buttons fade the screen out before their scene loads.
 * ApplicationModel.firstload decides whether the intro flies in, and in the free version the
 * locked tiles open a purchase panel.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Alpha of the fade object's material; above 0.9 means the screen is nearly faded out.
	/// </summary>
	static float Fade { get { return GameObject.Find("iTween Camera Fade").renderer.material.color.a; } }

	[Fact]
	public void IntroFliesInOnTheFirstLoadOnlyAndTellsTheVersionManager()
	{
		// firstload is static and shared between tests, so it is set before the run. Reloading
		// intro in the same test then takes the NoFlyIn path.
		ApplicationModel.firstload = true;
		var output = Play.Run("intro");
		Assert.Contains("[fsm] MainCamera FSM: FlyIn", output);
		Assert.Contains("[fsm] VersionManager FSM: StartComplete", output);
		Assert.Contains("[fsm] MainCamera FSM: NoFlyIn", Play.Do("load intro", "wait 0.1"));
	}

	[Fact]
	public void IntroOpensTheFirstTileAndGatesTheOthersInTheFreeVersion()
	{
		Play.Run("intro");
		Assert.Contains("ShowPaidAction", Play.Do("tap BlockSelectPrefab2"));
		Assert.NotNull(GameObject.Find("paidPlane"));
		Assert.Contains("[url] " + ApplicationModel.androidfullappurl, Play.Do("tap buyButton"));
		Assert.Contains("ClosePaidAction", Play.Do("tap BlockSelectPrefab3"));
		Assert.Null(GameObject.Find("buyButton"));

		// A second tile tap during the fade neither loads a scene nor opens the paid panel. The
		// load comes between 1.8 s and 2.0 s after the first tap (0.5 + 1.3, then + 0.2).
		var output = Play.Do("tap BlockSelectPrefab1", "wait 0.5", "tap BlockSelectPrefab2", "tap BlockSelectPrefab1", "wait 1.3");
		Assert.DoesNotContain("[load]", output);
		Assert.DoesNotContain("ShowPaidAction", output);
		Assert.True(Fade > 0.9f);
		Assert.Contains("[load] piggybank", Play.Do("wait 0.2"));
	}

	[Fact]
	public void IntroAboutButtonAtTheBottomLeftFadesThenLoadsAbout()
	{
		Play.Run("intro");
		// Turned on here so that the test can check the scene turns multi-touch off.
		Input.multiTouchEnabled = true;
		Assert.DoesNotContain("[load]", Play.Do("down 20 20", "up", "wait 1.9"));
		Assert.True(Fade > 0.9f);
		Assert.Contains("[load] about", Play.Do("wait 0.2"));
		Assert.False(Input.multiTouchEnabled);
	}

	[Fact]
	public void Intro2TilesFadeForTwoSecondsThenLoadTheirScenesAndTheShowcaseTurns()
	{
		string[] scenes = { "piggybank", "train", "blocks", "blocks2", "dominoes", "piano" };
		for (int i = 0; i < 6; i++)
		{
			Play.Run("intro2");
			var piggy = GameObject.Find("PiggyBank").transform.position;
			// For each tile i, nothing loads in the first 1.9 s after the tap, the PiggyBank
			// showcase moves, and scenes[i] loads within the next 0.2 s.
			var output = Play.Do("wait 0.1", "tap BlockSelectPrefab" + (i + 1), "wait 1.9");
			Assert.DoesNotContain("[load]", output);
			Assert.NotEqual(piggy, GameObject.Find("PiggyBank").transform.position);
			Assert.Contains("[load] " + scenes[i], Play.Do("wait 0.2"));
		}
	}
}
