using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
// Controls a level room, including enemy spawning and map updating
public class EnemySpawnPoint : MonoBehaviour {
	[NonSerialized]
	public static GameObject thePlayer;
	[NonSerialized]
	public static PlayerController playerController;
	public bool inRange = false;
	public ROOM_TYPE roomType = ROOM_TYPE.NORMAL;
	public int enemyQt = 0; // How many enemies to spawn
	int maxRoomEnemies = 0; // To prevent overload of available enemies
	public int totalEnemyQt = 0; // total rooms enemies
	public int killedEnemyQt = 0; // How many enemies died yet in this room
	public BoxCollider objCollider; // Spawn area
	public GameObject mapIndicator; // Map room highlight
	[System.NonSerialized]
	public static string ALTERNATE_MATERIAL = "Artwork/dungeon/Materials/_map_cleared";
	[System.NonSerialized]
	public static Material alternateMaterial; // Map room alt-material
	public GameObject[] spawnPoints;
	public int currentSpawnPoint; // Used to iterate between room spawn points

	// Boss Flags
	public bool bossAvailable = false;
	public bool enemyType1 = false; // Enemy types control
	public bool enemyType2 = false;
	public bool enemyType3 = false;
	public bool enemyType4 = false;
	public bool enemyType5 = false;
	
	public virtual void OnDrawGizmos()
	{
	}

	// Use this for initialization
	public void Start () {
		thePlayer = GameObject.FindWithTag("Player");
		playerController = thePlayer.GetComponent(typeof(PlayerController)) as PlayerController;

		objCollider = collider as BoxCollider;
		Transform tParent = transform.parent.Find("_map");
		mapIndicator = tParent.gameObject;

		// Load alt material (cleared room) and set it into mapIndicator script
		alternateMaterial = Resources.Load(ALTERNATE_MATERIAL, typeof(Material)) as Material;

		killedEnemyQt = 0;
		// The cap is four times enemyQt, so the following check can only trim a negative count.
		maxRoomEnemies = enemyQt * 4;
		if (enemyQt > maxRoomEnemies)
			enemyQt = maxRoomEnemies;
		
		// Counted once per room at start, before any spawning reduces enemyQt.
		Globals.levelTotalEnemies += enemyQt; // Count total enemies of the level
		// Kept as the room's full count, since enemyQt drops as enemies spawn and is recomputed on
		// reuse.
		totalEnemyQt = enemyQt; // Keep room (backup) full enemy count

	}

	// Enemy spawn point, when player comes near, start spawning enemies
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject == thePlayer) {
			inRange = true;
			// Entering again while still spawning starts a second coroutine alongside the first.
			StartCoroutine("SpawnEnemies"); // Start spawning enemies
		}
	}

	public void OnTriggerExit(Collider other) {
		if (other.gameObject == thePlayer)
			inRange = false;
	}

	// Spawn enemies in this area, in a blink or every X seconds
	public IEnumerator SpawnEnemies() {
		Vector3 pos = new Vector3();
		
		while (inRange && enemyQt > 0) { // While inRange and not done
			// Random int 10..29 divided by 10 gives a wait of 1.0 to 2.9 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(10, 30) / 10f); // Spawn time

			// Rechecked after the wait, since EnemyReused or another coroutine may have changed
			// enemyQt meanwhile.
			if (enemyQt <= 0)
				yield break;

			// Spawn point (use the specified one or default)
			if (spawnPoints.Length == 0)
				pos = objCollider.transform.position;
			else {
				pos = spawnPoints[currentSpawnPoint].transform.position;
				// Cycles round-robin through the room's spawn points, wrapping to zero.
				currentSpawnPoint++;
				if (currentSpawnPoint >= spawnPoints.Length)
					currentSpawnPoint = 0;
			}
			
			// Select enemy type flag
			List<int> enemyType = new List<int>();
			if (enemyType1)
				enemyType.Add(0);
			if (enemyType2)
				enemyType.Add(1);
			if (enemyType3)
				enemyType.Add(2);
			if (enemyType4)
				enemyType.Add(3);
			if (enemyType5)
				enemyType.Add(4);
			
			// Activate boss
			if (bossAvailable && Globals.m_instance.bossPool.active == false) {
				// Cleared first so later iterations and coroutines never activate a second boss.
				bossAvailable = false; // only one boss can spawn
				Globals.ActivateBoss(pos, this);
			}
			
			// Activate a random enemy, decrease global count if success
			if (Globals.ActivateEnemy(
				pos,
				new Vector3(objCollider.size.x * transform.localScale.x, 1, objCollider.size.z * transform.localScale.z), // Actual room size
				enemyType,
				this
			)) {
				// Only decremented on success, so a failed activation is retried on the next loop.
				enemyQt--; // Decreases enemy count
			}
		}

		// Update level map if room finished (no more enemies to spawn)
		if (totalEnemyQt < 1)
			mapIndicator.renderer.sharedMaterial = alternateMaterial;
	}

	public void EnemyKilled() {
		killedEnemyQt++; // increment killed
		if (killedEnemyQt >= totalEnemyQt) {
			// Highlight map as cleared
			mapIndicator.renderer.sharedMaterial = alternateMaterial;
		}
	}

	// Called when enemy is reused from a killed enemy (by this room)
	public void EnemyReused() {
		// Respawns just the enemies not yet killed, e.g. total 6 with 4 killed gives 2.
		enemyQt = totalEnemyQt - killedEnemyQt;
		StartCoroutine("SpawnEnemies"); // Start spawning enemies
	}

	// Set boss to spawn
	public void SetBoss() {
		bossAvailable = true;
	}
}
