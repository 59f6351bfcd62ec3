// Scene timedevents: one object with the timed event test.
using UnityEngine;

static partial class Scenes
{
	public static void TimedEvents()
	{
		Obj("TimedEvents", Vector3.zero, typeof(TimedEventTest));
	}
}
