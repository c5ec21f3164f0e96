/*
 * Drives the main menu scene. Start restores saved gold, score, star total, level unlocks and
 * audio settings from PlayerPrefs, and button handlers act from then on. ChangeState moves between
 * main, character select, level select, settings, help and about by turning panels on and off.
 * Game modes are gated by the saved star total against survivalReqStars and tournamentReqStars,
 * and each mode coroutine sets the mode in both Globals and Constants before loading the dungeon
 * scene. A chosen level is passed on through the MainScene and NextLevel preferences before scene
 * 2 is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
	
	public bool loading;
	public GameObject loadingText;
	[System.NonSerialized]
	public static int MENU_MAIN_LEFT = 6;
	/// <summary>
	/// The static initializer reads Screen.height only once. Start recomputes it and resets the
	/// other layout values, since statics keep their values between scene loads.
	/// </summary>
	[System.NonSerialized]
	public static int MENU_MAIN_TOP = Screen.height - 50;
	[System.NonSerialized]
	public static int MENU_TOP = 70;
	[System.NonSerialized]
	public static int MENU_BACK_TOP = 250;
	[System.NonSerialized]
	public static int MENU_SPACE = 40;
	[System.NonSerialized]
	public static int MENU_BTN_SIZE = 151;
	[System.NonSerialized]
	public static int MENU_BTN_SIZE_SMALL = 100;
	[System.NonSerialized]
	public static int menuPos = MENU_TOP;
	[System.NonSerialized]
	public static int menuPosLeft = MENU_TOP;

	public MENU_STATE state;

	public int totalStars;
	public GameObject mainMenuGrid;
	public GameObject playButton;

	public int survivalReqStars = 6;
	public GameObject survivalLockedPanel;
	public UILabel survivalLockedLabel;
	public GameObject tournamentButton;
	public int tournamentReqStars = 6;
	public GameObject tournamentLockedPanel;
	public UILabel tournamentLockedLabel;
	public GameObject sessionMButton;
	public GameObject skillzButton;
	
	
	public int femaleUnlocked; 
	public GUISkin mySkin ; 
	public GUISkin mySkinDisabled ; 	
	public GUISkin mySkinBack ; 	
	public GUISkin mySkinOpenFeint ; 	
	public int score;
	public int gold;
	public GameObject unlockText;
	
	public GameObject warrior;  
	public GameObject female;  	
	public float soundStartTime;
	public GameObject splash;  
	public GameObject help;
	public bool[] levelsUnlocked;
	public GameObject panelSelectChar;
	public GameObject panelMainMenu;
	public GameObject panelSelectLevel;
	public GameObject panelSettings;
	public GameObject panelAbout;
	public GameObject panelHelp;
	public UILabel musicBtnTxt;
	public UILabel sfxBtnTxt;
	public UILabel info;
	public UILabel femaleBtnTxt;
	public TapJoy tapJoy;
	public GameObject playPhone;
	public int MENU_CHAR_SELECT_OFFSETX = 100;
	public string FACEBOOK_POST_TEXT = "is slashing enemies in Deadly Dungeon for iPhone and iPod Touch!";
	public GameObject loadingUI;
	public GameObject loadingBackground;
	public GameObject loadingTextLabel;
	public UILabel debugLabel;
	
	public virtual void OfferWall() 
	{ 
		Debug.Log("ShowOfferWall");
		tapJoy.ShowOfferWall();
	}
	
	public virtual void MoreGames() 
	{
		PlayHavenPlugin.instance.MoreGames();
	}
	
	/// <summary>
	/// Adds the received gold, saves it to the gold preference and refreshes the balance label
	/// before a popup reports the amount.
	/// </summary>
	public virtual void FreeGoldReceived(int amount){
		gold = gold + amount;
		
		PlayerPrefs.SetInt("gold", gold);
		
		UpdateInfo();
		
		PopUpManager.GetInstance().Show("", Constants.TAPJOY_RECEIVEDPOINTS+amount, PopUpManager.PopUpButtons.Close);
	}

	public virtual void Start() 
	{
		Globals.ShowLoading(loadingUI, false);
	
		if(GameObject.Find("TapjoyAndroidManager") != null)
			tapJoy = GameObject.Find("TapjoyAndroidManager").GetComponent(typeof(TapJoy)) as TapJoy;

		// Flips the interstitialChartBoost preference between 0 and 1 on each menu start. A
		// missing key reads as 0 and becomes 1.
		int flag = PlayerPrefs.GetInt("interstitialChartBoost", 0);
		if(flag == 1)
			flag = 0;
		else
			flag = 1;
		PlayerPrefs.SetInt("interstitialChartBoost", flag);
		
		MENU_MAIN_TOP = Screen.height - 50;
		MENU_MAIN_LEFT = 6;
		MENU_TOP = 70;
		// Screens up to 320 pixels tall get the small layout, with a back offset of 250 and a
		// character-select offset of 100. Taller screens get 500 and 200.
		MENU_BACK_TOP = (Screen.height) <= 320 ? 250 : 500;
		MENU_SPACE = 40;
		MENU_BTN_SIZE = 151;
		MENU_BTN_SIZE_SMALL = 100;
		menuPos = MENU_TOP;
		menuPosLeft = MENU_TOP;
		MENU_CHAR_SELECT_OFFSETX = (Screen.height) <= 320 ? 100 : 200;
		
		loading = false; 		
		Globals.SetAudioSource(GetComponent(typeof(AudioSource)) as AudioSource);
		Globals.SetSfx(Globals.sfxOn); 
		PlayerPrefs.SetInt("female_unlocked", 0);

		state = MENU_STATE.MAIN;
		panelAbout.SetActiveRecursively(false);
		panelSettings.SetActiveRecursively(false);

		femaleUnlocked = PlayerPrefs.GetInt("female_unlocked", 0);
		score = PlayerPrefs.GetInt("score", 0); 
		gold = PlayerPrefs.GetInt("gold", 0);
		
		UpdateInfo(); 
			
		// totalStars must be read before UpdateButtons, which compares it with the star
		// requirements.
		totalStars = PlayerPrefs.GetInt("totalStars");
		
		UpdateButtons();

		Time.timeScale = 1;

		soundStartTime = Time.time + .2f;

		StartCoroutine(StartMusic());

		
		// Level flags come from preferences keyed by LEVELS_PREF_NAME plus the index. An unlocked
		// level i enables the button under the object named "0" + (i+1) + "level", so index 0
		// finds 01level and index 9 finds 010level.
		levelsUnlocked = new bool[Globals.LEVELS_TOTAL];
		for(int i = 0; i < Globals.LEVELS_TOTAL; i++)
		{
			levelsUnlocked[i] = (PlayerPrefs.GetInt( Globals.LEVELS_PREF_NAME + i.ToString(), 0) == 0 ? false : true);
			if(levelsUnlocked[i])
			{
				string gameobj_name = "0" + (i+1).ToString() + "level";
				GameObject go = GameObject.Find(gameobj_name);
				if(go != null) // as long as the level exists
				{
					UIButtonState uibs = go.GetComponentInChildren(typeof(UIButtonState)) as UIButtonState;
					uibs.SetEnable(true);
				}
			}
			
		}
		Globals.paused = false;
		Globals.lost = false;
		
	
		musicBtnTxt.text = Localization.instance.Get("STR_MUSIC") + " " +(!Globals.musicOn ? Localization.instance.Get("STR_OFF") : Localization.instance.Get("STR_ON"));
		sfxBtnTxt.text = Localization.instance.Get("STR_SFX") + " " + (!Globals.sfxOn ? Localization.instance.Get("STR_OFF") : Localization.instance.Get("STR_ON"));
		
		StartCoroutine(FacebookPost());
	}
	
	public virtual void UpdateInfo()
	{
		info.text = Globals.TXT_BALANCE + gold;
	}
	
	/// <summary>
	/// Waits two seconds, then sends the social post only while post_facebook is 0.
	/// OnApplicationQuit clears the flag again, so the post goes out once per run of the
	/// application.
	/// </summary>
	public virtual IEnumerator FacebookPost()
	{
		yield return new WaitForSeconds(2);
		if(PlayerPrefs.GetInt("post_facebook", 0) == 0)
		{
			OpenFeint.SendSocialNotification(FACEBOOK_POST_TEXT, "facebook");
			PlayerPrefs.SetInt("post_facebook", 1);
		}
		
	}
	
	public virtual void OnApplicationQuit(){ 
		PlayerPrefs.SetInt("post_facebook", 0);
		FlurryAndroid.onEndSession();
	}
	
	/// <summary>
	/// When LoadMenu is 0, this waits until soundStartTime, 0.2 seconds after Start; otherwise
	/// music starts at once. In both cases LoadMenu is then reset to 0.
	/// </summary>
	public virtual IEnumerator StartMusic(){
		if(PlayerPrefs.GetInt("LoadMenu", 0) == 0)
		while (Time.time < soundStartTime){ 
			yield return null;
		}
	
		PlayerPrefs.SetInt("LoadMenu", 0);
		Globals.SetMusic(Globals.musicOn);
		
	}
	
	/// <summary>
	/// The button's paramInt picks the level, so paramInt 2 stores NextLevel 5 with MainScene 3.
	/// Disabled buttons load nothing.
	/// </summary>
	public virtual void LoadLevel(GameObject obj)
	{
		UIButtonState btn = obj.GetComponent(typeof(UIButtonState)) as UIButtonState;
			
		if(btn.isEnabled)
			LoadLevel(3, 3+btn.paramInt);
	}
	
	/// <summary>
	/// Stores both targets in preferences before loading build scene 2. The banner is removed only
	/// when mainScene is above 2.
	/// </summary>
	public virtual void LoadLevel (int mainScene, int nextLevel){ 
		loading = true;

		PlayerPrefs.SetInt("MainScene", mainScene);
		PlayerPrefs.SetInt("NextLevel", nextLevel);
		
		if(mainScene > 2 && tapJoy != null)
		{
			tapJoy.DestroyBanner();
		}

		Application.LoadLevel(2);
	}
	
	public virtual void OnGUI()
	{
		// Sets the skin on every GUI call, because GUI.skin applies only to the current OnGUI
		// pass.
		GUI.skin = mySkin;
	}
	
	
	public virtual void SelectMale()
	{
		PlayerPrefs.SetInt("character", 1);
		ChangeState(MENU_STATE.LEVEL_SELECT);
	}
	
	public virtual void SelectFemale()
	{
		if(femaleUnlocked == 1)
		{
			PlayerPrefs.SetInt("character", 2);
			ChangeState(MENU_STATE.LEVEL_SELECT);
		}
		
	}
	
	public virtual void SetMusic() 
	{
		Globals.SetMusic(!Globals.musicOn);


		musicBtnTxt.text = Globals.musicBtnTxt;
		sfxBtnTxt.text = Globals.sfxBtnTxt;
	}
	
	public virtual void SetSFX()
	{
		Globals.SetSfx(!Globals.sfxOn);

		sfxBtnTxt.text = Globals.sfxBtnTxt;
		musicBtnTxt.text = Globals.musicBtnTxt;

	}
	
	
	public virtual void BackToMain() 
	{
		ChangeState(MENU_STATE.MAIN);
	}
	
	public virtual void Quit()
	{
		Debug.Log("Quit");
		
		GameObject sa = GameObject.Find("StartApp");
		// In free builds that have a StartApp object and network access, quitting is handed over
		// through the StartAppQuit message. Otherwise the application quits directly.
		bool hasInternet = (Application.internetReachability != NetworkReachability.NotReachable); 
		if(!Constants.PAID_VERSION && sa != null && hasInternet)
			sa.SendMessage("StartAppQuit");
		else
			Application.Quit();
	}
	
	
	/// <summary>
	/// Sets both the Globals and Constants copies of the game mode, shows loading, and waits 0.6
	/// seconds before loading dungeon 1. Survival, Tournament and CashTournament follow the same
	/// steps.
	/// </summary>
	public virtual IEnumerator Continue()
	{
		Globals.ShowLoading(loadingUI, true);
		
		Globals.gameMode = GAME_MODE.DUNGEON;
		Constants.gameMode = Constants.GAME_MODE.DUNGEON;

		yield return new WaitForSeconds(.6f);
	
		Application.LoadLevel("dungeon 1");	
	}
	
	public virtual IEnumerator Survival()
	{
		// Ends without loading when the saved totalStars is below survivalReqStars, unless cheats
		// are on.
		if(PlayerPrefs.GetInt("totalStars") < survivalReqStars && !Constants.CHEATS_ON) 
			yield break;

		Globals.ShowLoading(loadingUI, true);
		
		Globals.gameMode = GAME_MODE.SURVIVAL;
		Constants.gameMode = Constants.GAME_MODE.SURVIVAL;

		yield return new WaitForSeconds(.6f);

		Application.LoadLevel("dungeon 1");	
	}
	
	public virtual IEnumerator Tournament()
	{
		if(PlayerPrefs.GetInt("totalStars") < tournamentReqStars && !Constants.CHEATS_ON) 
			yield break;

		Globals.ShowLoading(loadingUI, true);
		
		Globals.gameMode = GAME_MODE.TOURNAMENT;
		Constants.gameMode = Constants.GAME_MODE.TOURNAMENT;
		
		yield return new WaitForSeconds(.6f);
		
		Application.LoadLevel("dungeon 1");	
	}
	
	public virtual IEnumerator CashTournament()
	{
		// Cash tournaments use the same star requirement as tournaments.
		if(PlayerPrefs.GetInt("totalStars") < tournamentReqStars && !Constants.CHEATS_ON)  
			yield break;

		Globals.ShowLoading(loadingUI, true);
		
		Globals.gameMode = GAME_MODE.CASH_TOURNAMENT;
		Constants.gameMode = Constants.GAME_MODE.CASH_TOURNAMENT;
		
		yield return new WaitForSeconds(.6f);
		
		Application.LoadLevel("dungeon 1");	
	}
	
	public virtual void SessionMButton()
	{	
	}

	public virtual void UpdateButtons()
	{
		
		bool test = false;

		if(test)
			playButton.SetActive(false);

		if(totalStars >= survivalReqStars || test)
			survivalLockedPanel.SetActive(false);
		else
		{
			// rem is the number of stars still needed. With 6 required and 5 earned, rem is 1 and
			// the singular string is used.
			int rem = survivalReqStars - totalStars;
			survivalLockedPanel.SetActive(true);
			survivalLockedLabel.text = String.Format(Localization.instance.Get((rem > 1 ? "STR_LOCKED_STARS_SHORT" : "STR_LOCKED_STAR_SHORT")), rem);
		}
		
		// When NEXTPEER_ENABLED is off, the tournament button is hidden and its lock panel is left
		// as it is.
		if(!Constants.NEXTPEER_ENABLED)
			tournamentButton.SetActive(false);	
		else if(totalStars >= tournamentReqStars || test)
			tournamentLockedPanel.SetActive(false);
		else
		{
			int rem = tournamentReqStars - totalStars;
			tournamentLockedPanel.SetActive(true);
			tournamentLockedLabel.text = String.Format((rem > 1 ? Localization.instance.Get("STR_LOCKED_STARS_SHORT"): Localization.instance.Get("STR_LOCKED_STAR_SHORT")), rem);
		}
		
		sessionMButton.SetActive(false);
		
		
		skillzButton.SetActive(false);
		
		// Reposition is sent last, so the grid is laid out after every button's active state has
		// been set.
		mainMenuGrid.SendMessage("Reposition");
	}
	
	public virtual void ChooseLevel() 
	{
		ChangeState(MENU_STATE.CHAR_SELECT);
	}
	
	public virtual void Settings()
	{
		ChangeState(MENU_STATE.SETTINGS);
	}
	public virtual void Help()
	{
		ChangeState(MENU_STATE.HELP);
	}
	public virtual void Facebook()
	{
		
		// With cheats on, this button grants 10000 gold and 100 gems instead of opening the page.
		if(Constants.CHEATS_ON)
		{
			
			Profile.AddGold(10000);
			Profile.AddGem(100);			
			
		}
		else
		Application.OpenURL(Constants.FACEBOOK_PAGE);
	}
	public virtual void About()
	{
		ChangeState(MENU_STATE.ABOUT);
	}
	
	public virtual void ChangeState(MENU_STATE newState)
	{
		state = newState;
		
		switch (newState)
		{
		case MENU_STATE.MAIN:
			Debug.Log("main");
			panelAbout.SetActiveRecursively(false);
			panelSettings.SetActiveRecursively(false);
			
			panelMainMenu.SetActiveRecursively(true);
		
			if(tapJoy != null)
				tapJoy.DestroyBanner();
			
			UpdateButtons();
			
			break;
		case MENU_STATE.LEVEL_SELECT:
			// When NewGame is 0, the level panel is skipped and dungeon 1 loads directly. If
			// MainScene was never saved, MainScene 3 and NextLevel 4 are stored first.
			if(PlayerPrefs.GetInt("NewGame", 0) == 0)
			{
				loading = true;
				if(PlayerPrefs.GetInt("MainScene", 0) == 0)
				{	
					PlayerPrefs.SetInt("MainScene", 3);
					PlayerPrefs.SetInt("NextLevel", 4);
				}
				if(tapJoy != null)
					tapJoy.DestroyBanner();
				
				Application.LoadLevel("dungeon 1");
			}
			else
			{
				panelSelectChar.SetActiveRecursively(false);
				panelSelectLevel.SetActiveRecursively(true);
			}

			break;
		case MENU_STATE.CHAR_SELECT:
			panelMainMenu.SetActiveRecursively(false);
			splash.SetActiveRecursively(false);
			panelSelectChar.SetActiveRecursively(true);
		
			break;
		case MENU_STATE.SETTINGS:
			panelMainMenu.SetActiveRecursively(false);
			panelSettings.SetActiveRecursively(true);

			break;
		// HELP only hides the main menu and the splash, and no help panel is activated here.
		case MENU_STATE.HELP:
			panelMainMenu.SetActiveRecursively(false);
			
			splash.SetActiveRecursively(false);
			
			break;
		// ABOUT opens its panel over the main menu without hiding the menu.
		case MENU_STATE.ABOUT:
			panelAbout.SetActiveRecursively(true);
			
			break;
		}	
		
	}

	public virtual void Main (){}
}
