using UnityEngine;

/// <summary>
/// Shows each tutorial step once, in its "Tutorial" panel; the step reached is saved.
/// </summary>
[System.Serializable]
public class Tutorial : MonoBehaviour {
	public GameObject panel;
	public UILabel label;

	public virtual void ShowTutorial (int step) {
		if (PlayerPrefs.GetInt(Constants.TUTORIAL_KEY, 0) >= step)
			return;
		PlayerPrefs.SetInt(Constants.TUTORIAL_KEY, step);
		label.text = Localization.instance.Get("STR_TUTORIAL_" + step);
		panel.SetActive(true);
	}

	public virtual void Close () {
		panel.SetActive(false);
	}
}
