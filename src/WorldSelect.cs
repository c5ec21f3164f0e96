using UnityEngine;

/// <summary>
/// The world select: a button per level, each carrying its level number (0 = world 0 level 0).
/// An open level is prepared again, then the store opens before play.
/// </summary>
[System.Serializable]
public class WorldSelect : MonoBehaviour {
	public virtual void SelectLevel (GameObject button) {
		int level = ((UIButtonState)button.GetComponent(typeof(UIButtonState))).paramInt;
		// The first level is always open; the others once SaveLevelStars has unlocked them.
		if (level > 0 && PlayerPrefs.GetInt(Globals.LEVELS_PREF_NAME + level, 0) == 0)
			return;
		Globals globals = Globals.m_instance;
		globals.worldIndex = level / Constants.MAX_LEVELS;
		globals.dungeonIndex = level % Constants.MAX_LEVELS;
		globals.dungeonGO.SendMessage("Initialize", SendMessageOptions.RequireReceiver);
		globals.DungeonSetEnemiesPrefabs();
		globals.dungeonGO.SendMessage("GetLevelCompletionTime");
		globals.dungeonGO.SendMessage("GetLevelEnemiesToKill");
		globals.ShowStore();
	}
}
