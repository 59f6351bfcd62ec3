// Scene tank: the camera fires on release, tanks come from a template with their attack and core FSMs,
// and a level manager FSM runs the level; the player's `event` commands stand in for the FSMs' own actions.
using HutongGames.PlayMaker;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A tank's move and attack: each finished move asks for a new point, each shot hits the player.</summary>
	static FsmTemplate TankAttackFsm()
	{
		// Idle is the start state, because the first state added starts the FSM, and only
		// StartAttackEvent leaves it.
		var fsm = new FsmTemplate().State("Idle").On("StartAttackEvent", "Moving");
		foreach (var state in new[] { "Moving", "FinishedMove", "HitPlayer" })
		{
			// Every later state takes both events, even from itself, so a second MoveDoneEvent
			// re-enters FinishedMove and sends its message again.
			fsm.State(state).On("MoveDoneEvent", "FinishedMove").On("HitPlayerEvent", "HitPlayer");
			// Send attaches to the state just added; a null target sends to the tank's own object.
			if (state == "FinishedMove") fsm.Send(null, "FSM_FinishedMoveEvent");
			if (state == "HitPlayer") fsm.Send("MainCamera", "FSM_TankHitPlayer");
		}
		// SetFsmTemplate copies these variables, so each FSM built from this template gets its own
		// values.
		fsm.Variables.Vector3Variables = new[] { new FsmVector3 { Name = "AttackMovePointVector3" } };
		return fsm;
	}

	public static void Tank()
	{
		var game = Camera<TankCameraBehaviourScriptFSM>(new Vector3(0, 6, -12), Vector3.zero);
		// HitEvent from Shaking re-enters Shaking, so every hit logs an entry.
		Fsm(game.gameObject, "CameraShake", new FsmTemplate().State("Still").On("HitEvent", "Shaking")
			.State("Shaking").On("HitEvent", "Shaking"));
		game.StartLives = 3;
		game.DelayBetweenSpawnSecs = 2f;
		game.NoTanksToWin = 3;

		game.LevelManagerGameObject = Obj("LevelManager", Vector3.zero);
		// Attacking is entered at Start and sends FSM_ReadyToStart to the object found by the name
		// MainCamera; RestartEvent from Win or Lose re-enters Attacking and sends it again.
		Fsm(game.LevelManagerGameObject, "FSM", new FsmTemplate()
			.State("Attacking").On("WonEvent", "Win").On("LoseEvent", "Lose").Send("MainCamera", "FSM_ReadyToStart")
			.State("Win").On("RestartEvent", "Attacking").Send("MainCamera", "FSM_DestroyAllTanks")
			.State("Lose").On("RestartEvent", "Attacking").Send("MainCamera", "FSM_DestroyAllTanks"));

		game.TankSpawnPointLeft = Obj("TankSpawnPointLeft", new Vector3(-12, 0.5f, 12));
		game.TankSpawnPointRight = Obj("TankSpawnPointRight", new Vector3(12, 0.5f, 12));
		game.TankAttackMovePointLeft = Obj("TankAttackMovePointLeft", new Vector3(-5, 0.5f, 6));
		game.TankAttackMovePointRight = Obj("TankAttackMovePointRight", new Vector3(5, 0.5f, 6));
		Box("Floor", new Vector3(0, -0.5f, 5), new Vector3(30, 1, 30));

		// Template deactivates the tank, so it only serves as the source for copies.
		var template = Template(Box("Tank", Vector3.zero, new Vector3(1.5f, 1, 2)));
		template.tag = "Tank";
		var behaviour = template.AddComponent<TankBehaviourScript>();
		// The exit points are separate scene objects at the sides, not children of the template.
		behaviour.TankExitMovePointLeft = Obj("TankExitMovePointLeft", new Vector3(-12, 0.5f, 2));
		behaviour.TankExitMovePointRight = Obj("TankExitMovePointRight", new Vector3(12, 0.5f, 2));
		Fsm(template, "AttackFSM", TankAttackFsm());
		// Exploding has no transitions, so the FSM ignores any later event.
		var core = new FsmTemplate().State("Alive").On("BeenHitEvent", "Exploding")
			.State("Exploding").Send("MainCamera", "FSM_TankDestroyed");
		core.Variables.FloatVariables = new[] { new FsmFloat { Name = "TimeToMoveFloat" } };
		Fsm(template, "CoreFSM", core);
		game.TankGameObject = template;

		var projectile = Obj("Projectile", Vector3.zero, typeof(Rigidbody), typeof(AudioSource), typeof(CannonballScript));
		// The AudioSource that Obj added is the one given the clip here.
		projectile.audio.clip = Clip("cannon", 1f);
		game.ProjectilePrefab = Template(projectile);
	}
}
