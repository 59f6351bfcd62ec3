// Scene piano: twelve keys in a row, from k_c4 on the left to k_b4, each with a placeholder note.
using UnityEngine;

static partial class Scenes
{
	public static void Piano()
	{
		var piano = Camera<PianoCameraBehaviourScript>(new Vector3(0, 0, -10), Vector3.zero);
		string[] keys = { "c4", "c4s", "d4", "d4s", "e4", "f4", "f4s", "g4", "g4s", "a4", "a4s", "b4" };
		for (int i = 0; i < keys.Length; i++) Box("k_" + keys[i], new Vector3(-5.5f + i, 0, 0), new Vector3(0.9f, 3, 0.5f));
		piano.Sound_NoteC4 = Clip("C4", 1);
		piano.Sound_NoteC4S = Clip("C4S", 1);
		piano.Sound_NoteD4 = Clip("D4", 1);
		piano.Sound_NoteD4S = Clip("D4S", 1);
		piano.Sound_NoteE4 = Clip("E4", 1);
		piano.Sound_NoteF4 = Clip("F4", 1);
		piano.Sound_NoteF4S = Clip("F4S", 1);
		piano.Sound_NoteG4 = Clip("G4", 1);
		piano.Sound_NoteG4S = Clip("G4S", 1);
		piano.Sound_NoteA4 = Clip("A4", 1);
		piano.Sound_NoteA4S = Clip("A4S", 1);
		piano.Sound_NoteB4 = Clip("B4", 1);
	}
}
