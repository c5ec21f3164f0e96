/*
 * Drives a scripted run of the game in place of Unity's loop. Scenes.Register records the scene
 * builders, Host.Load builds a scene, and Frames and Wait advance game time in 0.05-second steps.
 * Contacts, clicks and key presses are faked by sending the messages Unity would send, so each
 * helper works only after the scene's scripts have run their start-up frames and filled Globals'
 * static references. The first launch dies in Room1, declines the revive and plays the level; the
 * second goes through the menu, settings and world select, plays again and quits.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. It starts the boot scene and steps frames, and plays the user's
/// and the physics' part where the flow needs one (a contact, a button's click, a key).
/// </summary>
public static class Program
{
	public const float Frame = 0.05f;

	public static void Main()
	{
		Scenes.Register();
		Console.WriteLine("=== First launch ===");
		// Index 0 is the boot scene; the three frames let its scripts start and move on before
		// anything is looked up by name.
		Host.Load(0);
		Frames(3);
		Die();
		PlayLevel();
		Console.WriteLine("=== Second launch ===");
		// PlayerPrefs written during the first launch are kept, so this launch starts from that
		// saved progress.
		Host.Load(0);
		Frames(3);
		ShowMenu();
		PickLevel();
		PlayLevel();
		Console.WriteLine("Stars saved under level_01_world_000: " + PlayerPrefs.GetInt("level_01_world_000"));
		// Returns to the menu through Globals, with one frame to build it before its quit button
		// is clicked.
		Globals.m_instance.MainMenu();
		Frames(1);
		Click("ButtonQuit");
		Console.WriteLine("Quit asked: " + Host.QuitRequested);
	}

	public static void Frames(int count) { Host.Step(count, Frame); }
	/// <summary>
	/// Rounds up to whole frames after shaving a little off, so float error cannot add an extra
	/// frame: 0.5 s gives 10 frames, 1 s gives 20 and 0.35 s gives 7.
	/// </summary>
	public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Frame - 0.001f)); }

	/// <summary>A physics contact: the trigger's OnTriggerEnter with the other's collider.</summary>
	public static void Touch(GameObject trigger, GameObject other)
	{
		// DontRequireReceiver lets a contact with an object that has no OnTriggerEnter pass
		// silently.
		trigger.SendMessage("OnTriggerEnter", other.collider, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A click on the named button.</summary>
	public static void Click(string button) { GameObject.Find(button).SendMessage("Send"); }

	public static GameObject[] ActiveEnemies()
	{
		// Pooled enemies that are null or inactive are skipped, and the boss pool joins the list
		// only while it is active.
		return Globals.enemies.Where(e => e != null && e.activeSelf).Concat(new[] { Globals.m_instance.bossPool }.Where(b => b != null && b.activeSelf)).ToArray();
	}

	/// <summary>The player's attack input: one swing that meets every active enemy.</summary>
	public static void Swing()
	{
		Weapon weapon = Globals.thePlayer.GetComponentInChildren(typeof(Weapon)) as Weapon;
		Globals.thePlayerController.state = STATE.ATTACK;
		// ATTACK is set before the coroutine starts and the contacts are sent, and it returns to
		// IDLE only after the half-second wait.
		weapon.StartCoroutine(weapon.Attack(1, 0.5f));
		// Every active enemy gets one contact, whatever its distance from the player.
		foreach (GameObject enemy in ActiveEnemies()) Touch(weapon.gameObject, enemy);
		Wait(0.5f);
		Globals.thePlayerController.state = STATE.IDLE;
	}

	/// <summary>Walks into a room and fights until its enemies are spawned and dead.</summary>
	public static void FightInRoom(string room)
	{
		EnemySpawnPoint spawn = GameObject.Find(room).GetComponentInChildren(typeof(EnemySpawnPoint)) as EnemySpawnPoint;
		Touch(spawn.gameObject, Globals.thePlayer);
		Touch(GameObject.Find(room).transform.Find("WayPoint").gameObject, Globals.thePlayer);
		// Stops once the spawn point has none left to spawn and none stand active, or after 40
		// rounds, so a room that never clears cannot hang the run.
		for (int i = 0; i < 40 && (spawn.enemyQt > 0 || ActiveEnemies().Length > 0); i++)
		{
			Wait(1);
			foreach (GameObject enemy in ActiveEnemies())
				Console.WriteLine("  " + enemy.name + " at " + enemy.transform.position + ", health " + (enemy.GetComponent(typeof(enemy01)) as enemy01).health);
			// Enemies may still be queued while none has spawned yet; the next round simply waits
			// again.
			if (ActiveEnemies().Length == 0) continue;
			EnemyAttack(ActiveEnemies()[0]);
			Swing();
		}
		spawn.SendMessage("OnTriggerExit", Globals.thePlayer.collider);
		Console.WriteLine(room + ": " + spawn.killedEnemyQt + " of " + spawn.totalEnemyQt + " killed, map " + spawn.mapIndicator.renderer.sharedMaterial.name);
	}

	/// <summary>The enemy's swing: its weapon allowed to hit, meeting the player after the wind-up.</summary>
	public static void EnemyAttack(GameObject enemy)
	{
		enemy01 attacker = enemy.GetComponent(typeof(enemy01)) as enemy01;
		EnemyWeaponCollision weapon = enemy.GetComponentInChildren(typeof(EnemyWeaponCollision)) as EnemyWeaponCollision;
		attacker.state = STATE.ATTACK;
		attacker.attackStart = Time.time;
		// The wait below is the wind-up plus one frame; with the 0.3 s that Scenes gives enemies,
		// Wait(0.35) runs 7 frames before the contact reaches the player.
		weapon.AllowWeaponHit(0.6f);
		Wait(attacker.preAttackTime + Frame);
		Touch(weapon.gameObject, Globals.thePlayer);
		attacker.state = STATE.IDLE;
		Console.WriteLine("  " + enemy.name + " hits the player: health " + Health());
	}

	public static void PlayLevel()
	{
		Globals globals = Globals.m_instance;
		Console.WriteLine("Dungeon: " + PlayerPrefs.GetString("lastloadedlevel") + ", mode " + Globals.gameMode + ", player " + Globals.thePlayer.name
			+ ", enemy types " + string.Join(" ", globals.enemiesPool.Select(type => type[0][0].name)) + ", boss " + globals.bossPool.name + ", chests " + Globals.chests.Length);
		Console.WriteLine("Store shown: " + globals.store.activeSelf + ", time scale " + Time.timeScale + ", tutorial shown: " + (GameObject.Find("Tutorial") != null));

		FightInRoom("Room1");
		Console.WriteLine("Player health " + Health());
		Touch(GameObject.Find("HealthPotion"), Globals.thePlayer);
		Console.WriteLine("Health potion taken: player health " + Health());
		foreach (GameObject chest in Globals.chests) Touch(chest, Globals.thePlayer);
		Console.WriteLine("Chests opened: level gold " + Globals.levelGold + ", balance " + globals.balanceLabel.text);

		FightInRoom("ExitRoom");
		Touch(GameObject.Find("Stairs"), Globals.thePlayer);
		Console.WriteLine("Stairs door: " + (GameObject.Find("StairsDoor").GetComponent(typeof(Animation)) as Animation).lastPlayed
			+ ", portal door: " + (GameObject.Find("PortalDoor").GetComponent(typeof(Animation)) as Animation).lastPlayed);
		Touch(GameObject.Find("_portal"), Globals.thePlayer);
		// Five seconds of frames pass through the portal's end-of-level sequence before the end
		// screen's labels are read.
		Wait(5);
		EndLevelScreen end = globals.endLevel.GetComponent(typeof(EndLevelScreen)) as EndLevelScreen;
		// Stars lit counts the glows whose alpha is exactly 1.
		Console.WriteLine("End screen: " + end.title.text + ", kills " + end.killsLabel.text + ", gold " + end.coinLabel.text + ", time " + end.timeLabel.text
			+ ", stars lit " + end.starGlows.Count(g => g.alpha == 1) + ", total stars " + PlayerPrefs.GetInt("totalStars") + ", music " + Globals.audioSource.clip.name);
		Click("btnNext");
		Wait(1);
		Console.WriteLine("Next level: scene " + Application.loadedLevelName + " loaded again");
	}

	public static float Health()
	{
		return (Globals.thePlayer.GetComponent(typeof(StatController)) as StatController).GetStatValue(StatType.CurrentHealth);
	}

	public static void ShowMenu()
	{
		Menu menu = GameObject.Find("Menu").GetComponent(typeof(Menu)) as Menu;
		Console.WriteLine("Menu: " + menu.info.text + ", " + menu.musicBtnTxt.text + ", " + menu.sfxBtnTxt.text);
		Console.WriteLine("Survival locked: " + menu.survivalLockedPanel.activeSelf + " (" + menu.survivalLockedLabel.text + "), tournament locked: "
			+ menu.tournamentLockedPanel.activeSelf + " (" + menu.tournamentLockedLabel.text + ")");
		Console.WriteLine("Level 2 button enabled: " + (GameObject.Find("02level").GetComponent(typeof(UIButtonState)) as UIButtonState).isEnabled);
		Click("7_Settings");
		Click("ButtonMusic");
		Console.WriteLine("Settings: " + menu.panelSettings.activeSelf + ", " + menu.musicBtnTxt.text + ", " + menu.sfxBtnTxt.text);
		Host.Press(KeyCode.Escape);
		// One frame lets an Update see the pressed Escape key before the settings panel is
		// checked.
		Frames(1);
		Console.WriteLine("Back key: settings shown " + menu.panelSettings.activeSelf + ", state " + menu.state);
	}

	/// <summary>The first room's enemies hit the player until health 0; the revive screen is declined.</summary>
	public static void Die()
	{
		// Entering the spawn area starts the fight. The two loops below have no cap: the first
		// waits a second at a time for an enemy to appear, and the second lets the first active
		// enemy strike until health reaches 0.
		Touch(GameObject.Find("Room1").transform.Find("SpawnArea").gameObject, Globals.thePlayer);
		while (ActiveEnemies().Length == 0) Wait(1);
		while (Health() > 0) EnemyAttack(ActiveEnemies()[0]);
		Console.WriteLine("Player died: revive screen shown " + Globals.m_instance.reviveScreen.activeSelf);
		Click("btnDecline");
		Frames(1);
		EndLevelScreen end = Globals.m_instance.endLevel.GetComponent(typeof(EndLevelScreen)) as EndLevelScreen;
		Console.WriteLine("End screen: " + end.title.text + ", kills " + end.killsLabel.text + ", music " + Globals.audioSource.clip.name);
		Click("btnNext");
		Wait(1);
	}

	/// <summary>Continue from the menu, then on the world select a locked level, the second level and the store's Next.</summary>
	public static void PickLevel()
	{
		Click("4_Continue");
		Wait(1);
		Globals globals = Globals.m_instance;
		// btnLevel2 is the locked level, so the world select should stay shown; btnLevel1, whose
		// paramInt is 1, is the second level.
		Click("btnLevel2");
		Console.WriteLine("Locked level pressed: world select shown " + globals.worldSelect.activeSelf + ", enemy types " + globals.enemiesPool.Count);
		Click("btnLevel1");
		NextLevel portal = GameObject.Find("_portal").GetComponent(typeof(NextLevel)) as NextLevel;
		Console.WriteLine("Second level pressed: world select shown " + globals.worldSelect.activeSelf + ", store shown " + globals.store.activeSelf
			+ ", time limit " + portal.levelCompletionTime + " s, kills to reach " + portal.enemiesToKill);
		Click("btnNext");
	}
}
