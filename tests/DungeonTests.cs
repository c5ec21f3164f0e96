/*
 * Covers how a dungeon scene prepares itself for each entry path and game mode, and how its store,
 * pause, upgrade, sound, camera and scene-leaving controls act on Globals and Time.timeScale. A
 * first game builds the level at once. A later game waits in world select with nothing pooled
 * until an unlocked level button is pressed. Survival and tournament modes build pools without a
 * boss. Many checks read PlayerPrefs keys because Globals writes progress there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	[Fact]
	public void FirstGameStartsTheLevelAndResumesPlayThroughTheStore()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// The default character keeps warrior_opt and removes girl_warrior; character 2 does the
		// reverse.
		Assert.Null(GameObject.Find("girl_warrior"));
		Assert.Equal("warrior_opt", Globals.thePlayer.name);
		Assert.Equal("world 0 level 0", PlayerPrefs.GetString("lastloadedlevel"));
		// There are two enemy pools, and the first array of the first pool holds maxTotalEnemies
		// objects.
		Assert.Equal(2, globals.enemiesPool.Count);
		Assert.Equal(globals.maxTotalEnemies, globals.enemiesPool[0][0].Length);
		Assert.False(globals.bossPool.activeSelf);
		Assert.True(GameObject.Find("ExitRoom").GetComponentInChildren(typeof(EnemySpawnPoint)) is EnemySpawnPoint { bossAvailable: true });
		Assert.Equal("Close", Launch.Get<Animation>("PortalDoor").lastPlayed);
		Assert.Equal(2, Globals.chests.Length);
		Assert.Equal(Globals.MAX_ARROWS, Globals.arrows.Count(a => !a.activeSelf));
		// The stars label pads both numbers to three digits, so no stars yet reads 000/036.
		Assert.Equal("000/036", globals.starsLabel.text);
		Assert.False(globals.store.activeSelf);
		Assert.False(globals.storeButton.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.TUTORIAL_KEY));
	}

	[Fact]
	public void FemaleCharacterKeepsTheGirlWarrior()
	{
		Launch.Scene(3, () => PlayerPrefs.SetInt("character", 2));
		Assert.Null(GameObject.Find("warrior_opt"));
		Assert.Equal("girl_warrior", Globals.thePlayer.name);
	}

	[Fact]
	public void LaterGameShowsWorldSelectWhereAnOpenLevelIsPreparedAgain()
	{
		// Without the first-game flag the scene stops at world select: time is frozen, no pools or
		// chests exist and the tutorial key reads 9.
		Globals globals = Launch.Dungeon();
		Assert.True(globals.worldSelect.activeSelf);
		Assert.False(globals.store.activeSelf);
		Assert.Empty(globals.enemiesPool);
		Assert.False(globals.bossPool);
		Assert.False(Globals.chests[0]);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(9, PlayerPrefs.GetInt(Constants.TUTORIAL_KEY));
		Assert.True(globals.pauseMenuMainMenuButton.activeSelf);
		// btnLevel4 is still locked, so nothing is built. Setting LEVELS_PREF_NAME + 5 unlocks
		// level index 5, which loads as world 1 level 2 with a 180 s target and 3 enemies to kill.
		Program.Click("btnLevel4");
		Assert.True(globals.worldSelect.activeSelf);
		Assert.Empty(globals.enemiesPool);
		PlayerPrefs.SetInt(Globals.LEVELS_PREF_NAME + 5, 1);
		Program.Click("btnLevel5");
		Assert.False(globals.worldSelect.activeSelf);
		Assert.Equal("world 1 level 2", PlayerPrefs.GetString("lastloadedlevel"));
		Assert.Equal(2, globals.enemiesPool.Count);
		Assert.False(globals.bossPool.activeSelf);
		Assert.True(Globals.chests[0]);
		NextLevel portal = Launch.Get<NextLevel>("_portal");
		Assert.Equal(180f, portal.levelCompletionTime);
		Assert.Equal(3, portal.enemiesToKill);
		// btnNext is what restarts time for a level chosen from world select.
		Program.Click("btnNext");
		Assert.Equal(1f, Time.timeScale);
		globals.ShowWorldSelect();
		Program.Click("btnLevel0");
		Assert.Equal("world 0 level 0", PlayerPrefs.GetString("lastloadedlevel"));
	}

	[Theory]
	[InlineData(GAME_MODE.SURVIVAL, true)]
	[InlineData(GAME_MODE.TOURNAMENT, false)]
	[InlineData(GAME_MODE.CASH_TOURNAMENT, false)]
	public void SurvivalAndTournamentsPrepareTheSurvivalRun(GAME_MODE mode, bool mainMenuButton)
	{
		Globals globals = Launch.Dungeon(mode);
		Assert.Equal(2, globals.enemiesPool.Count);
		// These modes build both enemy pools but leave bossPool null, where a first game has an
		// inactive boss. SURVIVAL shows the pause menu's main menu button, and the tournaments
		// show its quit button instead.
		Assert.Null(globals.bossPool);
		Assert.False(globals.storeButton.activeSelf);
		Assert.False(globals.worldSelect.activeSelf);
		Assert.False(globals.store.activeSelf);
		Assert.Equal(mainMenuButton, globals.pauseMenuMainMenuButton.activeSelf);
		Assert.Equal(!mainMenuButton, globals.pauseMenuQuitButton.activeSelf);
		EnemySpawnPoint room = GameObject.Find("Room1").GetComponentInChildren(typeof(EnemySpawnPoint)) as EnemySpawnPoint;
		Assert.True(Globals.ActivateEnemy(Vector3.zero, Vector3.one, new System.Collections.Generic.List<int> { 1 }, room));
		Globals.enemies[0].SendMessage("Hit", new DamageInfo(1000, DamageInfo.ATTACK_TYPE.DAMAGE));
		Assert.Null(Globals.enemies[0]);
		Assert.Equal(0, Globals.enemiesActive);
	}

	[Fact]
	public void StoreAndPauseScreens()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		Store store = Launch.Get<Store>("Store");
		// Opening the store from play pauses time, marks openedFromPause and hides the item slots.
		// ActivateStore(true) keeps time frozen, and only ActivateStore(false) sets it back to 1.
		globals.ShowStoreFromGame();
		Assert.True(globals.store.activeSelf);
		Assert.True(store.openedFromPause);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Launch.Get<ItemSlots>("ItemSlots").slots.activeSelf);
		globals.ActivateStore(true);
		Assert.True(globals.store.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		globals.ActivateStore(false);
		Assert.False(globals.store.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		globals.PauseGame();
		Assert.True(globals.pauseMenu.activeSelf);
		Assert.True(Globals.paused);
		globals.UnpauseGame();
		Assert.False(globals.pauseMenu.activeSelf);
		// SimplePause and SimpleResume only change timeScale and leave the pause menu alone.
		globals.SimplePause();
		Assert.Equal(0f, Time.timeScale);
		globals.SimpleResume();
		Assert.Equal(1f, Time.timeScale);
		globals.StoreBackButton();
		Assert.True(globals.worldSelect.activeSelf);
	}

	[Fact]
	public void FrozenTimeRefusesPauseAndSnapsTheStoreToGoldPastTutorialStepFour()
	{
		// With time already frozen by world select, PauseGame does nothing. The store's gold
		// section is forced on when opened from the game at tutorial key 9, but not at key 4.
		Globals globals = Launch.Dungeon();
		Store store = Launch.Get<Store>("Store");
		globals.PauseGame();
		Assert.False(globals.pauseMenu.activeSelf);
		Assert.True(store.goldSection.activeSelf);
		store.goldSection.SetActive(false);
		globals.ShowStoreFromGame();
		Assert.True(store.goldSection.activeSelf);
		PlayerPrefs.SetInt(Constants.TUTORIAL_KEY, 4);
		globals.ShowStoreFromGame();
		Assert.False(store.goldSection.activeSelf);
		Assert.True(store.openedFromPause);
	}

	[Fact]
	public void UpgradeForgeSlotsAndOverlayText()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// Closing the upgrade screen opened by WarriorButton resumes time. After
		// ShowUpgrade(true), Close starts a level load instead, and a new Globals replaces the old
		// one within 0.7 s.
		globals.WarriorButton();
		Assert.True(globals.statUpgrade.activeSelf);
		Launch.Get<StatUpgrade>("StatUpgrade").Close();
		Assert.Equal(1f, Time.timeScale);
		globals.ShowUpgrade(true);
		Launch.Get<StatUpgrade>("StatUpgrade").Close();
		Assert.True(globals.loadingUI.activeSelf);
		Program.Wait(0.7f);
		Assert.NotSame(globals, Globals.m_instance);
		globals = Globals.m_instance;
		GameObject item = new GameObject("Sword item");
		globals.ShowForge(item);
		Assert.Same(item, Launch.Get<ItemForge>("ItemForge").storeItem);
		// Entering the boss room shows the overlay text and switches to the boss music. The label
		// hides only after the default overlay duration plus about two seconds.
		globals.BossRoomEnter();
		TextOverlay overlay = Launch.Get<TextOverlay>("TextOverlay");
		Assert.Equal("The boss is near!", overlay.label.text);
		Assert.Equal("boss room music", Globals.audioSource.clip.name);
		Program.Wait(Constants.TEXT_OVERLAY_DEFAULT_DURATION + 2.1f);
		Assert.False(overlay.label.gameObject.activeSelf);
	}

	[Fact]
	public void LeavingTheDungeon()
	{
		Globals globals = Launch.Dungeon(GAME_MODE.TOURNAMENT);
		// LoadMainMenu shows the loading UI and stores LoadMenu = 1 before menu_new arrives.
		// ReloadDungeon1 brings up a fresh Globals, and MainMenu loads the menu within one frame.
		globals.StartCoroutine(globals.LoadMainMenu());
		Assert.True(globals.loadingUI.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("LoadMenu"));
		Program.Wait(0.7f);
		Assert.Equal("menu_new", Application.loadedLevelName);
		globals = Launch.Dungeon();
		globals.StartCoroutine(globals.ReloadDungeon1());
		Program.Wait(0.7f);
		Assert.NotSame(globals, Globals.m_instance);
		Globals.m_instance.MainMenu();
		Program.Frames(1);
		Assert.Equal("menu_new", Application.loadedLevelName);
	}

	[Fact]
	public void SoundOptionsKeepMusicAndSfxConsistent()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// Switching SFX off clears musicOn as well and mutes AudioListener. Switching music back
		// on restores sfxOn and playback, so the two flags stay in step.
		globals.PauseSFXOptions();
		Assert.False(Globals.musicOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SFx Off", globals.SFXButtonLabel.text);
		globals.PauseMusicOptions();
		Assert.True(Globals.sfxOn);
		Assert.True(Globals.audioSource.isPlaying);
		Assert.Equal("Music On", globals.MusicButtonLabel.text);
		// The defeat clip does not loop. Dungeon music is picked from dungeonMusics, checked over
		// 200 picks.
		Globals.ChangeMusic(MUSIC_TYPE.DEFEAT);
		Assert.False(Globals.audioSource.loop);
		Assert.Equal("defeat", Globals.audioSource.clip.name);
		for (int i = 0; i < 200; i++)
		{
			Globals.ChangeMusic(MUSIC_TYPE.DUNGEON);
			Assert.Contains(Globals.audioSource.clip, globals.dungeonMusics);
		}
	}

	[Fact]
	public void ShakeCameraMovesItForHalfASecondOnly()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// A second shake started during the first does not extend it. SmoothFollow is off while
		// shaking and back on after 0.6 s.
		globals.StartCoroutine(globals.ShakeCamera(1));
		globals.StartCoroutine(globals.ShakeCamera(1));
		Assert.True(globals.cameraShaking);
		Assert.False(Launch.Get<SmoothFollow>("_Main Camera").enabled);
		Program.Wait(0.6f);
		Assert.False(globals.cameraShaking);
		Assert.True(Launch.Get<SmoothFollow>("_Main Camera").enabled);
	}
}
