// Stand-in for NGUI, the UI package the game's screens are made with: labels, sprites, tweens that send
// their finished message, a grid that lays out its active children, button messages, NGUITools and
// Localization (KEY = text lines of Resources/English.txt; the key itself when a text is missing).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}
public class UILabel : UIWidget
{
	public string text = "";
}
public class UISprite : UIWidget { }

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public bool forward;
	/// <summary>Plays the tween; when it has run its duration the event receiver gets callWhenFinished with this tween.</summary>
	public void Play(bool forward)
	{
		this.forward = forward;
		StartCoroutine(Run());
	}
	IEnumerator Run()
	{
		yield return new WaitForSeconds(duration);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 60;
	/// <summary>Lays the active children out in one column, by name.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name))
			child.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	/// <summary>The click: sends functionName to the target (this object when none) with the button.</summary>
	public void Send()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }
}

public class Localization
{
	static Localization current;
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();
	public static Localization instance
	{
		get
		{
			if (current == null)
			{
				current = new Localization();
				TextAsset file = Resources.Load("English", typeof(TextAsset)) as TextAsset;
				foreach (string line in (file != null ? file.text : "").Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) current.texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
			}
			return current;
		}
	}
	public string Get(string key) { return texts.TryGetValue(key, out string text) ? text : key; }
}
