using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch: no prefs but those given, the game's statics at their start, then the scene.</summary>
public static class Launch
{
	public static void Scene(int index, Action prefs = null)
	{
		Host.Reset();
		Scenes.Register();
		Globals.gameMode = GAME_MODE.DUNGEON;
		Constants.gameMode = Constants.GAME_MODE.DUNGEON;
		Profile.levelHasStarted = false;
		Globals.musicOn = Globals.sfxOn = true;
		Globals.score = 0;
		Profile.gold = Profile.gem = Profile.statPoints = 0;
		if (prefs != null) prefs();
		Host.Load(index);
		Program.Frames(2);
	}

	/// <summary>The dungeon of a returning player (world select shown, time stopped), resumed to play.</summary>
	public static Globals Dungeon(GAME_MODE mode = GAME_MODE.DUNGEON, bool firstGame = false)
	{
		Scene(3, () => { Globals.gameMode = mode; if (!firstGame) PlayerPrefs.SetInt(Constants.FIRST_GAME_KEY, 1); });
		return Globals.m_instance;
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent(typeof(T)) as T;
	}
}

public static class Output
{
	/// <summary>What the action printed: the stand-ins print each plug-in call.</summary>
	public static string Of(Action action)
	{
		System.IO.TextWriter console = Console.Out;
		var printed = new System.IO.StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}
}
