/*
 * Enums for anchor positions, scale fill modes and cube or sphere object types.
 */
using UnityEngine;

public enum AnchorPoints
{
	TOP_LEFT,
	TOP_RIGHT,
	BOTTOM_LEFT,
	BOTTOM_RIGHT,
	CENTRE,
	CENTRE_LEFT,
	CENTRE_RIGHT,
	CENTRE_TOP,
	CENTRE_BOTTOM,
}

public enum ScaleFillTypes
{
	HORIZONTAL,
	VERTICAL,
	FILL,
	NONE,
}

public enum ObjectType
{
	CUBE,
	SPHERE,
}
