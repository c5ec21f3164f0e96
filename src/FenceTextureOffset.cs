/*
 * Scrolls the material's main texture diagonally each physics step, offsetting both axes by
 * elapsed time times scrollSpeed.
 */
using UnityEngine;
 
[System.Serializable]
public class FenceTextureOffset : MonoBehaviour {
 
 public float scrollSpeed = 0.25f;
 
 public virtual void FixedUpdate ()
 {
 float offset = Time.time * scrollSpeed;
 renderer.material.mainTextureOffset = new Vector2 (offset,offset);
 }
}
