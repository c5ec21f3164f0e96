/*
 * Forwards a received hit's damage info to every script on parentObj.
 */
using UnityEngine;

[System.Serializable]
public class EnemyForwardHit : MonoBehaviour {
	public GameObject parentObj;

	public void Hit(DamageInfo damageInfo) {
		parentObj.SendMessage("Hit", damageInfo);
	}
}
