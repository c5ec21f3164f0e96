/*
 * Collectible that reacts to the player's trigger. Health pickups add health and are hidden and
 * deactivated, or they hide themselves ten seconds after Init once off screen. Gold pickups add
 * gold and are destroyed. Both kinds move a shared effect object, found by name, to
 * pickupParticlesFxPos and emit it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Pickup : MonoBehaviour {

    public PickupType pickupType;
    public int amount;
    public GameObject pickupParticlesFx;
    public GameObject pickupParticlesFxPos;
    public AudioClip sound;
    public float soundVolume;
    public GameObject thePlayer;
    public float initTime;
    /// <summary>
    /// Guards against a second collection while the object is still touching the player.
    /// </summary>
    private bool used;
    private DroppableMover mover;

    public Pickup()
    {
        pickupType = PickupType.Health;
        amount = 1;
        soundVolume = 2;
    }

    public virtual void Start()
    {
        Init();
    }

    /// <summary>
    /// Resets state so the pickup can be used again. The start time feeds the ten-second limit in
    /// OnBecameInvisible.
    /// </summary>
    public virtual void Init()
    {
        thePlayer = GameObject.FindWithTag("Player");
        used = false;
        initTime = Time.time;
        switch(pickupType)
        {
            case PickupType .Health:{
                    pickupParticlesFx = GameObject.Find("healthCollectedParticle");
                    // Health pickups are reactivated with their children here, which lets a hidden
                    // health pickup come back by calling Init again.
                    gameObject.SetActiveRecursively( true );
                    // Turning off continuous emission, clearing particles and emitting once gives
                    // a single fresh burst each time the pickup is set up.
                    gameObject.particleEmitter.emit = false;
                    gameObject.particleEmitter.ClearParticles();
                    gameObject.particleEmitter.Emit();
                    break;
                }
            case PickupType .Gold:{
                    pickupParticlesFx = GameObject.Find("chestCollectedParticle");
                    break;
                }
        }
    }

    public virtual bool ApplyPickup()
    {
        switch(pickupType)
        {
            case PickupType .Health:{
                    thePlayer.SendMessage("AddHealth", amount);
                    break;
                }
            case PickupType .Gold:{
                    // In the paid version the gold amount is multiplied. For example, amount 5
                    // with a multiplier of 2 adds 10.
                    Globals.AddGold( amount * (Constants.PAID_VERSION ? Constants.PAID_VERSION_AQUIRED_GOLD_MULTIPLIER : 1) );
                    break;
                }
        }
        // Always returns true for both types, so the check in OnTriggerEnter never stops a
        // collection.
        return true;
    }

    public virtual IEnumerator OnBecameInvisible()
    {
        switch(pickupType)
        {
            case PickupType .Health:{
                    // Time left of the ten seconds since Init. For example, Init at 3 s and
                    // invisible at 8 s gives a 5 second wait, so the pickup hides at 13 s.
                    float waitTime = 10.0f - (Time.time - initTime);
                    yield return new WaitForSeconds(waitTime);
                    // Skips the hiding if the pickup was already collected and deactivated during
                    // the wait.
                    if(gameObject.active)
                    {
                        pickupParticlesFx.transform.position = pickupParticlesFxPos.transform.position;
                        pickupParticlesFx.particleEmitter.Emit();	
                        Vector3 hiddenPosition = gameObject.transform.position;
                        hiddenPosition.y = -1000;
                        gameObject.transform.position = hiddenPosition;
                        gameObject.active = false;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The checks run in order: only the player counts, only once, and only if the effect applied.
    /// </summary>
    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.gameObject != thePlayer)
            return;
        if(used)
            return;
        if(!ApplyPickup())
            return;
        used = true;
        // The clip plays at the camera's position, so it is heard at full level whatever the
        // pickup's distance.
        if(sound)
            AudioSource.PlayClipAtPoint(sound, Camera.main.transform.position, soundVolume);
        pickupParticlesFx.transform.position = pickupParticlesFxPos.transform.position;
        pickupParticlesFx.particleEmitter.Emit();	
        switch(pickupType)
        {
            case PickupType .Health:{
                    // Health pickups are parked 1000 units down and deactivated rather than
                    // destroyed, so Init can bring them back.
                    Vector3 hiddenPosition = gameObject.transform.position;
                    hiddenPosition.y = -1000;
                    gameObject.transform.position = hiddenPosition;
                    gameObject.active = false;
                    break;
                }
            case PickupType .Gold:{
                    // Gold pickups are destroyed, so they cannot be reused.
                    Destroy(gameObject);
                    break;
                }
        }
    }
}
