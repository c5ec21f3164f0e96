/*
 * Static settings read across the game: the game mode, feature flags, world and level counts,
 * PlayerPrefs key names, plug-in ids, in-app pack values and timings. The fields are static but
 * not const, so code may change them at runtime, and every reader sees the change.
 */
using UnityEngine;

/// <summary>
/// Game-wide settings. This is the free build, the one with the ad plug-ins; the plug-in ids,
/// placements and analytics names are placeholders.
/// </summary>
public class Constants {
	public enum GAME_MODE { ADVENTURE, MATCH, ROYAL, DUNGEON, SURVIVAL, TOURNAMENT, CASH_TOURNAMENT }
	/// <summary>
	/// DUNGEON until something sets another mode.
	/// </summary>
	public static GAME_MODE gameMode = GAME_MODE.DUNGEON;

	public static bool CHEATS_ON = false;
	public static bool PAID_VERSION = false;
	public static bool NEXTPEER_ENABLED = true;

	/// <summary>
	/// With 4 worlds this gives the 12 world-select level buttons that Scenes builds.
	/// </summary>
	public static int MAX_LEVELS = 3;
	public static int MAX_STARS = 3;
	public static int MAX_WORLDS = 4;
	/// <summary>
	/// 3 over 4, that is 0.75.
	/// </summary>
	public static float ASPECT_RATIO_3_4 = 3f / 4f;

	public static string FIRST_GAME_KEY = "first_game";
	public static string TUTORIAL_KEY = "tutorial_step";
	public static string TOURNAMENT_DRAW_LOCKED_KEY = "tournament_draw_locked";

	public static string CHARTBOOST_ANDROID_ID = "chartboost-app-id";
	public static string CHARTBOOST_ANDROID_SIGNATURE = "chartboost-app-signature";
	public static string GOOGLE_ANALYTICS_ANDROID_ID = "analytics-tracking-id";
	public static string NEXTPEER_GAMEKEY_ANDROID = "nextpeer-game-key";
	public static string ADMOB_PUB_ID_ANDROID = "admob-publisher-android";
	public static string ADMOB_PUB_ID_IOS = "admob-publisher-ios";
	public static string ADMOB_AD_UNIT_ANDROID = "admob-unit-android";
	public static string ADMOB_AD_UNIT_IOS = "admob-unit-ios";
	public static string PLAYHAVEN_SURVIVAL = "survival";
	public static string PLAYHAVEN_RATE_GAME = "rate_game";
	public static string PLAYHAVEN_PROMO_WIN = "promo_win";
	public static string PLAYHAVEN_PROMO_LOSE = "promo_lose";
	public static string ANALYTICS_CAT_LEVEL = "level";
	public static string ANALYTICS_ACT_LEVEL_COMPLETED = "completed";
	public static string ANALYTICS_ACT_LEVEL_FAILED = "failed";
	public static string FACEBOOK_PAGE = "facebook-page";

	public static string IAP_GOLD_PACK1 = "gold_pack_1";
	public static string IAP_GOLD_PACK2 = "gold_pack_2";
	public static string IAP_GOLD_PACK3 = "gold_pack_3";
	/// <summary>
	/// Three amounts, in the same order as the three pack ids above.
	/// </summary>
	public static int[] IAP_GOLD_PACK_VALUE = new int[]{1000, 5000, 12000};

	public static int PAID_VERSION_AQUIRED_GOLD_MULTIPLIER = 2;
	public static int VUNGLE_GOLD_REWARD = 50;
	public static float HIT_FLASH_DURATION = 0.1f;
	public static float TEXT_OVERLAY_DEFAULT_DURATION = 3f;
	public static string TAPJOY_RECEIVEDPOINTS = "Gold received: ";
}
