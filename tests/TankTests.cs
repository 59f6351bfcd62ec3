/*
 * Plays the tank scene through taps and named FSM events. It reads the tanks' PlayMaker variables
 * and the camera script's score, lives and win target. The first tank spawns between 1.9 s and 2.1
 * s. Hits on tanks and on the player are sent as events, not produced by physics.
 */
using UnityEngine;
using Xunit;

public class TankTests
{
	static TankCameraBehaviourScriptFSM Game { get { return Camera.main.GetComponent<TankCameraBehaviourScriptFSM>(); } }
	static GameObject Tank { get { return GameObject.Find("Tank(Clone)"); } }
	/// <summary>
	/// The attack FSM holds the point the tank moves toward, and the core FSM holds its move time.
	/// </summary>
	static Vector3 AttackPoint(GameObject tank)
	{
		return tank.GetPlayMakerFsmByName("AttackFSM").FsmVariables.FindFsmVector3("AttackMovePointVector3").Value;
	}
	static float MoveTime(GameObject tank)
	{
		return tank.GetPlayMakerFsmByName("CoreFSM").FsmVariables.FindFsmFloat("TimeToMoveFloat").Value;
	}

	[Fact]
	public void ReleaseFiresTanksSpawnOnTheTimerAndADestroyedTankScoresFadesGoesAndSpeedsTheNext()
	{
		Assert.DoesNotContain("Tank(Clone)", Play.Run("tank", "wait 1.9"));
		Assert.Contains("[fsm] Tank(Clone) AttackFSM: Moving", Play.Do("wait 0.2"));
		var tank = Tank;
		// A new tank appears at x 12 or -12, aims at z 6 between x -5 and 5, and takes 7.5 s to
		// move.
		Assert.Equal(12f, Mathf.Abs(tank.transform.position.x));
		var point = AttackPoint(tank);
		Assert.True(point.z == 6f && point.x >= -5f && point.x <= 5f);
		Assert.Equal(7.5f, MoveTime(tank));

		Play.Do("tap Tank(Clone)");
		// A shot at a tank starts at height 0.4. After one 0.02 s frame it flies along the
		// camera's forward direction.
		Assert.Equal(0.4f, GameObject.Find("Projectile(Clone)").transform.position.y);
		Assert.Contains("[sound] cannon", Play.Do("wait 0.02"));
		Assert.True(Vector3.Angle(Camera.main.transform.forward, GameObject.Find("Projectile(Clone)").rigidbody.velocity) < 0.1f);

		// A hit scores 10, fades the tank by 0.9 s and destroys it by 1.0 s. The next tank moves
		// 0.1 s faster, from 7.5 s to 7.4 s.
		Assert.Contains("[gui] Score: 10", Play.Do("event Tank(Clone) BeenHitEvent", "wait 0.9"));
		Assert.Equal(10f, Game.Score);
		Assert.True(tank.renderer.material.color.a < 0.1f);
		Play.Do("wait 0.1");
		Assert.True(tank == null);
		Play.Do("wait 1.1");
		Assert.Equal(7.4f, MoveTime(Tank), 4);
	}

	[Fact]
	public void ATankThatFinishedAMoveGetsAPointBetweenTheExitMarkers()
	{
		// After MoveDoneEvent the new attack point is at z 2, between x -12 and 12.
		Assert.Contains("FSM_FinishedMoveEvent", Play.Run("tank", "wait 2.1", "event Tank(Clone) MoveDoneEvent"));
		var point = AttackPoint(Tank);
		Assert.True(point.z == 2f && point.x >= -12f && point.x <= 12f);
	}

	[Fact]
	public void HitsCostLivesUntilLoseWhichHitsEveryTankAndATapRestarts()
	{
		Play.Run("tank", "wait 2.1");
		// Two player hits shake the camera and leave one of three lives. The third hit loses the
		// game and explodes every tank.
		var output = Play.Do("event Tank(Clone) HitPlayerEvent", "event Tank(Clone) HitPlayerEvent");
		Assert.Contains("[fsm] MainCamera CameraShake: Shaking", output);
		Assert.Contains("[gui] Lives: 1", output);
		output = Play.Do("event Tank(Clone) HitPlayerEvent");
		Assert.Contains("[fsm] LevelManager FSM: Lose", output);
		Assert.Contains("[fsm] Tank(Clone) CoreFSM: Exploding", output);

		// After a loss, a floor tap restarts with 3 lives and a score of 0 and plays no sound. The
		// next floor tap fires a shot from height 0.1.
		output = Play.Do("tap Floor", "wait 0.1");
		Assert.Contains("[fsm] LevelManager FSM: Attacking", output);
		Assert.DoesNotContain("[sound]", output);
		Assert.True(Game.NoLives == 3 && Game.Score == 0f);
		Play.Do("tap Floor");
		Assert.Equal(0.1f, GameObject.Find("Projectile(Clone)").transform.position.y);
	}

	[Fact]
	public void DestroyingNoTanksToWinWinsAndATapRestarts()
	{
		Play.Run("tank", "wait 2.1");
		// With the win target lowered to 1, the first destroyed tank wins the game.
		Game.NoTanksToWin = 1;
		Assert.Contains("[fsm] LevelManager FSM: Win", Play.Do("event Tank(Clone) BeenHitEvent", "wait 0.1"));
		Assert.Contains("[fsm] LevelManager FSM: Attacking", Play.Do("tap Floor"));
		Assert.Equal(0f, Game.Score);
	}
}
