// The scenes, built in code with only what their scripts need: a public method a scene, named as the scene.
using System;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

static partial class Scenes
{
	public static void Build(string scene)
	{
		var builder = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public)
			.FirstOrDefault(m => m.Name.ToLower() == scene && m.GetParameters().Length == 0);
		if (builder == null) Console.WriteLine("[load] this player has no scene " + scene);
		else builder.Invoke(null, null);
	}

	/// <summary>An object at a place, with the components named.</summary>
	static GameObject Obj(string name, Vector3 position, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		foreach (var type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>A tappable object: a box collider and a renderer, scaled.</summary>
	static GameObject Box(string name, Vector3 position, Vector3 scale)
	{
		var go = Obj(name, position, typeof(BoxCollider), typeof(Renderer));
		go.transform.localScale = scale;
		return go;
	}

	/// <summary>The main camera at a place, looking at a point, with its script.</summary>
	static T Camera<T>(Vector3 position, Vector3 lookAt, params Type[] components) where T : Component
	{
		var go = Obj("MainCamera", position, components.Concat(new[] { typeof(Camera), typeof(T) }).ToArray());
		go.tag = "MainCamera";
		go.transform.rotation = Quaternion.LookRotation(lookAt - position);
		return go.GetComponent<T>();
	}

	/// <summary>A blank placeholder for sound art.</summary>
	static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	/// <summary>A prefab: kept inactive, copied by Instantiate.</summary>
	static GameObject Template(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static PlayMakerFSM Fsm(GameObject go, string fsmName, FsmTemplate template)
	{
		var fsm = go.AddComponent<PlayMakerFSM>();
		fsm.FsmName = fsmName;
		fsm.SetFsmTemplate(template);
		return fsm;
	}
}
