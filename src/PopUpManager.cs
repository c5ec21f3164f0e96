/*
 * Only one popup exists at a time: Awake stores it as the static instance and hides it, so
 * GetInstance returns null until that Awake has run. Show fills the texts, replaces both callbacks
 * and picks the buttons: Ok shows OK alone, OkCancel shows OK and Cancel, and Close shows Close
 * alone. Both handlers hide the popup before running their callback, so a callback can call Show
 * again and leave it open.
 */
using UnityEngine;

/// <summary>
/// The popup on the "PopUp" object: a title, a message and its OK / Cancel / Close buttons.
/// </summary>
[System.Serializable]
public class PopUpManager : MonoBehaviour {
	public enum PopUpButtons { Ok, OkCancel, Close }

	public UILabel title;
	public UILabel message;
	public GameObject okButton;
	public GameObject cancelButton;
	public GameObject closeButton;

	private static PopUpManager instance;
	private ButtonAction actionOK;
	private ButtonAction actionCancel;

	public static PopUpManager GetInstance () {
		return instance;
	}

	// The popup starts hidden.
	public virtual void Awake () {
		instance = this;
		gameObject.SetActive(false);
	}

	public virtual void Show (string newTitle, string newMessage, PopUpButtons buttons, ButtonAction newActionOK = null, ButtonAction newActionCancel = null) {
		title.text = newTitle;
		message.text = newMessage;
		actionOK = newActionOK;
		// Callbacks left out default to null, which clears those of an earlier popup.
		actionCancel = newActionCancel;
		okButton.SetActive(buttons != PopUpButtons.Close);
		cancelButton.SetActive(buttons == PopUpButtons.OkCancel);
		closeButton.SetActive(buttons == PopUpButtons.Close);
		gameObject.SetActive(true);
	}

	public virtual void OkPressed () {
		gameObject.SetActive(false);
		if (actionOK != null)
			actionOK.Run();
	}

	// Cancel and Close.
	public virtual void CancelPressed () {
		gameObject.SetActive(false);
		if (actionCancel != null)
			actionCancel.Run();
	}
}
