using UnityEngine;

[System.Serializable]
public class enemy01 : MonoBehaviour {
	public STATE state;
	public bool isBoss;
	public float attackStart;
	public float preAttackTime;
	public float health;
	public EnemySpawnPoint spawnPoint;
	public Transform playerWayPoint;

	private EnemyConfig config;

	public virtual void SetSpawnPoint (EnemySpawnPoint newSpawnPoint) {
		spawnPoint = newSpawnPoint;
	}

	public virtual void PlayerWayPoint (Transform wayPoint) {
		playerWayPoint = wayPoint;
	}

	public virtual void Init () {
		config = (EnemyConfig)GetComponent(typeof(EnemyConfig));
		health = config.health;
		state = STATE.IDLE;
		BroadcastMessage("SetParent", this, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Hit (DamageInfo damageInfo) {
		health -= damageInfo.damage;
		((EnemyLifeBar)GameObject.Find("EnemyLifeBar").GetComponent(typeof(EnemyLifeBar))).SetTarget(transform, Mathf.Clamp(health / config.health, 0, 1));
		if (health <= 0)
			Die();
	}

	// A killed enemy counts a kill, tells its room and frees its slot; the boss opens the portal.
	public virtual void Die () {
		state = STATE.DEAD;
		Globals.AddScore(1);
		if (isBoss) {
			GameObject.Find("_portal").SendMessage("SetPortalOpen");
		} else {
			spawnPoint.EnemyKilled();
			Globals.DeactivateEnemy(gameObject);
		}
		gameObject.SetActive(false);
	}

	// Asked to leave a room the player has left, for the room the player is in now.
	public virtual void EnemyReuse (EnemySpawnPoint newSpawnPoint) {
		if (spawnPoint == null || spawnPoint == newSpawnPoint || spawnPoint.inRange)
			return;
		EnemySpawnPoint oldSpawnPoint = spawnPoint;
		Globals.DeactivateEnemy(gameObject);
		gameObject.SetActive(false);
		oldSpawnPoint.EnemyReused();
	}
}
