/*
 * Level exit trigger. On Start it finds the player, asks the Dungeon object for the time limit and
 * kill target, and then counts elapsed level time. When the player first enters, it works out 1 to
 * 3 stars, saves them, and reports the cleared level through Globals.
 */
using UnityEngine;
 
[System.Serializable]
public class NextLevel : MonoBehaviour {
 /// <summary>
 /// The field is static, so every NextLevel instance shares the last player found.
 /// </summary>
 public static GameObject thePlayer;
 
 public bool loading;
 
 public Collider myCollider;
 public ParticleRenderer particle;
 public Animation door;
 
 public float currentLevelTime;
 public float finalCompletionTime;
 public float levelCompletionTime;
 public int enemiesToKill;
 public int enemiesKilled;
 
 public virtual void Start ()
 {
 thePlayer = GameObject.FindWithTag("Player");
 loading = false;
 if(myCollider == null)
 myCollider = (Collider)GetComponent(typeof(Collider));
 if(particle == null)
 particle = (ParticleRenderer)GetComponent(typeof(ParticleRenderer));
 GameObject.Find("Dungeon").SendMessage("GetLevelCompletionTime");
 GameObject.Find("Dungeon").SendMessage("GetLevelEnemiesToKill");
 currentLevelTime = 0;
 }
 
 public virtual void LevelCompletionTimeReceiver (int time)
 {
 levelCompletionTime = time;
 }
 
 public virtual void LevelEnemiesToKillReceiver (int enemiesPct)
 {
 // Turns a percentage into a kill count with integer division. For example, 20 enemies at 50 gives
 // 10, and 7 enemies at 50 gives 350/100, which is 3.
 enemiesToKill = Globals.levelTotalEnemies * enemiesPct / 100;
 }
 
 public virtual void Update ()
 {
 currentLevelTime += Time.deltaTime;
 }
 
 public virtual void SetPortalClosed ()
 {
 door.Play("Close");
 }
 
 public virtual void SetPortalOpen ()
 {
 door.Play("Open");
 }
 
 public virtual void OnTriggerEnter (Collider other)
 {
 if(other.gameObject == NextLevel.thePlayer)
 if(!loading) {
 loading = true;
 finalCompletionTime = currentLevelTime;
 
 // One star is given for finishing. A second needs at least enemiesToKill kills. A third also
 // needs every enemy killed within levelCompletionTime. For example, with 20 enemies, a target of
 // 10 and a 120 second limit, 12 kills give 2 stars, and 20 kills at 90 seconds give 3.
 var stars = 1;
 enemiesKilled = Globals.levelKills;
 
 if(enemiesKilled >= enemiesToKill)
 {
 stars++;
 if(enemiesKilled >= Globals.levelTotalEnemies && finalCompletionTime <= levelCompletionTime)	
 stars++;
 }
 // The star count goes to the DungeonManager component and its children through BroadcastMessage,
 // and then the preferences are saved.
 GameObject.Find("Dungeon").GetComponent("DungeonManager").BroadcastMessage("SaveLevelStars", stars);
 Globals.SavePlayerPrefs();
 
 // ALL MESSAGES TO UI ARE FROM GLOBALS CLASS FROM NOW
 Globals.LevelCleared(stars);
 }
 }
}
