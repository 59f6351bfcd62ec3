using UnityEngine;

/// <summary>
/// Lookups of an object's PlayMaker FSMs, and the check that a scene field was set.
/// </summary>
public static class GameObjectExtensions
{
	public static PlayMakerFSM GetPlayMakerFsm(this GameObject gameObject)
	{
		return gameObject.GetComponent<PlayMakerFSM>();
	}

	public static PlayMakerFSM GetPlayMakerFsmByName(this GameObject gameObject, string fsmName)
	{
		foreach (PlayMakerFSM fsm in gameObject.GetComponents<PlayMakerFSM>())
		{
			if (fsm.FsmName == fsmName) return fsm;
		}
		return null;
	}

	public static void RequireInitialise(this GameObject gameObject, string fieldName)
	{
		if (gameObject == null)
		{
			Debug.LogError(fieldName + " needs Initialise");
		}
	}
}
