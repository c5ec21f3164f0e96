/*
 * After any scene loads, this loads scene 0 if the LoadMenu preference is 1. Otherwise it loads
 * the scene index stored as MainScene, which is 0 when that key is missing.
 */
using UnityEngine;
 
[System.Serializable]
public class LoadLevel : MonoBehaviour {
 
 public virtual void OnLevelWasLoaded (int level) {
 if(PlayerPrefs.GetInt("LoadMenu",0) == 1)
 Application.LoadLevel(0);
 else
 Application.LoadLevel(PlayerPrefs.GetInt("MainScene") );
 } 
}
