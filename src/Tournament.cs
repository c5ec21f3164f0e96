using UnityEngine;

/// <summary>
/// A tournament plays the survival run.
/// </summary>
[System.Serializable]
public class Tournament : MonoBehaviour {
	public virtual void Init () {
		Globals.m_instance.survivalGO.SendMessage("PrepareSurvival", SendMessageOptions.RequireReceiver);
	}
}
