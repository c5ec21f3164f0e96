/*
 * Reports this waypoint's transform to Globals.NotifyWayPoint when the player enters its trigger.
 * The player is found by tag and kept in a static field shared by all waypoints.
 */
using UnityEngine;
 
[System.Serializable]
public class WayPoint : MonoBehaviour {
 public static GameObject thePlayer;
 
 public virtual void Start() {
  thePlayer = GameObject.FindWithTag("Player");
 }
 
 public virtual void OnTriggerEnter(Collider other) {
  if(other.gameObject == thePlayer) {
   Globals.NotifyWayPoint(transform);
  }
 }
}
