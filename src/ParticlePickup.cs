/*
 * Collected creates collectedParticle at this object's position and then destroys this object. The
 * trigger handler is empty.
 */
using UnityEngine;
 
[System.Serializable]
public class ParticlePickup : MonoBehaviour {
 public ParticleEmitter emitter;
 public int index;
 public GameObject collectedParticle;

 public virtual void OnTriggerEnter(Collider other) {
 }

 public virtual void Collected() {
  Instantiate(collectedParticle, transform.position, Quaternion.identity);
  Destroy(gameObject);
 }
}
