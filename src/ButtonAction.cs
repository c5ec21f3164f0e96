using UnityEngine;

/// <summary>
/// What a popup button does: a message sent to a target, with its parameter when there is one.
/// </summary>
public class ButtonAction {
	public GameObject target;
	public string method;
	public object param;

	public void Init (GameObject newTarget, string newMethod, object newParam) {
		target = newTarget;
		method = newMethod;
		param = newParam;
	}

	public void Run () {
		if (param != null)
			target.SendMessage(method, param);
		else
			target.SendMessage(method);
	}
}
