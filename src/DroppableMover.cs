/*
 * Gives an object a simple ballistic drop: Bounce sets its start point and velocity, then each
 * frame gravity is applied and a raycast covers the step; a hit stops motion by disabling the
 * component, otherwise the object is drawn 0.75 above the tracked point.
 */
using UnityEngine;
 
[System.Serializable]
public class DroppableMover : MonoBehaviour {
 public float gravity = 10;
 public LayerMask collisionMask;
 
 private Vector3 velocity = Vector3.zero;
 private Vector3 position;
 
 public virtual void Bounce (Vector3 force)
 {
 position = transform.position;
 velocity = force;
 }
 
 public virtual void Update ()
 {
 velocity.y -= gravity * Time.deltaTime;
 Vector3 d = velocity * Time.deltaTime;
 float dLength = d.magnitude;
 if(Physics.Raycast (position, d, dLength, collisionMask))
 enabled = false;
 else
 {
 position += d;
 transform.position = new Vector3(position.x, position.y + 0.75f, position.z);
 }
 }
}
