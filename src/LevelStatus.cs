/*
 * Holds itemsNeeded, which defaults to 20 from the constructor. Awake is empty.
 */
using UnityEngine;
 
[System.Serializable]
public class LevelStatus : MonoBehaviour {
 public int itemsNeeded;
 
 public LevelStatus () {
 itemsNeeded = 20;
 }

 public virtual void Awake () {
 }
}
