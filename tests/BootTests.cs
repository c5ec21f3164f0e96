/*
 * Checks where the boot scene sends the player: a fresh profile loads dungeon 1 and has its
 * tournament draw lock reset to 0, while a set first-game key leads to menu_new instead.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstLaunchOpensTheFirstDungeonAndClearsTheTournamentLock()
	{
		Launch.Scene(0, () => PlayerPrefs.SetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 1));
		Assert.Equal("dungeon 1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 1));
	}

	[Fact]
	public void ReturningPlayerGetsTheMenu()
	{
		Launch.Scene(0, () => PlayerPrefs.SetInt(Constants.FIRST_GAME_KEY, 1));
		Assert.Equal("menu_new", Application.loadedLevelName);
	}
}
