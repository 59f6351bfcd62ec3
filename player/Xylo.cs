// Scene xylo: the camera script turns the background music down.
using UnityEngine;

static partial class Scenes
{
	public static void Xylo()
	{
		Camera<XyloCameraScript>(new Vector3(0, 0, -10), Vector3.zero);
		var music = Obj("ContinousMusic", Vector3.zero, typeof(AudioSource), typeof(ContinousMusic));
		music.audio.clip = Clip("music", 60f);
		music.audio.Play();
	}
}
