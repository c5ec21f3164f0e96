/*
 * Spins the object about its Y axis at 45 degrees per second, but only while a camera can see it.
 */
using UnityEngine;
 
[System.Serializable]
public class ObjectRotator : MonoBehaviour {
 public virtual void Update ()
 {
 transform.Rotate (0, 45 * Time.deltaTime, 0);
 }
 
 public virtual void OnBecameVisible ()
 { 
  enabled = true;
 }
 
 public virtual void OnBecameInvisible ()
 { 
  enabled = false;
 }
}
