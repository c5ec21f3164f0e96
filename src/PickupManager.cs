/*
 * This component has no members. Its only effect is that Unity adds a ParticleEmitter when it is
 * attached.
 */
using UnityEngine;
 
[System.Serializable]
[RequireComponent(typeof(ParticleEmitter))]
public class PickupManager : MonoBehaviour {
}
