// Scene dominoes: a floor named Plane seen from above and in front, and the inactive Domino template.
using UnityEngine;

static partial class Scenes
{
	public static void Dominoes()
	{
		var dominoes = Camera<DominoeCameraBehaviourScriptFSM>(new Vector3(0, 12, -6), Vector3.zero);
		dominoes.DistanceBetweenDominoes = 1f;
		dominoes.MinDrawDominoes = 3;
		dominoes.PushingForce = 50f;
		dominoes.AllowedPushingTime = 3f;
		Box("Plane", new Vector3(0, -0.05f, 0), new Vector3(20, 0.1f, 20));
		var domino = Template(Box("Domino", Vector3.zero, new Vector3(0.2f, 1, 0.5f)));
		domino.AddComponent<Rigidbody>().isKinematic = true;
		domino.AddComponent<AudioSource>().clip = Clip("DominoClack", 0.2f);
		domino.AddComponent<DominoePieceAudioScript>();
		dominoes.dominoPrefab = domino;
	}
}
