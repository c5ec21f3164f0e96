// Stand-in for the Standard Assets' SmoothFollow camera script: its distance and height settings; the
// camera is not moved, since nothing is drawn.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10;
	public float height = 5;
}
