using UnityEngine;

/// <summary>
/// The in-game item slots, shown while playing.
/// </summary>
[System.Serializable]
public class ItemSlots : MonoBehaviour {
	public GameObject slots;

	public virtual void ShowSlots (bool show) {
		slots.SetActive(show);
	}
}
