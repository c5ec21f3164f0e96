/*
 * Runs once at startup to initialise the ad, analytics and social plugins, optionally unlock
 * levels, and then load the first scene.
 */
using UnityEngine;

public class InitPlugins : MonoBehaviour
{
	[HideInInspector] public GameObject intro;
	[HideInInspector] public UILabel introLabel;
	[HideInInspector] public GameObject introTapLabel;
	private bool introDone = false;
	[HideInInspector] public GameObject loading;
	public float[] introLabelDelay = new float[3];

	void Start ()
	{
		// For testing, writes the value 3 into 60 level keys. For example, i=2 and j=1 gives
		// "level_02_world_001", covering level_00 to level_09 in each of world_000 to world_005.
		if(Constants.CHEATS_ON)
		{
			for(int j = 0; j < 6; j++)
			{
				for(int i = 0; i < 10; i++)
				{
					PlayerPrefs.SetInt ("level_0" + i + "_world_00" + j, 3);
				}
			}
			
			PlayerPrefs.Save();
		}

        //init the charboost plugins

		ChartBoostAndroid.init(Constants.CHARTBOOST_ANDROID_ID, Constants.CHARTBOOST_ANDROID_SIGNATURE);
		
		//init Google analytics
		EasyAnalytics.Instance.trackerWithTrackingId (Constants.GOOGLE_ANALYTICS_ANDROID_ID);
		EasyAnalytics.Instance.setStartSession (true);
		EasyAnalytics.Instance.sendView ("/DemonsAndDungeons");

		// -1 is SleepTimeout.NeverSleep, so the screen stays on while playing.
		Screen.sleepTimeout = -1;
		
		//init Nextpeer
		NPGameSettings gameSettings = new NPGameSettings();
		gameSettings.RankingDisplayStyle = NPRankingDisplayStyle.DisplayAfterEveryTournament;
		gameSettings.NotificationPosition = NPNotificationPosition.BOTTOM_CENTER;
		
		// Nextpeer is only initialised on Android; other platforms skip it.
		if (Application.platform == RuntimePlatform.Android)
		{
			Nextpeer.Init (Constants.NEXTPEER_GAMEKEY_ANDROID, gameSettings);
		}

        //init AdMob
		AdMob.init (Constants.ADMOB_PUB_ID_ANDROID, Constants.ADMOB_PUB_ID_IOS);

		LoadGame();
	}

	void LoadGame ()
	{
		// The loading object is shown and the intro hidden before the scene switch starts.
		loading.SetActive (true);
		intro.SetActive (false);
		
		//every gameload set tourna locked to 0 so you can play
		PlayerPrefs.SetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 0);
		// A missing FIRST_GAME_KEY reads as 0, so a fresh install goes to "dungeon 1" and later
		// launches go to the menu.
		if (PlayerPrefs.GetInt (Constants.FIRST_GAME_KEY, 0) == 0)
		{
			Application.LoadLevel("dungeon 1");
		}
		else
		{
			Application.LoadLevel("menu_new");
		}
	}
}
