/*
 * Declares the plain enums shared across the program, covering mesh-modifier jobs and normals,
 * material presets, colour and weight channels, paint and falloff modes, animation blending,
 * interpolation and repeat modes, axes, tween kinds and shape kinds.
 */
using UnityEngine;

public enum MegaJobType
{
	Modifier,
	FaceNormalCalc,
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc
}

public enum MegaNormType
{
	Normals,
	Vertices,
	Average,
}

public enum MegaNormalMethod
{
	Unity,
	Mega
}

public enum MegaMeltMat
{
	Ice,
	Glass,
	Jelly,
	Plastic,
	Custom,
}

public enum MegaRubberType
{
	Custom,
	SoftRubber,
	HardRubber,
	Jelly,
	SoftLatex,
}

public enum MegaChannel
{
	Red		= 0,
	Green	= 1,
	Blue	= 2,
	Alpha	= 3,
}

public enum MegaWeightChannel
{
	Red		= 0,
	Green	= 1,
	Blue	= 2,
	Alpha	= 3,
	
	/// <summary>
	/// None takes the next implicit value, 4, one past Alpha, so it never equals a real channel
	/// index.
	/// </summary>
	None,
}

public enum MegaPaintMode
{
	Add,
	Subtract,
	Set,
	Multiply,
}

public enum MegaFallOff
{
	Gauss,
	Linear,
	Point
}

public enum MegaBlendAnimMode
{
	Replace,
	Additive
}

public enum MegaInterpMethod
{
	None,
	Linear,
	Bez
}

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong,
}

public enum MegaAxis
{
	X,
	Y,
	Z
}

public enum iTweenFSMType : int
{
	all			= 0,
	move		= 1,
	rotate		= 2,
	scale		= 3,
	shake		= 4,
	position	= 5,
	value		= 6,
	look		= 7
}

public enum MeshShapeType
{
	Fill,
	Tube,
	Line,
	Lathe
}

public enum MegaEffectAxis
{
	X,
	Y,
	XY,
}
