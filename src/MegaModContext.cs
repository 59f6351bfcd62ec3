/*
 * Groups a MegaBox3 bounds, an offset vector, a MegaModifiers and a GameObject as one value type.
 */
using UnityEngine;

public struct MegaModContext
{
	public MegaBox3		bbox;
	public Vector3		Offset;
	public MegaModifiers mod;
	public GameObject	go;
}
