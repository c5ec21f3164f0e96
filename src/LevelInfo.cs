/*
 * On Start, stores this GameObject in Globals.portal. The totalChests field is only kept here.
 */
using UnityEngine;
 
[System.Serializable]
public class LevelInfo : MonoBehaviour {
 public int totalChests;
 
	public virtual void Start () {
 Globals.portal = gameObject;
 }
}
