/*
 * Pooled projectile aimed at the player. Init stores the damage, puts the arrow at the launch
 * point and plays the sound if one is given. A contact with the player applies that damage and
 * deactivates the arrow; every other contact is ignored.
 */
using UnityEngine;

[System.Serializable]
public class Arrow : MonoBehaviour {
	public DamageInfo damageInfo;

	public virtual void Init (LaunchPoint launchPoint, DamageInfo newDamageInfo, AudioClip sound) {
		damageInfo = newDamageInfo;
		transform.position = launchPoint.pos;
		if (sound)
			AudioSource.PlayClipAtPoint(sound, transform.position, 1);
	}

	// Returns the arrow to the pool.
	public virtual void DisableFireball () {
		gameObject.SetActive(false);
	}

	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject == Globals.thePlayer) {
			Globals.thePlayerController.ApplyDamage(damageInfo);
			DisableFireball();
		}
	}
}
