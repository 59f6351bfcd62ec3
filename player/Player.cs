// The host's part on the console: registers the scene builder with the engine stand-in, loads the
// first scene, then runs typed commands, one a line, until "quit" or the end of input.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Player
{
	static readonly Stopwatch clock = Stopwatch.StartNew();
	/// <summary>
	/// Time on clock, in ms, at which the next paced frame is due.
	/// </summary>
	static double frameDue;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : ApplicationModel.IntroSceneName);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line, true);
	}

	public static void Start(string scene)
	{
		Host.SceneBuilder = Scenes.Build;
		Application.LoadLevel(scene);
		Frames(2, false);
	}

	/// <summary>Runs one command; paced frames keep to real time, 50 a second.</summary>
	public static void Run(string line, bool paced)
	{
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The words after the command, joined again with single spaces, so names with spaces work:
		// "tap Body   Base" finds Body Base.
		string rest = string.Join(" ", words.Skip(1));
		// Read before the command runs, so "up" releases at the last mouse place.
		var mouse = Input.mousePosition;
		switch (words[0])
		{
			case "tap":
				var target = Find(rest);
				if (target == null) break;
				var p = Camera.main.WorldToScreenPoint(target.transform.position);
				// A tap presses for one frame and then releases; the frame at the end of Run then
				// runs with the button up.
				Host.SetMouse(p.x, p.y, true);
				Frames(1, paced);
				Host.SetMouse(p.x, p.y, false);
				break;
			case "down":
			case "move":
				Host.SetMouse(float.Parse(words[1]), float.Parse(words[2]), words[0] == "down" || Input.GetMouseButton(0));
				break;
			case "up":
				Host.SetMouse(mouse.x, mouse.y, false);
				break;
			case "wait":
				// One frame fewer because Run ends with one. With 0.02 s steps, "wait 1" makes 49
				// frames here plus 1, which is 50.
				Frames((int)Math.Round(double.Parse(words[1]) / Host.FrameStep) - 1, paced);
				break;
			case "load":
				Application.LoadLevel(words[1]);
				break;
			case "event":
				// The last word is the event and the words between are the object's name, as in
				// "event VersionManager StartCompleteEvent".
				var fsmObject = Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				if (fsmObject == null) break;
				foreach (var fsm in fsmObject.GetComponents<PlayMakerFSM>()) fsm.SendEvent(words.Last());
				break;
			case "collide":
				GameObject a = Find(words[1]), b = Find(words[2]);
				if (a != null && b != null) a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>()));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
		Frames(1, paced);
	}

	static GameObject Find(string name)
	{
		var found = GameObject.Find(name);
		if (found == null) Console.WriteLine("no object " + name);
		return found;
	}

	static void Frames(int count, bool paced)
	{
		for (int i = 0; i < count; i++)
		{
			if (paced)
			{
				// The due time moves on one step but never trails the clock by more than 100 ms.
				// At 1000 ms with frameDue 500, it jumps to 900, so frames run unslept only until
				// they reach the clock; the whole half second is not made up.
				frameDue = Math.Max(frameDue + Host.FrameStep * 1000, clock.Elapsed.TotalMilliseconds - 100);
				double early = frameDue - clock.Elapsed.TotalMilliseconds;
				if (early > 0) Thread.Sleep((int)early);
			}
			Host.Frame();
		}
	}
}
