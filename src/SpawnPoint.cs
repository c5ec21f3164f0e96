/*
 * Draws a player icon gizmo at this object's position in the Scene view.
 */
using UnityEngine;
 
[System.Serializable]
public class SpawnPoint : MonoBehaviour {
 public virtual void OnDrawGizmos () {
  Gizmos.DrawIcon (transform.position, "Player Icon.tif");
 }
}
