using UnityEngine;

/// <summary>
/// Rolls a wheel by the distance its top-level parent moved since the last frame.
/// </summary>
public class Wheel : MonoBehaviour 
{
	float circumference;
	Transform parentT;
	Vector3 lastParentPosition;

	// Use this for initialization
	void Start () 
	{
		// Assumes the wheel's world-space z extent is its diameter.
		float diameter = renderer.bounds.size.z;	// set diameter to the diameter of the wheel
		circumference = Mathf.PI * diameter;	// circumference = pi x diameter
		
		parentT = FindParent(transform.parent);	// calls the helper function to grab the "car"
		lastParentPosition = parentT.position;		// sets the lastPosition to the parent position to initially start this calculation
	}
	
	// Update is called once per frame
	void LateUpdate() 
	{
		Vector3 moveVec = parentT.position - lastParentPosition;	// move wheel with the parent
		float move = moveVec.magnitude;				// moveVec is just the vector.  Magnitude gets the distance
		
		float dir = 1;					// just assigns a direction so that the sphere rotates properly
			
		// Degrees per unit moved; diameter 1 gives circumference about 3.14, so moving 3.14 turns
		// -360 degrees.
		float turn = -move/circumference * 360;	// converts from 360º to number of circumferences worth movement
		transform.Rotate(Vector3.forward, dir*turn, Space.Self);	// rotate amount specified about an axis (can make x,y,z or combine them)
	
		// Stored after rotating, so each frame uses only that frame's movement.
		lastParentPosition = parentT.position;		// reset the lastPosition so that this will all work properly
	}
	
	// helper function to find the largest parent in the case of multiple nested transforms "wheel" of "wheel" of "wheel" of car
	Transform FindParent(Transform t)
	{
		// Returns the scene root of the chain, not the immediate parent.
		if(t.parent == null) return t;	// if there is no parent of t, it is the parent and this is the base case
		return FindParent(t.parent);	// otherwise recursively call the function
	}
}
