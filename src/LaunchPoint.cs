/*
 * A plain serializable pair of a position and a rotation. It is not a component.
 */
using UnityEngine;
 
[System.Serializable]
public class LaunchPoint {
 public Vector3 pos;
 public Quaternion rot; 
}
