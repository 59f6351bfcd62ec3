// Scene shapes: the camera gives nine boxes and nine shapes their FSMs from two templates and fills its
// two array proxies with them.
using HutongGames.PlayMaker;
using UnityEngine;

static partial class Scenes
{
	public static void Shapes()
	{
		var shapes = Camera<ShapesMainCameraScript>(new Vector3(0, 0, -12), Vector3.zero, typeof(PlayMakerArrayListProxy), typeof(PlayMakerArrayListProxy));
		var arrays = shapes.GetComponents<PlayMakerArrayListProxy>();
		arrays[0].referenceName = "TemplateArray";
		arrays[1].referenceName = "ShapeArray";

		shapes.ShapeBoxFsmTemplate = new FsmTemplate().State("Waiting");
		// SetFsmTemplate copies a template's variables, so each FSM made from these gets its own
		// TemplateIndex.
		shapes.ShapeBoxFsmTemplate.Variables.IntVariables = new[] { new FsmInt { Name = "TemplateIndex" } };
		shapes.ShapeBoxFsmTemplate.Variables.GameObjectVariables = new[] { new FsmGameObject { Name = "BroadCastGameObject" } };
		shapes.ShapeShapeFsmTemplate = new FsmTemplate().State("Idle");
		shapes.ShapeShapeFsmTemplate.Variables.IntVariables = new[] { new FsmInt { Name = "TemplateIndex" } };

		string[] names = { "Square1", "Star2", "Triangle3", "Donut4", "Circle5", "Hexagon6", "A7", "Heart8", "Pentagon9" };
		// Boxes sit on a 3 by 3 grid 4 apart, x -4 to 4 and y 4 to -4. Each shape sits 1 lower and
		// 1 nearer the camera than the box with its number, so Star2 is by Box2.
		for (int i = 0; i < 9; i++) Obj("Box" + (i + 1), new Vector3(-4f + 4f * (i % 3), 4f - 4f * (i / 3), 0f));
		for (int i = 0; i < 9; i++) Obj(names[i], new Vector3(-4f + 4f * (i % 3), 3f - 4f * (i / 3), -1f));
	}
}
