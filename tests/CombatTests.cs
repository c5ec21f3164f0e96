/*
 * Drives enemy spawning, pooling, melee and arrow hits, and player death in the first dungeon. The
 * tests assert on the static Globals state: the shared enemies list, enemiesActive and the pools.
 * Simulated touches, messages and waits stand in for player actions. Helpers find a room's
 * EnemySpawnPoint and an enemy's enemy01 component. SpawnOne loads a fresh first-game dungeon,
 * touches a room with the player and waits three seconds, so at least one enemy is out before the
 * test goes on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static EnemySpawnPoint Room(string name) { return GameObject.Find(name).GetComponentInChildren(typeof(EnemySpawnPoint)) as EnemySpawnPoint; }
	static enemy01 Enemy(GameObject go) { return go.GetComponent(typeof(enemy01)) as enemy01; }
	static Weapon Sword() { return Launch.Get<Weapon>("Sword"); }
	/// <summary>
	/// 1000 damage is enough to finish every enemy and the boss these tests spawn, as the
	/// assertions after each Kill show.
	/// </summary>
	static void Kill(GameObject enemy) { enemy.SendMessage("Hit", new DamageInfo(1000, DamageInfo.ATTACK_TYPE.DAMAGE)); }

	static GameObject SpawnOne(string room = "Room1")
	{
		Launch.Dungeon(firstGame: true);
		Program.Touch(Room(room).gameObject, Globals.thePlayer);
		Program.Wait(3);
		// Free slots in Globals.enemies hold null rather than an inactive object, so the first
		// non-null entry is a live enemy.
		return Globals.enemies.First(e => e != null);
	}

	[Fact]
	public void ARoomSpawnsFromThePoolsWhileThePlayerIsInRange()
	{
		Launch.Dungeon(firstGame: true);
		EnemySpawnPoint room = Room("Room1");
		Program.Touch(room.gameObject, Globals.thePlayer);
		// Nothing has spawned at 0.9 s, but one or two enemies are out by 2.95 s. The room
		// therefore starts after a delay and does not release all three of its enemies at once.
		Program.Wait(0.9f);
		Assert.Equal(0, Globals.enemiesActive);
		Program.Wait(2.05f);
		Assert.InRange(Globals.enemiesActive, 1, 2);
		GameObject enemy = Globals.enemies[0];
		Assert.True(enemy.activeSelf);
		Assert.Equal(0.4f, enemy.transform.position.y, 3);
		Assert.Same(room, Enemy(enemy).spawnPoint);
		Assert.Equal(Launch.Get<EnemyConfig>(enemy.name).health, Enemy(enemy).health);
		// Every spawn fires one particle from the shared _spawnEffect, so the emitted count tracks
		// enemiesActive.
		Assert.Equal(Globals.enemiesActive, GameObject.Find("_spawnEffect").particleEmitter.emitted);
		// The player controller holds the very same list object, so it sees every spawn and kill.
		Assert.Same(Globals.enemies, Globals.thePlayerController.enemies);
		// Touching the room's WayPoint hands it to the enemies already out as their
		// playerWayPoint.
		Program.Touch(GameObject.Find("Room1").transform.Find("WayPoint").gameObject, Globals.thePlayer);
		Assert.Equal("WayPoint", Enemy(enemy).playerWayPoint.name);
		// Once the player leaves, spawning stops: the count taken 3 s later is unchanged 6 s on.
		// enemyQt keeps what is still owed, so with 2 of the room's 3 out it reads 1.
		room.SendMessage("OnTriggerExit", Globals.thePlayer.collider);
		Program.Wait(3);
		int spawned = Globals.enemiesActive;
		Program.Wait(6);
		Assert.Equal(spawned, Globals.enemiesActive);
		Assert.Equal(3 - spawned, room.enemyQt);
	}

	[Fact]
	public void TheBossComesFirstAndItsDeathOpensThePortal()
	{
		SpawnOne("ExitRoom");
		Globals globals = Globals.m_instance;
		// In the exit room the boss is switched on first and set as the player controller's boss.
		Assert.True(globals.bossPool.activeSelf);
		Assert.Same(globals.bossPool, Globals.thePlayerController.boss);
		Kill(globals.bossPool);
		Assert.False(globals.bossPool.activeSelf);
		// The boss's death plays Open on PortalDoor, which the dungeon starts with Close.
		Assert.Equal("Open", Launch.Get<Animation>("PortalDoor").lastPlayed);
	}

	[Fact]
	public void KillingEveryEnemyClearsTheRoomOnTheMap()
	{
		SpawnOne();
		EnemySpawnPoint room = Room("Room1");
		// Each round kills every active enemy and then waits for the room to spawn more, for up to
		// ten rounds or until all three are dead. The map indicator switches to _map_cleared only
		// in the round where killedEnemyQt reaches 3.
		for (int i = 0; i < 10 && room.killedEnemyQt < 3; i++)
		{
			foreach (GameObject enemy in Globals.enemies.Where(e => e != null && e.activeSelf).ToList()) Kill(enemy);
			Assert.Equal(room.killedEnemyQt == 3 ? "_map_cleared" : "_map", room.mapIndicator.renderer.sharedMaterial.name);
			Program.Wait(3);
		}
		Assert.Equal(3, Globals.levelKills);
		Assert.Equal(0, Globals.enemiesActive);
		// A dead enemy frees its slot to null, so no slot stays occupied after the room is
		// cleared.
		Assert.All(Globals.enemies, e => Assert.Null(e));
	}

	[Fact]
	public void AnEnemyLeftBehindIsReusedAndItsRoomRespawnsWhatWasLeft()
	{
		Launch.Dungeon(firstGame: true);
		EnemySpawnPoint room1 = Room("Room1"), exit = Room("ExitRoom");
		List<int> skeletons = new List<int> { 0 };
		// While room1 is in range, the exit room's spawn takes a fresh enemy and leaves first
		// alone, which brings enemiesActive to 2. Out of range, first is taken over instead, so
		// the count stays 2. room1's enemyQt goes from 0 to 2, its 3 enemies minus the 1 marked
		// killed.
		room1.inRange = true;
		Globals.ActivateEnemy(Vector3.zero, Vector3.one, skeletons, room1);
		GameObject first = Globals.enemies[0];
		room1.killedEnemyQt = 1;
		room1.enemyQt = 0;
		Globals.ActivateEnemy(Vector3.zero, Vector3.one, skeletons, exit);
		Assert.Same(room1, Enemy(first).spawnPoint);
		room1.inRange = false;
		Globals.ActivateEnemy(Vector3.zero, Vector3.one, skeletons, exit);
		Assert.False(first.activeSelf && Enemy(first).spawnPoint == room1);
		Assert.Equal(2, room1.enemyQt);
		Assert.Equal(2, Globals.enemiesActive);
	}

	[Fact]
	public void SpawningFailsWithoutCountingWhenNoSlotOrPooledEnemyIsFree()
	{
		Launch.Dungeon(firstGame: true);
		EnemySpawnPoint room = Room("Room1");
		room.inRange = true;
		List<int> skeletons = new List<int> { 0 };
		// Each pool index yields three enemies here. A fourth request returns false without
		// raising enemiesActive. Two full pools reach MAX_ENEMIES_ON_SCREEN, which is therefore
		// six in this dungeon.
		for (int i = 0; i < 3; i++) Assert.True(Globals.ActivateEnemy(Vector3.zero, Vector3.one, skeletons, room));
		Assert.False(Globals.ActivateEnemy(Vector3.zero, Vector3.one, skeletons, room));
		Assert.Equal(3, Globals.enemiesActive);
		List<int> goblins = new List<int> { 1 };
		for (int i = 0; i < 3; i++) Assert.True(Globals.ActivateEnemy(Vector3.zero, Vector3.one, goblins, room));
		Assert.False(Globals.ActivateEnemy(Vector3.zero, Vector3.one, goblins, room));
		Assert.Equal(Globals.MAX_ENEMIES_ON_SCREEN, Globals.enemiesActive);
	}

	[Fact]
	public void TheSwingGrowsTheCapsuleAfterTheWindUpAndCollapsesIt()
	{
		Launch.Dungeon(firstGame: true);
		CapsuleCollider capsule = Sword().collider as CapsuleCollider;
		// With Attack(1, 0.5f) the capsule still has zero height one frame in. By 0.3 s it has
		// height of at least 2 and centre z of 1. By 0.6 s the height and centre are both back to
		// zero, so the sword only reaches out in the middle of the swing.
		Sword().StartCoroutine(Sword().Attack(1, 0.5f));
		Program.Frames(1);
		Assert.Equal(0f, capsule.height);
		Program.Wait(0.3f);
		Assert.True(capsule.height >= 2);
		Assert.Equal(1f, capsule.center.z, 3);
		Program.Wait(0.3f);
		Assert.Equal(0f, capsule.height);
		Assert.Equal(0f, capsule.center.z);
	}

	[Fact]
	public void ASwingHitsEachEnemyOnceWithTheWeaponDamage()
	{
		GameObject enemy = SpawnOne();
		float health = Enemy(enemy).health;
		// Outside the ATTACK state a touch deals nothing. In ATTACK two touches in one swing hit
		// once, for 15, the WEAPON_DMG the equipment tests read with the sword on.
		Program.Touch(Sword().gameObject, enemy);
		Assert.Equal(health, Enemy(enemy).health);
		Globals.thePlayerController.state = STATE.ATTACK;
		Program.Touch(Sword().gameObject, enemy);
		Program.Touch(Sword().gameObject, enemy);
		Assert.Equal(health - 15, Enemy(enemy).health);
		Assert.True(GameObject.Find("Sparks").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Globals.m_instance.cameraShaking);
		GUITexture bar = GameObject.Find("EnemyLifeBar").guiTexture;
		Assert.True(bar.enabled);
		// The bar width is 50 times the remaining fraction: with health 100 it would be 50 * 85 /
		// 100 = 42.5.
		Assert.Equal(50 * (health - 15) / health, bar.pixelInset.width, 3);
		Program.Wait(2.1f);
		Assert.False(bar.enabled);
		// ClearEnemiesHit resets the once-per-swing record. A touch on the enemy's Body child then
		// counts as a second hit on the same enemy.
		Sword().ClearEnemiesHit();
		Program.Touch(Sword().gameObject, enemy.transform.Find("Body").gameObject);
		Assert.Equal(health - 30, Enemy(enemy).health);
	}

	[Fact]
	public void TheEnemyWeaponHitsOnlyInItsWindowAfterTheWindUp()
	{
		GameObject enemy = SpawnOne();
		EnemyWeaponCollision weapon = enemy.GetComponentInChildren(typeof(EnemyWeaponCollision)) as EnemyWeaponCollision;
		// Before AllowWeaponHit the weapon deals nothing. With attackStart set to now and a 0.2
		// window, a touch right away lands in the wind-up, and one at 0.35 s has missed the
		// window. A 1-second window then lets SetHit(12) land once, even on two touches.
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Assert.Equal(100, Program.Health());
		Enemy(enemy).attackStart = Time.time;
		weapon.AllowWeaponHit(0.2f);
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Assert.Equal(100, Program.Health());
		Program.Wait(0.35f);
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Assert.Equal(100, Program.Health());
		weapon.SetHit(12);
		weapon.AllowWeaponHit(1);
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Assert.Equal(88, Program.Health());
	}

	[Fact]
	public void TheShieldBlocksAndNoOneDyingIsHit()
	{
		GameObject enemy = SpawnOne();
		EnemyWeaponCollision weapon = enemy.GetComponentInChildren(typeof(EnemyWeaponCollision)) as EnemyWeaponCollision;
		// An attackStart of -1 puts the wind-up in the past, so the window is open at once.
		Enemy(enemy).attackStart = -1;
		weapon.AllowWeaponHit(5);
		Globals.thePlayerController.state = STATE.DEFEND;
		Program.Touch(weapon.gameObject, Globals.thePlayerController.shield);
		// A blocked blow emits one particle from the weapon's emitter and plays the defence
		// animation, and health stays at 100.
		Assert.Equal(1, weapon.emitter.emitted);
		Assert.Equal(Globals.ANIM_DEFENCE1, Globals.thePlayer.GetComponent<Animation>().lastPlayed);
		// Neither a DYING enemy's weapon nor a hit on a DEAD player changes health.
		Enemy(enemy).state = STATE.DYING;
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Enemy(enemy).state = STATE.ATTACK;
		Globals.thePlayerController.state = STATE.DEAD;
		Program.Touch(weapon.gameObject, Globals.thePlayer);
		Assert.Equal(100, Program.Health());
	}

	[Fact]
	public void ArrowsLaunchFromThePoolDamageThePlayerAndReturn()
	{
		GameObject enemy = SpawnOne();
		CharacterController shooter = enemy.GetComponent<CharacterController>();
		// The arrow comes from the pool at the LaunchPoint position and ignores the shooter's
		// collider. Hitting the player deals its 7 damage and sends it back to the pool, so the
		// next launch reuses arrows[0]. LostGame deactivates every arrow.
		Globals.ActivateArrow(new LaunchPoint { pos = new Vector3(1, 2, 3) }, shooter, new DamageInfo(7, DamageInfo.ATTACK_TYPE.DAMAGE), null);
		GameObject arrow = Globals.arrows[0];
		Assert.True(arrow.activeSelf);
		Assert.Equal(3f, arrow.transform.position.z);
		Assert.True(Physics.Ignores(shooter, arrow.collider));
		Program.Touch(arrow, Globals.thePlayer);
		Assert.Equal(93, Program.Health());
		Assert.False(arrow.activeSelf);
		Globals.ActivateArrow(new LaunchPoint(), shooter, new DamageInfo(7, DamageInfo.ATTACK_TYPE.DAMAGE), null);
		Assert.True(arrow.activeSelf);
		Globals.LostGame();
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void ThePlayerDiesAtZeroHealth()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// 99 damage leaves 1 of the 100 health. The next point kills, which shows the revive
		// screen and freezes Time.timeScale at 0.
		Globals.thePlayerController.ApplyDamage(new DamageInfo(99, DamageInfo.ATTACK_TYPE.DAMAGE));
		Assert.NotEqual(STATE.DEAD, Globals.thePlayerController.state);
		Globals.thePlayerController.ApplyDamage(new DamageInfo(1, DamageInfo.ATTACK_TYPE.DAMAGE));
		Assert.Equal(STATE.DEAD, Globals.thePlayerController.state);
		Assert.True(globals.reviveScreen.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
