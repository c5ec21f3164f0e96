using UnityEngine;

/// <summary>
/// The upgrade screen. Opened at a level's end, closing it goes on to the next level.
/// </summary>
[System.Serializable]
public class StatUpgrade : MonoBehaviour {
	public bool isEndLevel;

	public virtual void IsEndLevel () {
		isEndLevel = true;
	}

	public virtual void Close () {
		Globals globals = Globals.m_instance;
		if (isEndLevel)
			globals.StartCoroutine(globals.NextLevel());
		else
			globals.ResumeGame();
		isEndLevel = false;
		gameObject.SetActive(false);
	}
}
