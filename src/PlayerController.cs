/*
 * Keeps the player's state and turns hits and heals into CurrentHealth modifiers on the
 * StatController that Awake caches, so Awake must run before either is called. When health falls
 * to 0 or below, the state becomes DEAD and Globals.PlayerDied is called. Enemy hits shake the
 * camera through Globals' coroutine, and the enemy and boss receivers keep whatever they are
 * given.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour {
	public STATE state;
	public GameObject shield;
	public float hitShakeMagnitude = 0.2f;

	public GameObject[] enemies;
	public GameObject boss;

	private StatController statController;

	public virtual void Awake () {
		statController = (StatController)GetComponent(typeof(StatController));
	}

	// Takes the damage off current health and flashes the armor; at zero the player dies.
	public virtual void ApplyDamage (DamageInfo damageInfo) {
		// Damage goes in negated as a FlatBase modifier, and AddHealth adds its positive amount
		// the same way.
		statController.AddModifier(new StatModifier(StatType.CurrentHealth, StatModifierType.FlatBase, -damageInfo.damage, 0));
		BroadcastMessage("HitFlash", SendMessageOptions.DontRequireReceiver);
		if (statController.GetStatValue(StatType.CurrentHealth) <= 0) {
			state = STATE.DEAD;
			Globals.PlayerDied();
		}
	}

	// The shield has blocked a hit.
	public virtual IEnumerator Defended () {
		((Animation)GetComponent(typeof(Animation))).Play(Globals.ANIM_DEFENCE1);
		yield return null;
	}

	public virtual void AddHealth (int amount) {
		statController.AddModifier(new StatModifier(StatType.CurrentHealth, StatModifierType.FlatBase, amount, 0));
	}

	public virtual void EnemyHasBeenHit () {
		Globals.m_instance.StartCoroutine(Globals.m_instance.ShakeCamera(hitShakeMagnitude));
	}

	public virtual void EnemiesReceiver (GameObject[] activeEnemies) {
		enemies = activeEnemies;
	}

	public virtual void BossReceiver (GameObject activeBoss) {
		boss = activeBoss;
	}
}
