/*
 * Holds enemy behaviour settings set in the Inspector: behaviour type, animations, idle and flee
 * timing and speeds. The class has no logic.
 */
using UnityEngine;
 
[System.Serializable]
public class EnemyBehaviour : MonoBehaviour {
 public ENEMY_BEHAVIOUR_TYPE behaviourType;
 public ENEMY_ATTACK_ANIM animationAttack;
 public ENEMY_IDLE_ANIM animationIdle;
 public float idleTime;
 public float fleeTimer;
 public float speed;
 public float fleeSpeed;
 public float attackSpeed;
}
