/*
 * Loads the shapes scene and checks the setup of the nine boxes and nine shapes. Each has an FSM
 * holding its index, a box collider, and its place in one of the camera's two array lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapesTests
{
	[Fact]
	public void BoxesAndShapesGetTheirFsmsIndicesAndCollidersAndFillTheArraysInOrder()
	{
		var output = Play.Run("shapes", "wait 0.1");
		string[] shapes = { "Square1", "Star2", "Triangle3", "Donut4", "Circle5", "Hexagon6", "A7", "Heart8", "Pentagon9" };
		var camera = GameObject.Find("MainCamera");
		// The first proxy holds the boxes and the second holds the shapes, both ordered by index 0
		// to 8, with Box1 and Square1 at 0.
		var arrays = camera.GetComponents<PlayMakerArrayListProxy>();
		Assert.Equal(9, arrays[0].arrayList.Count);
		Assert.Equal(9, arrays[1].arrayList.Count);
		for (int i = 0; i < 9; i++)
		{
			GameObject box = GameObject.Find("Box" + (i + 1)), shape = GameObject.Find(shapes[i]);
			Assert.Same(box, arrays[0].arrayList[i]);
			Assert.Same(shape, arrays[1].arrayList[i]);
			Assert.Equal(i, box.GetPlayMakerFsm().FsmVariables.FindFsmInt("TemplateIndex").Value);
			Assert.Equal(i, shape.GetPlayMakerFsm().FsmVariables.FindFsmInt("TemplateIndex").Value);
			Assert.Same(camera, box.GetPlayMakerFsm().FsmVariables.FindFsmGameObject("BroadCastGameObject").Value);
			Assert.NotNull(box.GetComponent<BoxCollider>());
			Assert.NotNull(shape.GetComponent<BoxCollider>());
			// Each shape's FSM has printed its Idle state within 0.1 s.
			Assert.Contains("[fsm] " + shapes[i] + " FSM: Idle", output);
		}
	}
}
