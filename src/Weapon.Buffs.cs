/*
 * Ties a weapon's fixed stat modifiers to its enabled state. Enabling adds a clone of each buff to
 * statController, and disabling removes a clone of each.
 */
using UnityEngine;

public partial class Weapon : MonoBehaviour
{
	ParticleAnimator weaponParticleAnimator;
	private Color[] modifiedColors;
	private Color[] originalColors;
	private AudioSource weaponAudio;

	public StatModifier[] buffs;
	
	void OnEnable ()
  {
	  foreach (StatModifier buff in buffs)
    {
      statController.AddModifier (buff.Clone () as StatModifier);
    }
    
    Debug.Log("Adding buffs for weapon: " + gameObject.name);
	}
	
	void OnDisable ()
  {
		foreach (StatModifier buff in buffs)
    {
      // Removal also passes fresh clones, built from the same buffs array that OnEnable used.
      statController.RemoveModifier (buff.Clone () as StatModifier);
    }
    
    Debug.Log("Removing buffs for weapon: " + gameObject.name);
  }
}
