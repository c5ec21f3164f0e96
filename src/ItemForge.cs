using UnityEngine;

/// <summary>
/// The forge screen, for the store item it was opened with.
/// </summary>
[System.Serializable]
public class ItemForge : MonoBehaviour {
	public GameObject storeItem;

	public virtual void Init (GameObject item) {
		storeItem = item;
	}

	public virtual void Close () {
		gameObject.SetActive(false);
	}
}
