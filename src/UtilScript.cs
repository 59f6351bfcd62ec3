/*
 * Static helpers for logging vector and transform values, drawing world axes as debug lines,
 * finding which side of a direction a target lies on, and tagging FSM log lines. One instance
 * coroutine fades out before loading a level.
 */
using System.Collections;

public class UtilScript
{
	//Utility objects
	public UtilScript ()
	{
	}
	
	
	public static void PrintVectorPostion(string str, UnityEngine.Vector3 vector3)
	{	
		// Each component is formatted with N2, which gives two decimals; the label is the last
		// argument but is printed first.
		UnityEngine.Debug.Log(string.Format("{3} : X:{0}  Y:{1}  Z:{2}",vector3.x.ToString("N2"),vector3.y.ToString("N2"), vector3.z.ToString("N2"),str ));		
	}
	
	public static void PrintObjectPostion(UnityEngine.GameObject localgameObject)
	{
		PrintVectorPostion(localgameObject.name, localgameObject.transform.position);
	}
	
	public static void PrintObjectPostionFull(UnityEngine.GameObject localgameObject)
	{
		PrintVectorPostion(localgameObject.name, localgameObject.transform.position);
		PrintVectorPostion(localgameObject.name + " forward {0}", localgameObject.transform.forward);
		PrintVectorPostion(localgameObject.name + " up      {0}", localgameObject.transform.up);
		PrintVectorPostion(localgameObject.name + " right   {0}", localgameObject.transform.right);
	}
	
	public static void DrawOriginGizmo()
	{
		var gizlength = 25f;
		 UnityEngine.Debug.DrawLine(UnityEngine.Vector3.zero, new UnityEngine.Vector3(1,0,0)*gizlength, UnityEngine.Color.red);
		 UnityEngine.Debug.DrawLine(UnityEngine.Vector3.zero, new UnityEngine.Vector3(0,1,0)*gizlength, UnityEngine.Color.green);
		 UnityEngine.Debug.DrawLine(UnityEngine.Vector3.zero, new UnityEngine.Vector3(0,0,1)*gizlength, UnityEngine.Color.blue);
	}
	
	/// <summary>
	/// Returns the sign of the up component of fwd × targetDir. For example, fwd (0,0,1), target
	/// (1,0,0) and up (0,1,0) give a cross product of (0,1,0) and a result of 1, while parallel
	/// vectors give 0.
	/// </summary>
	public static float AngleDir(UnityEngine.Vector3 fwd, UnityEngine.Vector3 targetDir, UnityEngine.Vector3 up)
	{
		UnityEngine.Vector3 perp = UnityEngine.Vector3.Cross(fwd, targetDir);
		float dir = UnityEngine.Vector3.Dot(perp, up);
		if (dir > 0f) {
			return 1f;
		} else if (dir < 0f) {
			return -1f;
		} else {
			return 0f;
	    }
	}
	
	/// <summary>
	/// Must be run as a coroutine; it loads the level after waiting the same two seconds the fade
	/// takes.
	/// </summary>
	public IEnumerator FadeToLevel(string levelname)
	{
		
		iTween.CameraFadeTo(1.0f, 2.0f);
		yield return new UnityEngine.WaitForSeconds(2);
		UnityEngine.Application.LoadLevel (levelname);
		
	}
	
	public static void FSMUpdateLog(string fsmmethodname)
	{
		
  		UnityEngine.Debug.Log("[FSM] " + fsmmethodname);
		
	}
	
		
}
