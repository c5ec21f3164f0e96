using System;
using UnityEngine;

[System.Serializable]
public class EnemyWeaponCollision : MonoBehaviour {
	public GameObject sparkPrefab;
	[NonSerialized]
	public static GameObject thePlayer;
	[NonSerialized]
	public static PlayerController playerController;
	public ParticleEmitter emitter;
	public float damage = 5; // Default, usually changed by enemy enhancements
	public enemy01 enemyScript;
	public DamageInfo damageInfo;
	public DamageInfo.ATTACK_TYPE attackType;

	public bool hitEnabled = false;
	public float enabledTime;
		
	// Use this for initialization
	public void Start () {
		// Set reference to player controller
		thePlayer = GameObject.FindWithTag("Player");
		playerController = thePlayer.GetComponent(typeof(PlayerController)) as PlayerController;

		emitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
	}

	// Initialize weapon damage information, will be read by player when hitten
	public void Awake() {
		// Built in Awake so SetHit, which writes into damageInfo, finds it already created.
		damageInfo = new DamageInfo(damage, attackType);
	}

	// Used to change weapon damage (when enemy is enhanced)
	public void SetHit(float amount) {
		damage = amount;
		// damageInfo is what the player reads on hit, so it must follow damage.
		damageInfo.damage = damage;
	}

	// Enemy is the weapon owner to avoid self hit
	public void SetParent(enemy01 eScript) {
		enemyScript = eScript;
	}

	// Allow weapon to hit, for x time
	public void AllowWeaponHit(float time) {
		hitEnabled = true;
		// Stores an absolute deadline; Update disables hitting once Time.time passes it.
		enabledTime = Time.time + time;
	}
	
	// Disable weapon hit after the allowed time
	public void Update() {
		if (hitEnabled && Time.time > enabledTime) {
			hitEnabled = false;
		}
	}

	// Called when weapon colides someone
	public void OnTriggerEnter(Collider other) {
		if (!hitEnabled) {
			// Weapon not enabled to hit
			return;
		}
		
		if (enemyScript.state == STATE.DYING || enemyScript.state == STATE.DEAD || playerController.state == STATE.DEAD) {
			// Avoid hitting while dying or dead
			return;
		}

		// The shield is tested before the player body, so a shield contact never damages the
		// player.
		if (other.gameObject == playerController.shield) {
			// Shield contact only counts while the player is in DEFEND; otherwise nothing happens.
			if (playerController.state == STATE.DEFEND) { // Player defends
				// Weapon hit shield, spark it
				if (emitter)
					emitter.Emit(); // We cant really emit this while enemy move weapon
				StartCoroutine(playerController.Defended());
			}
		}
		else if (other.gameObject == thePlayer) { // Weapon hit our player? maybe :)
			// Damage applies only after the enemy's pre-attack time has elapsed since attackStart,
			// so the wind-up phase does not hurt.
			if (Time.time - enemyScript.attackStart > enemyScript.preAttackTime) { // Attack started?
				playerController.ApplyDamage(damageInfo); // Damage player
				// Turned off after one hit so the same swing cannot damage the player twice.
				hitEnabled = false; // Don't hit twice
			}
		}
	}
}
