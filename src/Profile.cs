using UnityEngine;

/// <summary>
/// The player's balances and state, kept for the whole run.
/// </summary>
public class Profile {
	public static int gold = 0;
	public static int gem = 0;
	public static int statPoints = 0;
	public static bool levelHasStarted = false;

	public static void SetGold(int value) { gold = value; }
	public static void SetGem(int value) { gem = value; }
	public static void AddGold(int value) { gold += value; }
	public static void AddGem(int value) { gem += value; }

	public static void SaveGold() {
		PlayerPrefs.SetInt("gold", gold);
	}
}
