/*
 * Tests drive the Menu scene end to end. Each test seeds PlayerPrefs while scene 1 launches and
 * then fetches the Menu component. It calls Menu methods directly, or clicks named objects through
 * Program, and checks labels, panels, saved prefs and the loaded scene name. Program.Wait and
 * Program.Frames advance time, so several checks depend on delays and frame counts.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Menu Open(int totalStars = 0, System.Action prefs = null)
	{
		// The callback sets totalStars and gold to 70 first, then runs the test's own prefs, so
		// those can override either value.
		Launch.Scene(1, () => { PlayerPrefs.SetInt("totalStars", totalStars); PlayerPrefs.SetInt("gold", 70); if (prefs != null) prefs(); });
		return Launch.Get<Menu>("Menu");
	}

	[Fact]
	public void StartFillsLabelsLocksModesEnablesLevelsAndPostsOnce()
	{
		// With 4 stars both lock labels read "2 stars", which points to a 6-star threshold.
		// Setting Level1 and Level11 enables 02level and 012level, while 03level stays disabled.
		Menu menu = Open(4, () => { PlayerPrefs.SetInt("Level1", 1); PlayerPrefs.SetInt("Level11", 1); });
		Assert.Equal("Music On", menu.musicBtnTxt.text);
		Assert.Equal("SFx On", menu.sfxBtnTxt.text);
		Assert.Equal("Your Balance: @ 70", menu.info.text);
		Assert.True(menu.survivalLockedPanel.activeSelf);
		Assert.Equal("2 stars", menu.survivalLockedLabel.text);
		Assert.Equal("2 stars", menu.tournamentLockedLabel.text);
		Assert.True(Launch.Get<UIButtonState>("02level").isEnabled);
		Assert.False(Launch.Get<UIButtonState>("03level").isEnabled);
		Assert.True(Launch.Get<UIButtonState>("012level").isEnabled);
		// post_facebook is expected to be set once about two seconds after start, and
		// OnApplicationQuit clears it back to 0.
		Program.Wait(2.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("post_facebook"));
		menu.OnApplicationQuit();
		Assert.Equal(0, PlayerPrefs.GetInt("post_facebook"));
	}

	[Theory]
	[InlineData(5, true, "1 star")]
	[InlineData(6, false, "")]
	public void StarLockEdges(int stars, bool locked, string text)
	{
		// At 5 stars the label is singular, "1 star". At 6 stars both panels hide and the label is
		// empty.
		Menu menu = Open(stars);
		Assert.Equal(locked, menu.survivalLockedPanel.activeSelf);
		Assert.Equal(locked, menu.tournamentLockedPanel.activeSelf);
		Assert.Equal(text, menu.survivalLockedLabel.text);
	}

	[Fact]
	public void TournamentIsHiddenWithoutNextpeer()
	{
		// The flag is static and shared, so the finally block restores it for later tests.
		Constants.NEXTPEER_ENABLED = false;
		try { Assert.False(Open().tournamentButton.activeSelf); }
		finally { Constants.NEXTPEER_ENABLED = true; }
	}

	[Fact]
	public void NavigationChangesPanelsAndStartsTheGame()
	{
		Menu menu = Open();
		Program.Click("1_Play");
		Assert.True(menu.panelSelectChar.activeSelf);
		Assert.False(menu.panelMainMenu.activeSelf);
		menu.SelectFemale();
		Assert.Equal(MENU_STATE.CHAR_SELECT, menu.state);
		menu.Settings();
		Assert.True(menu.panelSettings.activeSelf);
		menu.BackToMain();
		Assert.False(menu.panelSettings.activeSelf);
		Assert.True(menu.panelMainMenu.activeSelf);
		menu.About();
		Assert.True(menu.panelAbout.activeSelf);
		menu.Help();
		Assert.False(menu.splash.activeSelf);
		Program.Click("ButtonMale");
		Assert.Equal(1, PlayerPrefs.GetInt("character"));
		Program.Frames(1);
		Assert.Equal("dungeon 1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonLoadsThroughTheLoadingSceneOnlyWhenEnabled()
	{
		Menu menu = Open(0, () => PlayerPrefs.SetInt("Level1", 1));
		// A disabled level button does nothing, so the menu scene stays loaded.
		menu.LoadLevel(GameObject.Find("03level"));
		Program.Frames(1);
		Assert.Equal("menu_new", Application.loadedLevelName);
		Program.Click("02level");
		// A level click passes through the "loading" scene for one frame before the dungeon loads.
		Assert.Equal(4, PlayerPrefs.GetInt("NextLevel"));
		Program.Frames(1);
		Assert.Equal("loading", Application.loadedLevelName);
		Program.Frames(1);
		Assert.Equal("dungeon 1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Continue", 0, GAME_MODE.DUNGEON, Constants.GAME_MODE.DUNGEON)]
	[InlineData("Survival", 6, GAME_MODE.SURVIVAL, Constants.GAME_MODE.SURVIVAL)]
	[InlineData("Tournament", 6, GAME_MODE.TOURNAMENT, Constants.GAME_MODE.TOURNAMENT)]
	[InlineData("CashTournament", 6, GAME_MODE.CASH_TOURNAMENT, Constants.GAME_MODE.CASH_TOURNAMENT)]
	public void GameModesLoadTheDungeonAfterTheLoadingScreen(string method, int stars, GAME_MODE mode, Constants.GAME_MODE constantsMode)
	{
		Menu menu = Open(stars);
		// SendMessage reaches each mode method by name, so one theory covers all four modes.
		menu.SendMessage(method);
		Assert.True(menu.loadingUI.activeSelf);
		Assert.Equal(mode, Globals.gameMode);
		Assert.Equal(constantsMode, Constants.gameMode);
		// The dungeon is not loaded after 0.5 seconds but is loaded after 0.7 seconds.
		Program.Wait(0.5f);
		Assert.Equal("menu_new", Application.loadedLevelName);
		Program.Wait(0.2f);
		Assert.Equal("dungeon 1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Survival")]
	[InlineData("Tournament")]
	[InlineData("CashTournament")]
	public void LockedModesDoNothingBelowTheirStars(string method)
	{
		// Five stars is one below the unlock threshold.
		Menu menu = Open(5);
		menu.SendMessage(method);
		Program.Wait(1);
		Assert.False(menu.loadingUI.activeSelf);
		Assert.Equal("menu_new", Application.loadedLevelName);
	}

	[Fact]
	public void SoundTogglesQuitAndFreeGold()
	{
		Menu menu = Open();
		// Toggling either sound setting flips both labels together.
		menu.SetSFX();
		Assert.Equal("SFx Off", menu.sfxBtnTxt.text);
		Assert.Equal("Music Off", menu.musicBtnTxt.text);
		menu.SetMusic();
		Assert.Equal("Music On", menu.musicBtnTxt.text);
		Assert.Equal("SFx On", menu.sfxBtnTxt.text);
		// 70 seeded gold plus 30 gives 100.
		menu.FreeGoldReceived(30);
		Assert.Equal(100, PlayerPrefs.GetInt("gold"));
		Assert.Equal("Your Balance: @ 100", menu.info.text);
		Assert.Equal("Gold received: 30", PopUpManager.GetInstance().message.text);
		menu.OfferWall();
		menu.MoreGames();
		menu.Facebook();
		Assert.Equal(0, Profile.gold);
		menu.Quit();
		Assert.True(Host.QuitRequested);
	}
}
