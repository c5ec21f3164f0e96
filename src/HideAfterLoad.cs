/*
 * Waits waitTime seconds after Start, then moves the object 1000 units down and deactivates it and
 * all its children.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class HideAfterLoad : MonoBehaviour {
 public float waitTime;
 public HideAfterLoad () {
 // Defaults to 1 second. A value serialized from the Inspector replaces this default.
 waitTime = 1;
 }
 
 public virtual IEnumerator Start () {
 yield return new WaitForSeconds(waitTime);
 Vector3 hiddenPosition = gameObject.transform.position;
 hiddenPosition.y -= 1000;
 gameObject.transform.position = hiddenPosition;
 gameObject.SetActiveRecursively( false );
 }
}
