/*
 * A player weapon turns an attack into a hit volume for a timed window. Attack waits a wind-up,
 * then grows the capsule trigger over several ticks and collapses it to zero when the window ends.
 * OnTriggerEnter only counts contacts while the player is in the ATTACK state. Each enemy is
 * recorded once per attack in enemiesHit, which Attack resets at its start. For each new enemy it
 * plays the shared hit effect, sends damage from the stat controller and notifies the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class Weapon : MonoBehaviour {
	
	/// <summary>
	/// Indexed by attack type minus one, so the three slots serve attack types 1 to 3.
	/// </summary>
	public float[] preAttackTime = new float[3];
	/// <summary>
	/// Extra reach as a fraction of the weapon length: 0.5 makes the hit capsule 1.5 times the
	/// weapon length.
	/// </summary>
	public float[] attackReach = new float[3];
	
	private float attackLenght,attackWidth;
	public float currentWeaponLenght;
	private CapsuleCollider col; // The capsule collider for attack trigger
	
	[System.NonSerialized]
	public static GameObject thePlayer;
	public PlayerController playerController;
	
	public StatController statController;
	/// <summary>
	/// Enemies already hit during the current attack, so one swing damages each enemy only once.
	/// </summary>
	public GameObject[] enemiesHit = new GameObject[Globals.MAX_ENEMIES_ON_SCREEN];
	public GameObject enemyHitFX;
	public Transform warriorCenter;
	public ParticleSystem pSystem;
	
	// Use this for initialization
	public virtual void Awake () {
		
		thePlayer = GameObject.FindWithTag("Player");
		playerController = (PlayerController)thePlayer.GetComponent(typeof (PlayerController));
		
		statController = (StatController) thePlayer.GetComponent(typeof (StatController));
		weaponAudio = this.transform.parent.audio;
		
		enemyHitFX 		= GameObject.Find ("Enemies_HitEffect");
		warriorCenter 	= GameObject.Find("SkillEffectTarget").transform;
		
		// Only an exact CapsuleCollider is accepted. Otherwise col stays null and Attack skips the
		// whole hit window.
		if (GetComponent(typeof (Collider)) != null && GetComponent(typeof (Collider)).GetType().Equals(typeof(CapsuleCollider))) {
			col = (CapsuleCollider) GetComponent(typeof (CapsuleCollider));
		}
		else Debug.LogError("Weapon " + gameObject.name + "does not have a CapsuleCollider");
    }
	
	// Called when player launch one attack
	public virtual IEnumerator Attack (int attackType, float animLenght ) {
		// Turns the 1-based attack type into an array index.
		int attack = attackType - 1;
		float attackStart = Time.time;						// The time the Weapon started the attack
		float attackDuration = animLenght - preAttackTime[attack]; // The duration of the attack
		
		// Example: weapon length 2 with reach 0.5 gives a target capsule height of 3.
		attackLenght = currentWeaponLenght * (1+attackReach[attack]);
				
		// Clears the record before the wind-up, so enemies hit by the previous attack can be hit
		// again.
		ClearEnemiesHit();
		
		// Wait before attack
		yield return new WaitForSeconds(preAttackTime[attackType - 1]);
		
		if (col != null) {
			// The window ends at attackStart + attackDuration. attackStart was taken before the
			// wind-up wait.
			while ( Time.time < attackStart + attackDuration ) {
				
				yield return new WaitForSeconds(0.05f);
				
				// Grows by a quarter of the target height every 0.05 s. From zero, a target of 3
				// is reached in four ticks: 0.75, 1.5, 2.25, 3.
				if (col.height < attackLenght) {
					col.height += attackLenght / 4;
					col.radius = col.height / 2;
				}
				Vector3 center = col.center;
				// Example: length 2 and reach 0.5 put the center at z = 0.5.
				center.z = currentWeaponLenght/2 * (1 - attackReach[attack]);
				col.center = center;
			}
			// Collapsing the capsule to zero ends contacts until the next Attack.
			col.radius 		= 0;
			col.height 		= 0;
			Vector3 resetCenter = col.center;
			resetCenter.z = 0;
			col.center = resetCenter;
		}
	}
		
	// On Hit Registry
	public virtual void OnTriggerEnter(Collider other) {
		if (playerController.state != STATE.ATTACK) return;
		if (other.gameObject.tag == "Enemy") {
			int index = Globals.MAX_ENEMIES_ON_SCREEN;
			for (int i =0 ; i < Globals.MAX_ENEMIES_ON_SCREEN ; i++){
				if (enemiesHit[i] == other.gameObject) return;
				// Remembers the first empty slot but keeps scanning for a duplicate. If every slot
				// is full, the enemy is still damaged but not recorded.
				if (index == Globals.MAX_ENEMIES_ON_SCREEN && (enemiesHit[i] == null))
					index = i;
			}
			if (index < Globals.MAX_ENEMIES_ON_SCREEN)
				enemiesHit[index] = other.gameObject;
			if (pSystem == null)
				pSystem = (ParticleSystem) enemyHitFX.GetComponentInChildren(typeof (ParticleSystem));
			// Places the effect at the enemy's ground position and at the height of the warrior's
			// effect target.
			enemyHitFX.transform.position = new Vector3(other.transform.position.x, warriorCenter.position.y, other.transform.position.z);
			pSystem.Simulate(0.005f);
			pSystem.Play();
			
			// Call the "Hit" member function on the other object
			other.SendMessage("Hit", new DamageInfo(statController.GetStatValue(StatType.WEAPON_DMG),DamageInfo.ATTACK_TYPE.DAMAGE));
		
			// Call the "EnemyHasBeenHit" member function in player
			thePlayer.SendMessage("EnemyHasBeenHit");
		}
	}

	public virtual void ClearEnemiesHit() {
		// Replaces the array instead of nulling its entries.
		enemiesHit = new GameObject[(Globals.MAX_ENEMIES_ON_SCREEN)];
	}
	public virtual void Main() {}
}
