/*
 * Door trigger that opens once the player has killed at least half of the level's enemies, or when
 * cheats are on. Otherwise it shows how many more kills are needed.
 */
using UnityEngine;
 
[System.Serializable]
public class StairsExit : MonoBehaviour {
    
    public GameObject playerTarget = null;
    public Collider myCollider;
    public Animation door;
    
    public int enemiesTotal;
    public int enemiesKilled;
    
    public bool doorOpen;
    
    public virtual void Start ()
    {
        playerTarget = GameObject.FindWithTag("Player");
        if(myCollider == null)
            myCollider = (Collider)GetComponent(typeof(Collider));
    }
    
    public virtual void OnTriggerEnter (Collider other)
    {
        if(other.gameObject == playerTarget)
        {
            enemiesTotal = Globals.levelTotalEnemies;
            enemiesKilled = Globals.levelKills;
            // Half is worked out with integer division. For example, with 7 enemies the threshold
            // is 3, so 2 kills show that 1 more is needed. The doorOpen flag stops the Open
            // animation from playing again.
            if( enemiesKilled >= enemiesTotal/2 || Constants.CHEATS_ON) {
                if(!doorOpen) {
                    door.Play("Open");
                    doorOpen = true;
                }
            }else{
                Globals.ShowOverlayText( string.Format(Localization.instance.Get("STR_KILL_TO_OPEN"), enemiesTotal/2 - enemiesKilled));
            }    
        }
    }
}
