using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The dungeon's worlds and levels, read from Resources/worlds.xml: each level's enemy prefabs
/// (one entry per enemy type, its prefab names separated by spaces), its boss, the time for the
/// third star and the percentage of enemies to kill for the second.
/// </summary>
[System.Serializable]
public class DungeonManager : MonoBehaviour {
	public class Level {
		[XmlAttribute] public string boss = "";
		[XmlAttribute] public int time;
		[XmlAttribute] public int killPercent;
		[XmlElement("enemies")] public string[] enemies = new string[0];
	}

	public class World {
		[XmlElement("level")] public Level[] levels;
	}

	public World[] worlds;

	public virtual void LoadWorldsXML () {
		TextAsset file = (TextAsset)Resources.Load("worlds", typeof(TextAsset));
		XmlSerializer serializer = new XmlSerializer(typeof(World[]), new XmlRootAttribute("worlds"));
		worlds = (World[])serializer.Deserialize(new StringReader(file.text));
	}

	public virtual Level CurrentLevel () {
		if (worlds == null)
			LoadWorldsXML();
		return worlds[Globals.m_instance.worldIndex].levels[Globals.m_instance.dungeonIndex];
	}

	public virtual void Initialize () {
		Globals globals = Globals.m_instance;
		PlayerPrefs.SetString("lastloadedlevel", "world " + globals.worldIndex + " level " + globals.dungeonIndex);
		GameObject portal = GameObject.Find("_portal");
		globals.PreloadBoss(CurrentLevel().boss);
		globals.SetBossAvailable(portal.transform.parent.gameObject);
		globals.InitChests(((LevelInfo)portal.GetComponent(typeof(LevelInfo))).totalChests);
	}

	public virtual void SetEnemiesPrefabs (List<GameObject[]> enemiesPrefabs) {
		foreach (string enemyType in CurrentLevel().enemies) {
			string[] names = enemyType.Split(' ');
			GameObject[] prefabs = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
				prefabs[i] = (GameObject)Resources.Load("Prefabs/" + names[i], typeof(GameObject));
			enemiesPrefabs.Add(prefabs);
		}
		Globals.m_instance.PreloadEnemies();
	}

	public virtual void GetLevelCompletionTime () {
		GameObject.Find("_portal").SendMessage("LevelCompletionTimeReceiver", CurrentLevel().time);
	}

	public virtual void GetLevelEnemiesToKill () {
		GameObject.Find("_portal").SendMessage("LevelEnemiesToKillReceiver", CurrentLevel().killPercent);
	}

	// Keeps the best stars of the level, adds the gain to the total and unlocks the next level.
	public virtual void SaveLevelStars (int stars) {
		Globals globals = Globals.m_instance;
		string key = "level_0" + globals.dungeonIndex + "_world_00" + globals.worldIndex;
		int savedStars = PlayerPrefs.GetInt(key, 0);
		if (stars > savedStars) {
			PlayerPrefs.SetInt(key, stars);
			PlayerPrefs.SetInt("totalStars", PlayerPrefs.GetInt("totalStars") + stars - savedStars);
		}
		int levelIndex = globals.worldIndex * Constants.MAX_LEVELS + globals.dungeonIndex;
		PlayerPrefs.SetInt(Globals.LEVELS_PREF_NAME + (levelIndex + 1), 1);
	}
}
