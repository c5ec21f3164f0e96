/*
 * A networked weapon reports hits on other players through Photon state sync. A trigger contact
 * counts only when this client owns the weapon and the other player object is not its own. Such a
 * contact sets playerHit, and each outgoing serialization sends that flag and then clears it.
 * Receiving clients read the flag and log when it was set.
 */
using UnityEngine;

[System.Serializable]
public class WeaponMP : Photon.MonoBehaviour {
	
	public ParticleAnimator 	weaponParticleAnimator;
	public Color[] 				modifiedColors;
	public Color[] 				originalColors;
	public AudioSource 			weaponAudio;
	
	[System.NonSerialized]
	public static GameObject thePlayer;
	public PlayerController playerController;
	
	public StatController statController;
	public GameObject[] enemiesHit = new GameObject[Globals.MAX_ENEMIES_ON_SCREEN];
	public GameObject enemyHitFX;
	public Transform warriorCenter;
	public bool playerHit;
	public ParticleSystem pSystem;
	
	// Use this for initialization
	public virtual void Awake () {
		
		thePlayer = GameObject.FindWithTag("Player");
		playerController = (PlayerController)thePlayer.GetComponent(typeof (PlayerController));
		weaponAudio  = transform.parent.audio;
		
		statController = (StatController) thePlayer.GetComponent(typeof (StatController));
		
		enemyHitFX 		= GameObject.Find ("Enemies_HitEffect");
		warriorCenter 	= GameObject.Find("SkillEffectTarget").transform;
	}
	
	public virtual void Start () {}
	
	public virtual void OnTriggerEnter(Collider other) {
		// Both ownership checks keep a client from registering hits on its own player.
		if (photonView.isMine && other.gameObject.tag == "Player" && !(other.gameObject.GetComponent(typeof (PhotonView)) as PhotonView).isMine) {
			playerHit = true;
			Debug.LogError("(WeaponMP) Has Hit Other: " + other.gameObject.name, other.gameObject);
		}
	}
	
	public virtual void ClearEnemiesHit() {
		enemiesHit = new GameObject[(Globals.MAX_ENEMIES_ON_SCREEN)];
	}
	
	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if (stream.isWriting) {
			stream.SendNext(playerHit);
			// Resetting after each send means every stream update carries only the hits since the
			// previous update.
			playerHit = false;
		}
		else {
			// Values must be read in the order they were written: here, a single bool.
			bool wasHit = (bool) stream.ReceiveNext();
			if (wasHit)
				Debug.LogError("(WeaponMP) Was Hit", gameObject);
		}
	}
}
