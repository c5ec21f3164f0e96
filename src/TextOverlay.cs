/*
 * ShowText is a coroutine: it shows the label with the text, waits the duration, then hides it;
 * StopText hides it at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextOverlay : MonoBehaviour {
	public UILabel label;

	public virtual IEnumerator ShowText (string text, float duration) {
		label.text = text;
		label.gameObject.SetActive(true);
		yield return new WaitForSeconds(duration);
		StopText();
	}

	public virtual void StopText () {
		label.gameObject.SetActive(false);
	}
}
