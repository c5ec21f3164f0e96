using UnityEngine;

/// <summary>
/// Whether a menu button can be pressed, and the number it carries.
/// </summary>
[System.Serializable]
public class UIButtonState : MonoBehaviour {
	public bool isEnabled;
	public int paramInt;

	public virtual void SetEnable (bool enable) {
		isEnabled = enable;
	}
}
