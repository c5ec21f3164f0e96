/*
 * Holds the screen rectangles for the on-screen stick, jump and attack buttons and the eight
 * direction cells, as static Rects readable without an instance.
 */
using System;
using UnityEngine;


[Serializable]
public class Gui : MonoBehaviour
{

	/// <summary>
	/// Rect arguments are x, y, width and height. The stick area spans 1 to 171 across and 170 to
	/// 320 down, which covers all the direction cells below it.
	/// </summary>
	[System.NonSerialized]
	public static Rect controlsStickRect = new Rect(1, 170, 170, 150);
	[System.NonSerialized]
	public static Rect controlsJumpRect = new Rect(350, 250, 50, 50);
	[System.NonSerialized]
	public static Rect controlsAttackRect = new Rect(420, 250, 50, 50);
	[System.NonSerialized]
	public static Rect controlsLeftRect = new Rect(1, 220, 50, 50);
	[System.NonSerialized]
	public static Rect controlsRightRect = new Rect(121, 220, 50, 50);
	[System.NonSerialized]
	public static Rect controlsUpRect = new Rect(61, 170, 50, 50);
	[System.NonSerialized]
	public static Rect controlsUpLeftRect = new Rect(1, 170, 50, 50);
	[System.NonSerialized]
	public static Rect controlsUpRightRect = new Rect(121, 170, 50, 50);
	[System.NonSerialized]
	public static Rect controlsDownRect = new Rect(61, 270, 50, 50);
	[System.NonSerialized]
	public static Rect controlsDownLeftRect = new Rect(1, 270, 50, 50);
	[System.NonSerialized]
	public static Rect controlsDownRightRect = new Rect(121, 270, 50, 50);

	public virtual void Update(){}
	
	/// <summary>
	/// Turning off useGUILayout skips Unity's layout pass for this component's OnGUI calls.
	/// </summary>
	public virtual void Awake()
	{
		useGUILayout = false;
	}
	
	public virtual void Main (){}
}
