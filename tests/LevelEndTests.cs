/*
 * Covers what ends or rewards a level: pickups, dropped items, the stairs door and the portal's
 * star rating. It also follows the victory and defeat screens and where their buttons lead.
 * EnterPortal loads a first-game dungeon, sets the kill count and elapsed time and touches the
 * portal. The rating is then checked through Levels.Assert against the saved level, total stars
 * and next-level unlock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
	static NextLevel Portal() { return Launch.Get<NextLevel>("_portal"); }

	static EndLevelScreen EnterPortal(int kills, float seconds)
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		Globals.levelKills = kills;
		Portal().currentLevelTime = seconds;
		Program.Touch(Portal().gameObject, Globals.thePlayer);
		return globals.endLevel.GetComponent(typeof(EndLevelScreen)) as EndLevelScreen;
	}

	[Fact]
	public void PickupsApplyOnce()
	{
		// The potion heals 20 once, taking 70 to 90. It is then deactivated and moved to y =
		// -1000, so a second touch does nothing. The chest adds 25 gold and is destroyed.
		Globals globals = Launch.Dungeon(firstGame: true);
		GameObject potion = GameObject.Find("HealthPotion");
		Globals.thePlayerController.ApplyDamage(new DamageInfo(30, DamageInfo.ATTACK_TYPE.DAMAGE));
		Program.Touch(potion, Globals.thePlayer);
		Program.Touch(potion, Globals.thePlayer);
		Assert.Equal(90, Program.Health());
		Assert.False(potion.activeSelf);
		Assert.Equal(-1000f, potion.transform.position.y);
		GameObject chest = Globals.chests[0];
		Program.Touch(chest, Globals.thePlayer);
		Assert.Equal(25, Globals.levelGold);
		Assert.Equal("00025", globals.balanceLabel.text);
		Assert.True(chest == null);
	}

	[Fact]
	public void AnUnseenHealthPickupVanishesTenSecondsAfterInit()
	{
		Launch.Dungeon(firstGame: true);
		GameObject potion = GameObject.Find("HealthPotion");
		// An unseen potion still exists at 9.8 s and is gone at 10 s, with one collection particle
		// emitted.
		potion.SendMessage("OnBecameInvisible");
		Program.Wait(9.8f);
		Assert.True(potion.activeSelf);
		Program.Wait(0.2f);
		Assert.False(potion.activeSelf);
		Assert.Equal(1, GameObject.Find("healthCollectedParticle").particleEmitter.emitted);
	}

	[Fact]
	public void ADroppedItemFallsUntilItMeetsTheFloorAndACollectedOneLeavesItsEffect()
	{
		Launch.Dungeon(firstGame: true);
		GameObject floor = Scenes.Obj("Floor");
		floor.layer = 8;
		floor.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		GameObject item = Scenes.Obj("Item");
		item.transform.position = new Vector3(0, 3, 0);
		DroppableMover mover = item.AddComponent<DroppableMover>();
		// Only layer 8 stops the fall. The bounce first carries the item above 3.75 within two
		// frames, and then it comes to rest between 1.25 and 2, where the mover disables itself.
		mover.collisionMask = 1 << 8;
		mover.Bounce(new Vector3(1, 2, 0));
		Program.Frames(2);
		Assert.True(item.transform.position.y > 3.75f);
		Program.Wait(3);
		Assert.False(mover.enabled);
		Assert.InRange(item.transform.position.y, 1.25f, 2);
		ParticlePickup pickup = item.AddComponent<ParticlePickup>();
		pickup.collectedParticle = Scenes.Obj("Sparkle");
		// Collecting destroys the item and leaves a clone of the effect at its x position.
		pickup.Collected();
		Assert.True(item == null);
		Assert.Equal(item.transform.position.x, GameObject.Find("Sparkle(Clone)").transform.position.x);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void TheStairsDoorOpensAtHalfTheEnemies(int kills, bool open)
	{
		Launch.Dungeon(firstGame: true);
		Globals.levelKills = kills;
		Program.Touch(GameObject.Find("Stairs"), Globals.thePlayer);
		// One kill shows "Kill 1 more enemies to open the door"; two kills play Open and clear the
		// text.
		Assert.Equal(open ? "Open" : null, Launch.Get<Animation>("StairsDoor").lastPlayed);
		Assert.Equal(open ? "" : "Kill 1 more enemies to open the door", Launch.Get<TextOverlay>("TextOverlay").label.text);
	}

	[Theory]
	[InlineData(1, 10, 1)]
	[InlineData(2, 10, 2)]
	[InlineData(5, 120, 3)]
	[InlineData(5, 121, 2)]
	public void StarsFollowKillsAndTime(int kills, float seconds, int stars)
	{
		// 1 kill earns 1 star and 2 kills earn 2. 5 kills earn 3 within 120 s but only 2 at 121 s.
		// A second touch of the portal keeps whatever the first saved, even with 5 kills and zero
		// time.
		EnterPortal(kills, seconds);
		Levels.Assert(stars);
		Globals.levelKills = 5;
		Portal().finalCompletionTime = 0;
		Program.Touch(Portal().gameObject, Globals.thePlayer);
		Levels.Assert(stars);
	}

	[Fact]
	public void AWorseReplayKeepsTheSavedStars()
	{
		Launch.Scene(3, () => { PlayerPrefs.SetInt("level_00_world_000", 3); PlayerPrefs.SetInt("totalStars", 3); });
		// Replaying with no kills does not lower a saved 3-star result or the total.
		Program.Touch(Portal().gameObject, Globals.thePlayer);
		Levels.Assert(3);
	}

	[Fact]
	public void VictoryShowsTheEndScreenWithItsStarsOneByOne()
	{
		// Victory pauses the game, empties the pools and formats 65 s as 01:05. It also stores the
		// first-game flag and a lastLevelResult of 1.
		EndLevelScreen end = EnterPortal(2, 65);
		Globals globals = Globals.m_instance;
		Assert.True(Globals.paused);
		Assert.Empty(globals.enemiesPool);
		Assert.Equal("Victory!", end.title.text);
		Assert.Equal("2", end.killsLabel.text);
		Assert.Equal("01:05", end.timeLabel.text);
		Assert.Equal("victory", Globals.audioSource.clip.name);
		Assert.True(end.freeCoinsButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.FIRST_GAME_KEY));
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevelResult"));
		// The star glows light one by one, the first by 0.55 s and the second by 2.55 s.
		Program.Wait(0.55f);
		Assert.Equal(new float[] { 1, 0, 0 }, end.starGlows.Select(g => g.alpha));
		Assert.True(end.starEffects[0].isPlaying);
		Program.Wait(2);
		Assert.Equal(new float[] { 1, 1, 0 }, end.starGlows.Select(g => g.alpha));
	}

	[Fact]
	public void TheEndScreenButtonGoesToUpgradesOrToTheNextLevel()
	{
		EndLevelScreen end = EnterPortal(2, 10);
		Program.Frames(1);
		Profile.statPoints = 1;
		// With a stat point to spend, btnNext opens the end-level upgrade screen. With none, it
		// loads the next level, so a new Globals is in place within 0.7 s.
		Program.Click("btnNext");
		Assert.True(Globals.m_instance.statUpgrade.activeSelf);
		Assert.False(end.gameObject.activeSelf);
		Assert.True(Launch.Get<StatUpgrade>("StatUpgrade").isEndLevel);
		end.gameObject.SetActiveRecursively(true);
		Profile.statPoints = 0;
		Program.Click("btnNext");
		Assert.True(Globals.m_instance.loadingUI.activeSelf);
		Globals before = Globals.m_instance;
		Program.Wait(0.7f);
		Assert.NotSame(before, Globals.m_instance);
	}

	[Fact]
	public void DefeatShowsTheReviveScreenThenTheDefeatScreen()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// Declining the revive leads to the defeat screen without stars or the free-coins button
		// and stores a lastLevelResult of 2.
		Globals.PlayerDied();
		Assert.True(globals.reviveScreen.activeSelf);
		Program.Click("btnDecline");
		Assert.False(globals.reviveScreen.activeSelf);
		EndLevelScreen end = globals.endLevel.GetComponent(typeof(EndLevelScreen)) as EndLevelScreen;
		Assert.True(Globals.lost);
		Assert.Empty(globals.enemiesPool);
		Assert.Equal("Defeat", end.title.text);
		Assert.False(end.starsGO.activeSelf);
		Assert.False(end.freeCoinsButton.activeSelf);
		Assert.Equal("defeat", Globals.audioSource.clip.name);
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevelResult"));
	}
}

static class Levels
{
	/// <summary>
	/// Checks that the first level's saved stars and totalStars both equal the given count and that
	/// level 1 has been unlocked.
	/// </summary>
	public static void Assert(int stars)
	{
		Xunit.Assert.Equal(stars, PlayerPrefs.GetInt("level_00_world_000"));
		Xunit.Assert.Equal(stars, PlayerPrefs.GetInt("totalStars"));
		Xunit.Assert.Equal(1, PlayerPrefs.GetInt(Globals.LEVELS_PREF_NAME + 1));
	}
}
