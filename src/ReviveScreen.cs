using UnityEngine;

/// <summary>
/// The revive screen, shown when the player dies. Declining it goes on to the defeat screen.
/// </summary>
[System.Serializable]
public class ReviveScreen : MonoBehaviour {
	public virtual void Decline () {
		gameObject.SetActive(false);
		Globals.LostGame();
	}
}
