/*
 * Holds a 2D min and max pair, both starting at zero.
 */
using System;


[Serializable]
public class Boundary
{
	public UnityEngine.Vector2 min;
	public UnityEngine.Vector2 max;
	public Boundary()
	{
		min = UnityEngine.Vector2.zero;
		max = UnityEngine.Vector2.zero;
	}
}
