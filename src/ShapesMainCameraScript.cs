/*
 * Sets up nine box and nine shape scene objects at startup. Each object is found by name and given
 * a PlayMaker FSM built from a shared template with its own TemplateIndex. It also gets a
 * BoxCollider and is appended to one of two PlayMakerArrayListProxy lists on this camera object,
 * chosen by reference name. Because Start adds them in index order 0 to 8, each object's position
 * in its list matches its TemplateIndex when the lists start empty.
 */
using UnityEngine;
using System.Linq;

public class ShapesMainCameraScript : MonoBehaviour 
{
	public FsmTemplate ShapeBoxFsmTemplate;
	public FsmTemplate ShapeShapeFsmTemplate;
	// Use this for initialization
	void Start () 
	{
		SetUpBoxFsmAndArray("Box1",0,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box2",1,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box3",2,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box4",3,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box5",4,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box6",5,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box7",6,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box8",7,ShapeBoxFsmTemplate);
		SetUpBoxFsmAndArray("Box9",8,ShapeBoxFsmTemplate);

		SetUpShapeFsmAndArray("Square1", 0, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Star2", 1, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Triangle3", 2, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Donut4", 3, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Circle5", 4, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Hexagon6", 5, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("A7", 6, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Heart8", 7, ShapeShapeFsmTemplate);
		SetUpShapeFsmAndArray("Pentagon9", 8, ShapeShapeFsmTemplate);
	}

	void SetUpBoxFsmAndArray (string boxgoname, int templateindex, FsmTemplate fsmTemplate)
	{
		PlayMakerArrayListProxy templateArrayProxy = GetArray ("TemplateArray"); 

		// Each name must match a scene object exactly; GameObject.Find returns null otherwise, and
		// the AddComponent call that follows throws.
		GameObject boxGameObject = GameObject.Find (boxgoname);
		PlayMakerFSM boxFsm = boxGameObject.AddComponent<PlayMakerFSM> ();
		boxFsm.SetFsmTemplate (fsmTemplate);
		// The variables are looked up after SetFsmTemplate, so TemplateIndex and
		// BroadCastGameObject must be defined in that template for these lookups to work.
		boxFsm.FsmVariables.FindFsmInt ("TemplateIndex").Value = templateindex;
		// Boxes, unlike shapes, also receive the main camera's GameObject.
		boxFsm.FsmVariables.FindFsmGameObject ("BroadCastGameObject").Value = Camera.main.gameObject;
		boxGameObject.AddComponent<BoxCollider> ();
		templateArrayProxy.Add (boxGameObject, "GameObject");

	}

	void SetUpShapeFsmAndArray (string shapegoname, int templateindex, FsmTemplate fsmTemplate)
	{
		// set up array of shapes for current game;
		PlayMakerArrayListProxy shapeArrayProxy = GetArray ("ShapeArray"); 
		GameObject shapeGameObject = GameObject.Find (shapegoname);
		// Shapes are listed before their FSM is added, the reverse of the box order; the list
		// stores only the GameObject reference either way.
		shapeArrayProxy.Add (shapeGameObject, "GameObject");
		PlayMakerFSM shapeFsm = shapeGameObject.AddComponent<PlayMakerFSM> ();
		shapeFsm.SetFsmTemplate (fsmTemplate);
		shapeFsm.FsmVariables.FindFsmInt ("TemplateIndex").Value = templateindex;
		shapeGameObject.AddComponent<BoxCollider> ();
	}


	// Update is called once per frame
	void Update () 
	{	
	}


	// get the array proxy with correct reference in it
	private PlayMakerArrayListProxy GetArray (string refname)
	{
		// Only proxies on this same GameObject are searched. FirstOrDefault yields the first one
		// whose referenceName matches, or null when none does, and the caller's Add then throws.
		PlayMakerArrayListProxy[] arrays = GetComponents<PlayMakerArrayListProxy>(); 
		return arrays.FirstOrDefault (playMakerArrayListProxy => playMakerArrayListProxy.referenceName == refname);
	}
}
