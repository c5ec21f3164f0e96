using UnityEngine;

/// <summary>
/// The survival run: the rooms spawn from pools of these enemy prefabs, one enemy type each.
/// </summary>
[System.Serializable]
public class Survival : MonoBehaviour {
	public GameObject[] enemyPrefabs;

	public virtual void PrepareSurvival () {
		Globals globals = Globals.m_instance;
		globals.enemiesPrefabs.Clear();
		foreach (GameObject prefab in enemyPrefabs)
			globals.enemiesPrefabs.Add(new GameObject[]{ prefab });
		globals.PreloadEnemies();
	}

	// Frees a killed enemy's slot for reuse.
	public virtual void DeactivateEnemy (GameObject enemy) {
		Globals.enemiesActive--;
		for (int i = 0; i < Globals.MAX_ENEMIES_ON_SCREEN; i++) {
			if (Globals.enemies[i] == enemy)
				Globals.enemies[i] = null;
		}
		Globals.thePlayer.SendMessage("EnemiesReceiver", Globals.enemies);
	}
}
