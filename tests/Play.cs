using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player unpaced and returns what it printed.</summary>
static class Play
{
	/// <summary>Loads a scene, then runs the typed commands.</summary>
	public static string Run(string scene, params string[] commands)
	{
		return Capture(() =>
		{
			Time.timeScale = 1f;
			Host.SetMouse(0, 0, false);
			Player.Start(scene);
			foreach (var command in commands) Player.Run(command, false);
		});
	}

	/// <summary>Runs typed commands in the scene that is loaded.</summary>
	public static string Do(params string[] commands)
	{
		return Capture(() => { foreach (var command in commands) Player.Run(command, false); });
	}

	public static string Capture(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
