using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class HideAfterLoad : MonoBehaviour {
 public float waitTime;
 public HideAfterLoad () {
 waitTime = 1;
 }
 
 /// <summary>
 /// After waitTime seconds, drops the object 1000 units and deactivates it with all its children.
 /// </summary>
 public virtual IEnumerator Start () {
 yield return new WaitForSeconds(waitTime);
 float hideYpos = gameObject.transform.position.y-1000;
 Vector3 newgameObjectTransform_position = gameObject.transform.position;
 newgameObjectTransform_position.y = hideYpos;
 gameObject.transform.position = newgameObjectTransform_position;
 gameObject.SetActiveRecursively( false );
 }
}
