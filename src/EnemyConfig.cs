/*
 * Holds per-enemy settings set in the Inspector: appearance indices, health, hit reaction, attack
 * values, armor and behaviour type. The class itself does nothing with them.
 */
using UnityEngine;
 
[System.Serializable]
public class EnemyConfig : MonoBehaviour {
 public int head;
 public int weapon;
 public int skeletonMaterial;
 
 public float health;
 public float hitAnimationSpeed = 1;
 public bool hitAnimationOnEveryHit = true;
 public float pushBackForce;
 public float damage;
 public float attackSpeed;
 public float attackDelay;
 public ENEMY_ATTACK_TYPE attackType;
 public float armor; 
 public ENEMY_BEHAVIOUR_TYPE behaviour;
}
