/*
 * Holds one shared checkpoint position; Load returns the given fallback while that position is
 * zero, which is what Clean sets.
 */
using UnityEngine;

public class CheckPointSystem : MonoBehaviour
{
	public static Vector3 Point;
	public static void Save(Vector3 point)
	{
		Point = point;
	}
	public static void Clean()
	{
		Point = Vector3.zero;
	}
	public static Vector3 Load(Vector3 point)
	{
		if(Point==Vector3.zero)
		{
			return point;		
		}
		else
		{
			return Point;
		}
	}
}
