using UnityEngine;

/// <summary>
/// The item store on the store screen, with its gold section.
/// </summary>
[System.Serializable]
public class Store : MonoBehaviour {
	public GameObject storeScreen;
	public GameObject goldSection;
	public bool openedFromPause;

	public virtual void ShowItemStore (bool fromPause) {
		openedFromPause = fromPause;
		storeScreen.SetActive(true);
		goldSection.SetActive(false);
	}

	public virtual void ShowItemStoreAndSnapToGold () {
		storeScreen.SetActive(true);
		goldSection.SetActive(true);
	}
}
