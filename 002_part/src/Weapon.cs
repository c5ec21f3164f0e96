using UnityEngine;

public class Weapon : MonoBehaviour
{
	ParticleAnimator weaponParticleAnimator;
	private Color[] modifiedColors;
	private Color[] originalColors;
	private AudioSource weaponAudio;

	private static GameObject thePlayer;
	private StatModifier[] buffs;

	private StatController statController;

	void Awake ()
  {
		thePlayer = GameObject.FindWithTag("Player");
		// The weapon must sit under a parent, since audio is read from the parent's object.
		weaponAudio = this.transform.parent.audio;
  }
	
	void OnEnable ()
  {
	  foreach (StatModifier buff in buffs)
    {
      // Enable and disable must stay paired, so each buff added here is removed once.
      statController.AddModifier (buff.Clone () as StatModifier);
    }
    
    Debug.Log("Adding buffs for weapon: " + gameObject.name);
	}
	
	void OnDisable ()
  {
		foreach (StatModifier buff in buffs)
    {
      statController.RemoveModifier (buff.Clone () as StatModifier);
    }
    
    Debug.Log("Removing buffs for weapon: " + gameObject.name);
  }

  void OnTriggerEnter (Collider other)
  {
  }
}
