/*
 * Runs one gameplay scene. It is a MonoBehaviour on the object that carries the camera and its
 * SmoothFollow script. Awake stores the instance in m_instance, which every static helper goes
 * through, so those helpers work only after Awake. Start finds the player, loads saved progress,
 * prepares the current mode's content, builds the arrow pool and decides which menu opens first.
 * Enemies, the boss and chests are pooled or spawned per level and freed again when world select
 * opens or a level ends. Static fields outlive scene loads, so flags such as paused and the time
 * scale are set back in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Public fields are wired in the inspector; the static fields serve as shared state for the other
/// gameplay scripts.
/// </summary>
[System.Serializable]
public class Globals : MonoBehaviour {
	public GUISkin mySkin;
	public GUISkin mySkinBack;

	public GameObject pauseMenu;

	public UILabel SFXButtonLabel;
	public UILabel MusicButtonLabel;

	public GameObject storeButton;
	public GameObject pauseMenuMainMenuButton;
	public GameObject pauseMenuQuitButton;

	/// <summary>
	/// Popup shown by CheckAchievement; Start finds it by name and hides it.
	/// </summary>
	public static GameObject achievementMsg = null;
	public static AudioListener audioListener = null;
	public static AudioSource audioSource = null;
	public AudioClip[] dungeonMusics;
	public AudioClip bossRoomMusic;
	public AudioClip victoryAudio;
	public AudioClip defeatAudio;

	/// <summary>
	/// Running kill score: AddScore raises it, CheckAchievement compares it with the thresholds,
	/// and it is saved under the "score" key.
	/// </summary>
	public static int score = 0;
	public static GameObject PointsText;
	/// <summary>
	/// Per-level counters, cleared by ResetLevelMetrics at the start of each scene.
	/// </summary>
	public static int levelKills = 0;
	public static int levelGold = 0;
	public static int levelTotalEnemies = 0;

	/// <summary>
	/// Fixed pool of MAX_ARROWS arrow instances. ActivateArrow reuses the first inactive one.
	/// </summary>
	public static GameObject[] arrows;
	/// <summary>
	/// Number of dungeon enemies currently spawned: ActivateEnemy raises it and DeactivateEnemy
	/// lowers it.
	/// </summary>
	public static int enemiesActive = 0;

	public static GameObject[] chests = null;

	public static string WEAPONS_PREF_NAME = "Weapon";

	public int[] lastEnemyIndexPerLevel;

	public static string OPENFEINT_LD_KILLS = "205853";
	public static string OPENFEINT_LD_GOLD_COLLECTED = "335823";

	/// <summary>
	/// Achievement ids in unlock order; the entry at currentAchievement is the next to be granted.
	/// </summary>
	public static string[] OPENFEINT_ACHIEVEMENTS = new string[]{
		"333434",
		"333474",
		"333444",
		"333464",
		"333494",
		"333504",
	};

	/// <summary>
	/// Score threshold for each achievement, parallel to OPENFEINT_ACHIEVEMENTS by index.
	/// </summary>
	public static int[] OPENFEINT_ACHIEVEMENTS_KILLS = new int[]{
		10,
		20,
		60,
		150,
		1000,
		4000
	};

	/// <summary>
	/// Popup text per achievement index. It has fewer entries than the achievement list, and an
	/// empty entry means no popup; CheckAchievement checks both.
	/// </summary>
	public static string[] OPENFEINT_ACHIEVEMENTS_MESSAGE = new string[]{
		"Blue wave explosion unlocked!\n\n Use it to damage enemies near you.",
		"",
		"Pink whirlwind unlocked!\n\n It is similar to blue wave, but causes bigger damage.",
		"Lightning bolts unlocked!\n\n Bolts will hit all enemies, regardless where they are."
	};

	public static string OPENFEINT_ACHIEVEMENTS_FEMALE = "352714";
	public static int EXTRA_FEMALE_PRICE = 4000;

	public static int[] WEAPONS_PRICE = new int[]{0, 400, 600, 800};

	public static string OPENFEINT_ACHIEVEMENTS_END_1 = "374874";

	/// <summary>
	/// Slots for enemies on screen, MAX_ENEMIES_ON_SCREEN long. A null or inactive slot is free.
	/// The whole array is sent to the player through EnemiesReceiver after each change.
	/// </summary>
	public static GameObject[] enemies;
	public static EnemyConfig[] ogreTypes;
	public static bool paused = false;
	public static bool lost = false;
	public static bool achievementUnlocked = false;

	public static bool weaponsMenuActive = false;
	public GameObject weaponsMenu;

	public GUIText balanceTxt;
	public UILabel balanceLabel;
	public UILabel killsLabel;
	public UILabel starsLabel;
	public UILabel tournamentGoldLabel;
	public UILabel tournamentGemsLabel;

	/// <summary>
	/// One flag per weapon, filled by LoadPlayerPrefs from the keys "Weapon0", "Weapon1" and so on.
	/// </summary>
	public static bool[] weaponsUnlocked;

	public static GameObject thePlayer;
	public static PlayerController thePlayerController;
	public static GameObject arrowTarget;

	public static string BTN_MUSIC_ON = "Music On";
	public static string BTN_MUSIC_OFF = "Music Off";
	public static string BTN_SFX_ON = "SFx On";
	public static string BTN_SFX_OFF = "SFx Off";

	/// <summary>
	/// Static initializers run in textual order, so EXTRA_FEMALE_PRICE, declared above, is already
	/// 4000 when this string is built.
	/// </summary>
	public static string BTN_FEMALE_UNLOCK = "Unlock  @ " + EXTRA_FEMALE_PRICE;
	public static string BTN_FEMALE = "Female Warrior";

	public static string TXT_BALANCE = "Your Balance: @ ";

	/// <summary>
	/// Label text for the music and SFX buttons; SetMusic and SetSfx rebuild both from localized
	/// strings.
	/// </summary>
	public static string musicBtnTxt = BTN_MUSIC_ON;
	public static string sfxBtnTxt = BTN_SFX_ON;

	public static bool musicOn = true;
	public static bool sfxOn = true;

	public static GameObject portal;
	public static GameObject spawnEffect;

	public static int level = 1;

	public static string ANIM_WALK = "walk";
	public static string ANIM_RUN = "run";
	public static string ANIM_JUMP = "jump";
	public static string ANIM_ATTACK1 = "attack1";
	public static string ANIM_ATTACK2 = "attack2";
	public static string ANIM_ATTACK3 = "attack3";
	public static string ANIM_ATTACK4 = "attack4";
	public static string ANIM_ATTACK5 = "attack3";
	public static string ANIM_ATTACK6 = "attack6";
	public static string ANIM_ATTACK7 = "attack7";

	public static string ANIM_IDLE = "idle";
	public static string ANIM_IDLE1 = "idle1";
	public static string ANIM_IDLE2 = "idle2";
	public static string ANIM_DEFENCE1 = "defence1";

	public static string ANIM_HIT1 = "hit1";
	public static string ANIM_HIT2 = "hit2";
	public static string ANIM_HIT3 = "hit3";

	public static string ANIM_DEATH1 = "death1";
	public static string ANIM_MAGIC = "magic";

	public static string TAG_FLOOR_COLLIDER = "Floor collider";
	public static string TAG_PLAYER = "Player";

	public static string PREFAB_ARROW = "Prefabs/arrow";
	public static string PREFAB_CHEST = "Prefabs/chest";

	public static string PREFAB_WARRIOR = "Prefabs/warrior_opt";
	public static string PREFAB_WARRIOR_FEMALE = "Prefabs/girl_warrior";

	public static int LEVELS_TOTAL = 12;
	public static string LEVELS_PREF_NAME = "Level";

	public static int MAX_ARROWS = 21;
	public static int MAX_ENEMIES_ON_SCREEN = 6;
	public static int MAX_OGRES_ON_SCREEN = 2;
	public static int MAX_GOBLIN_ARCHERS_ON_SCREEN = 3;
	/// <summary>
	/// Takes the value of MAX_ENEMIES_ON_SCREEN, which is declared earlier, so it is 6.
	/// </summary>
	public static int MAX_SKELETONS_ON_SCREEN = MAX_ENEMIES_ON_SCREEN;
	public static int TOTAL_SKELETON_TYPES = 14;
	public static int WEAPONS_TOTAL = 4;
	
	public static ButtonAction actionOK;
	public static ButtonAction actionCancel;

	/// <summary>
	/// Set in Awake. Every static method that touches inspector fields or coroutines goes through
	/// it.
	/// </summary>
	public static Globals m_instance;
	public static GAME_MODE gameMode = GAME_MODE.DUNGEON;

	/// <summary>
	/// One array of prefabs per enemy type. The Dungeon object fills it through
	/// DungeonSetEnemiesPrefabs.
	/// </summary>
	public List<GameObject[]> enemiesPrefabs = new List<GameObject[]>();
	/// <summary>
	/// Instances created per prefab by PreloadEnemies; maxTotalEnemiesScreen is how many of them
	/// ActivateEnemy searches.
	/// </summary>
	public int maxTotalEnemies;
	public int maxTotalEnemiesScreen;

	/// <summary>
	/// Inactive boss instance made by PreloadBoss, or null when the level has no boss.
	/// </summary>
	public GameObject bossPool = null;
	/// <summary>
	/// Indexed as [enemy type][prefab within type][instance]; the first index matches
	/// enemiesPrefabs only if the list was empty before PreloadEnemies ran.
	/// </summary>
	public List<List<GameObject[]>> enemiesPool = new List<List<GameObject[]>>();
	
	public int worldIndex;
	public int dungeonIndex;
	public GameObject loadingUI;
	public GameObject fakeLoadingUI;
	public GameObject storeNextButton;

	public GameObject store;
	public GameObject worldSelect;
	public GameObject tournamentStore;
	public GameObject statUpgrade;
	public GameObject warriorButton;
	public GameObject endLevel;
	public GameObject reviveScreen;
	public GameObject itemSlots;
	public GameObject itemForge;
	public GameObject textOverlay;
	public GameObject tutorial;

	public GameObject dungeonGO;
	public GameObject survivalGO;
	public GameObject tournamentGO;

	public static int currentAchievement = 0;
	public static int currentAchievementScore = 0;
	public GameObject mapCamera;
	public bool cameraShaking;

	public static IAP iap = null;
	public static TapJoy tapJoy = null;

	/// <summary>
	/// Showing the store pauses the game and hiding it resumes it.
	/// </summary>
	public void ActivateStore(bool flag) {
		store.SetActive(flag);

		if (flag)
			PauseGame();
		else
			ResumeGame();
	}

	/// <summary>
	/// The TapJoy component is looked up lazily and cached in the static field, so later calls skip
	/// the scene search.
	/// </summary>
	public void CheckTapJoy() {
		if (tapJoy == null && GameObject.Find("TapjoyAndroidManager") != null)
			tapJoy = GameObject.Find("TapjoyAndroidManager").GetComponent(typeof(TapJoy)) as TapJoy;
	}

	public void FreeGold() {
		Debug.Log("FreeGold");
		CheckTapJoy();
		tapJoy.ShowOfferWall();
	}
	
	/// <summary>
	/// Gold is saved at once, so the reward is kept even if the app closes before the next save.
	/// </summary>
	public void FreeGoldReceived(int gold) {
		AddGold(gold);
		Profile.SaveGold();
		PopUpManager.GetInstance().Show(string.Empty, Constants.TAPJOY_RECEIVEDPOINTS + gold, PopUpManager.PopUpButtons.Ok, null, null);
	}

	/// <summary>
	/// Caches the IAP component from the IABAndroidManager object the first time it is needed; the
	/// purchase methods call this before BuyProduct.
	/// </summary>
	public void InitIAP() {
		if (iap == null)
			iap = (IAP)GameObject.Find("IABAndroidManager").GetComponent(typeof(IAP));

	}

	public void PurchasePack1() {
		Debug.Log("PurchasePack1");
		InitIAP();
		iap.BuyProduct(Constants.IAP_GOLD_PACK1);
	}

	public void PurchasePack2() {
		Debug.Log("PurchasePack2");
		InitIAP();
		iap.BuyProduct(Constants.IAP_GOLD_PACK2);
	}

	public void PurchasePack3() {
		Debug.Log("PurchasePack3");
		InitIAP();
		iap.BuyProduct(Constants.IAP_GOLD_PACK3);
	}

	/// <summary>
	/// pack is 1-based: pack 1 reads IAP_GOLD_PACK_VALUE[0].
	/// </summary>
	public void PurchasedItemPack(int pack) {
		AddGold(Constants.IAP_GOLD_PACK_VALUE[pack-1]);
		Profile.SaveGold();
	}
	
	/// <summary>
	/// Restores progress from PlayerPrefs. The threshold is refreshed only while an achievement is
	/// still left, so after the last one it keeps its old value and CheckAchievement stops at its
	/// index guard.
	/// </summary>
	public static void LoadPlayerPrefs() {
		currentAchievement = PlayerPrefs.GetInt("Current Achievement", 0);
		if(currentAchievement < OPENFEINT_ACHIEVEMENTS.Length) currentAchievementScore = OPENFEINT_ACHIEVEMENTS_KILLS[currentAchievement];
		
		score = PlayerPrefs.GetInt("score", 0);
		level = PlayerPrefs.GetInt("level", 1);
		Profile.SetGold(PlayerPrefs.GetInt("gold", 0));
		Profile.SetGem(PlayerPrefs.GetInt("gem", 0));

		weaponsUnlocked = new bool[WEAPONS_TOTAL];
		// Any nonzero stored value counts as unlocked; a missing key reads 0 and stays locked.
		for(int i=0; i<WEAPONS_TOTAL; i++) weaponsUnlocked[i] = (PlayerPrefs.GetInt(WEAPONS_PREF_NAME + i, 0) == 0 ? false : true);
	}

	/// <summary>
	/// Only score and the achievement index are written back; level is reset in memory alone.
	/// </summary>
	public static void ResetPlayerPrefs() {
		PlayerPrefs.SetInt("score", 0);
		score = 0;
		level = 1;
		PlayerPrefs.SetInt("Current Achievement", 0);
		currentAchievement = 0;
	}


	/// <summary>
	/// Besides saving, it submits score and gold to the two leaderboards each time it is called.
	/// </summary>
	public static void SavePlayerPrefs() {
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("gold", Profile.gold);
		OpenFeint.SubmitHighScore(score, OPENFEINT_LD_KILLS);
		OpenFeint.SubmitHighScore(Profile.gold, OPENFEINT_LD_GOLD_COLLECTED);
	}

	public void OnApplicationQuit() {
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("gold", Profile.gold);
		PlayerPrefs.SetInt("post_facebook", 0);
		FlurryAndroid.onEndSession();
	}

	/// <summary>
	/// Grants at most one achievement per call. With index 0 and threshold 10, a score of 10
	/// unlocks index 0, shows its message, then moves to index 1 with threshold 20. Index 1 has an
	/// empty message, so no popup appears for it.
	/// </summary>
	public static void CheckAchievement() {
		// Past the last achievement there is nothing more to unlock.
		if(currentAchievement >= OPENFEINT_ACHIEVEMENTS.Length || score < currentAchievementScore) return;
		OpenFeint.UnlockAchievement(OPENFEINT_ACHIEVEMENTS[currentAchievement]);
		achievementUnlocked = true;
		if(currentAchievement < OPENFEINT_ACHIEVEMENTS_MESSAGE.Length && OPENFEINT_ACHIEVEMENTS_MESSAGE[currentAchievement] != "") {
			achievementMsg.SetActiveRecursively(true);
			((UILabel)achievementMsg.GetComponentInChildren(typeof(UILabel))).text = OPENFEINT_ACHIEVEMENTS_MESSAGE[currentAchievement];
		}
		// The index is saved straight away, so an achievement is not granted twice across
		// sessions.
		currentAchievement++;
		PlayerPrefs.SetInt("Current Achievement", currentAchievement);
		if(currentAchievement < OPENFEINT_ACHIEVEMENTS.Length) currentAchievementScore = OPENFEINT_ACHIEVEMENTS_KILLS[currentAchievement];
	}

	public void ShowOverlayTextReceiver(string text){
		ShowOverlayText(text, Constants.TEXT_OVERLAY_DEFAULT_DURATION);
	}

	public static void ShowOverlayText(string text){
		ShowOverlayText(text, Constants.TEXT_OVERLAY_DEFAULT_DURATION);
	}

	/// <summary>
	/// Runs the TextOverlay coroutine on m_instance, because a static method cannot start a
	/// coroutine itself.
	/// </summary>
	public static void ShowOverlayText(string text, float duration) {
		m_instance.StartCoroutine(((TextOverlay)m_instance.textOverlay.GetComponent(typeof(TextOverlay))).ShowText(text, duration));
	}

	public static void RemoveOverlayText() {
		((TextOverlay)m_instance.textOverlay.GetComponent(typeof(TextOverlay))).StopText();
	}

	/// <summary>
	/// Counts are zero-padded to five digits: 42 gold shows as "00042". The stars label uses the
	/// format "000/", so 7 stars show as "007/" followed by the padded maximum.
	/// </summary>
	public void UpdateGoldUI (){
		balanceTxt.guiText.text = "Your Balance: " + Profile.gold.ToString("00000") + " chests";
		balanceLabel.text = "" + Profile.gold.ToString("00000");
		tournamentGoldLabel.text = "" + Profile.gold.ToString("00000");
		killsLabel.text = "" + Profile.gem.ToString("00000");
		tournamentGemsLabel.text = "" + Profile.gem.ToString("00000");
		starsLabel.text = "" + PlayerPrefs.GetInt("totalStars").ToString("000/") + (Constants.MAX_LEVELS * Constants.MAX_STARS * Constants.MAX_WORLDS).ToString("000");
	}

	/// <summary>
	/// Adds the amount to the profile and to levelGold, then refreshes every balance label.
	/// </summary>
	public static void AddGold(int x) {
		Profile.AddGold(x);

		m_instance.UpdateGoldUI ();
		levelGold += x;
	}

	public void AddFreeGold(int x) { AddGold (x); }

	/// <summary>
	/// Each call counts as one kill in levelKills, whatever x is. It also checks for a new
	/// achievement against the updated score.
	/// </summary>
	public static void AddScore(int x) {
		score += x;
		m_instance.UpdateGoldUI ();
		CheckAchievement();
		levelKills++;
		if(portal == null) portal = GameObject.Find("_portal");
	}

	/// <summary>
	/// With the "character" pref at 1, which is also the default, the object named girl_warrior is
	/// destroyed; any other value destroys warrior_opt.
	/// </summary>
	public void Awake () {
		m_instance = this;

		int female = PlayerPrefs.GetInt("character", 1);
		GameObject otherWarrior = null;
		if(female == 1) otherWarrior = GameObject.Find("girl_warrior");
		else otherWarrior = GameObject.Find("warrior_opt");

		Destroy(otherWarrior);
	}
	
	public void Start () {
		ShowLoading(loadingUI, false);

		thePlayer = GameObject.FindWithTag(TAG_PLAYER);
		thePlayerController = (PlayerController)thePlayer.GetComponent(typeof(PlayerController));
		arrowTarget = GameObject.FindWithTag("ArrowTarget");

		LoadPlayerPrefs();
		
		// For aspect ratios at or below the 3:4 constant, SmoothFollow moves 5 units farther back
		// and 5 higher.
		float cameraAspect = camera.aspect;
		if(cameraAspect <= Constants.ASPECT_RATIO_3_4){
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance + 5;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height + 5;
		}


		dungeonGO = GameObject.Find("Dungeon");
		survivalGO = GameObject.Find("Survival");
		tournamentGO = GameObject.Find("Tournament");

		// RequireReceiver logs an error if the mode's object has no matching method. Modes other
		// than dungeon also hide the store button.
		if(gameMode == GAME_MODE.DUNGEON){
			dungeonGO.SendMessage("LoadWorldsXML",SendMessageOptions.RequireReceiver);
			dungeonGO.SendMessage("Initialize",SendMessageOptions.RequireReceiver);
			DungeonSetEnemiesPrefabs();
		}else if(gameMode == GAME_MODE.SURVIVAL){
			survivalGO.SendMessage("PrepareSurvival",SendMessageOptions.RequireReceiver);
			StoreButton(false);
		}else if(gameMode == GAME_MODE.TOURNAMENT){
			tournamentGO.SendMessage("Init",SendMessageOptions.RequireReceiver);
			StoreButton(false);
		}else if(gameMode == GAME_MODE.CASH_TOURNAMENT){
			tournamentGO.SendMessage("Init",SendMessageOptions.RequireReceiver);
			StoreButton(false);
		}

		enemies = new GameObject[MAX_ENEMIES_ON_SCREEN];

		GameObject arrowPrefab = (GameObject)Resources.Load(PREFAB_ARROW, typeof(GameObject));
		arrows = new GameObject[MAX_ARROWS];
		// Every arrow is made up front and sent DisableFireball, so the pool starts with all
		// arrows idle.
		for(int i=0; i<MAX_ARROWS; i++) {
			arrows[i] = (GameObject)Instantiate(arrowPrefab);
			arrows[i].SendMessage("DisableFireball");
		}

		PointsText = GameObject.Find("_points");

		achievementMsg = GameObject.Find("_achievementMsg");
		achievementMsg.SetActiveRecursively(false);


		// Statics survive the scene load, so a pause from the previous scene has to be cleared
		// here.
		paused = false;
		Time.timeScale = 1;
		lost = false;

		ResetLevelMetrics();

		audioListener = (AudioListener)GetComponent(typeof(AudioListener));
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		spawnEffect = GameObject.Find("_spawnEffect");

		// Re-applies the saved sound state, which also refreshes the button labels.
		SetSfx(sfxOn);

		mapCamera = GameObject.Find("_MapCamera");
		StartMusic();

		UpdateGoldUI();

		statUpgrade.SetActive(false);
		itemForge.SetActive(false);

		// On a first play the fake loading coroutine runs instead of opening world select;
		// afterwards each mode closes the menus it does not use.
		if(PlayerPrefs.GetInt(Constants.FIRST_GAME_KEY,0) == 0){
			StartCoroutine(FirstPlayFakeLoading());
			NGUITools.SetActive(worldSelect,false);
			tournamentStore.SetActive(false);
		}
		else{
			fakeLoadingUI.SetActive(false);
			if(gameMode == GAME_MODE.DUNGEON){
				tournamentStore.SetActive(false);
				store.SetActive(false);
				ShowWorldSelect();
			}else if(gameMode == GAME_MODE.SURVIVAL){
				NGUITools.SetActive(worldSelect,false);
				store.SetActive(false);
				PlayHavenPlugin.instance.Request(Constants.PLAYHAVEN_SURVIVAL);
				Debug.Log("PLAYHAVEN_SURVIVAL");
			}else if(gameMode == GAME_MODE.TOURNAMENT){
				NGUITools.SetActive(worldSelect,false);
				store.SetActive(false);
			}else if(gameMode == GAME_MODE.CASH_TOURNAMENT){
				NGUITools.SetActive(worldSelect,false);
				store.SetActive(false);
			}
		}

		UpdateWarriorFaceDraw();

		// During a first game, the store stays hidden until the tutorial reaches step 9.
		if(PlayerPrefs.GetInt(Constants.FIRST_GAME_KEY,0) == 0 
		   && PlayerPrefs.GetInt(Constants.TUTORIAL_KEY,0) < 9){
			StoreButton(false);
		}

		FlurryAndroid.logEvent("match", false);

		if(gameMode == GAME_MODE.DUNGEON || gameMode == GAME_MODE.SURVIVAL){
			pauseMenuMainMenuButton.SetActive(true);
			pauseMenuQuitButton.SetActive(false);
		}else{
			pauseMenuMainMenuButton.SetActive(false);
			pauseMenuQuitButton.SetActive(true);
		}
	}

	public void StoreButton(bool active){
		storeButton.SetActiveRecursively(active);
	}

	public void ResetLevelMetrics () {
		enemiesActive = 0;
		levelKills = 0;
		levelGold = 0;
		levelTotalEnemies = 0;
	}
	
	/// <summary>
	/// Does nothing unless PreloadBoss created a boss. Otherwise it marks every spawn point under
	/// the exit room as able to spawn the boss.
	/// </summary>
	public void SetBossAvailable (GameObject exitRoom) {
		if(bossPool == null) return;
		foreach (EnemySpawnPoint spawnPoint in exitRoom.GetComponentsInChildren(typeof(EnemySpawnPoint))) {
			spawnPoint.bossAvailable = true;
		}
		exitRoom.BroadcastMessage("SetPortalClosed");
	}

	/// <summary>
	/// An empty name clears bossPool. Otherwise the prefab is loaded from Resources under
	/// "Prefabs/", kept inactive and flagged as a boss.
	/// </summary>
	public void PreloadBoss(string bossName) {
		if(!bossName.Equals(string.Empty)) {
			bossPool = Instantiate(Resources.Load("Prefabs/" + bossName, typeof(GameObject))) as GameObject;
			bossPool.SetActive(false);
			((enemy01)bossPool.GetComponent(typeof(enemy01))).isBoss = true;
		} else 	bossPool = null;
	}
	
	public void BossRoomEnter(){
		ShowOverlayText(Localization.instance.Get("STR_BOSS_ROOM_ENTER"), Constants.TEXT_OVERLAY_DEFAULT_DURATION + 2);
		ChangeMusic(MUSIC_TYPE.BOSSROOM);
	}

	/// <summary>
	/// The list is cleared first because the Dungeon object adds to the one it is given.
	/// </summary>
	public void DungeonSetEnemiesPrefabs(){
		enemiesPrefabs.Clear();
		dungeonGO.SendMessage("SetEnemiesPrefabs",enemiesPrefabs, SendMessageOptions.RequireReceiver);
	}
	
	/// <summary>
	/// Builds enemiesPool by appending, so UnloadEnemies must run before it is called again. For
	/// example, 2 types of 3 prefabs with maxTotalEnemies 4 give 24 inactive instances.
	/// </summary>
	public void PreloadEnemies () {
		for(int i = 0; i < enemiesPrefabs.Count; i++){
			List<GameObject[]> enemiesPoolsInLevel = new List<GameObject[]>();
			for(int j = 0; j < enemiesPrefabs[i].Length; j++){
				GameObject[] enemiesInGroup = new GameObject[maxTotalEnemies];
				for(int k = 0; k < enemiesInGroup.Length; k++){
					enemiesInGroup[k] = (GameObject)Instantiate(enemiesPrefabs[i][j]);
					enemiesInGroup[k].SetActive(false);
					// Parked far below the level so an inactive instance cannot be seen or touched
					// before ActivateEnemy moves it.
					float underTheWorld = -10000;
					enemiesInGroup[k].transform.position = new Vector3(enemiesInGroup[k].transform.position.x,underTheWorld,enemiesInGroup[k].transform.position.z);
				}
				enemiesPoolsInLevel.Add(enemiesInGroup);
			}
			enemiesPool.Add(enemiesPoolsInLevel);
		}
	}

	/// <summary>
	/// Destroys every pooled instance and empties the list so the next PreloadEnemies starts from
	/// index 0.
	/// </summary>
	public void UnloadEnemies () {
		for(int i = 0; i < enemiesPool.Count;i++){
			for(int j = 0; j < enemiesPool[i].Count;j++){
				for(int k = 0; k < enemiesPool[i][j].Length;k++){
					Destroy(enemiesPool[i][j][k].gameObject);
				}
			}
		}
		enemiesPool.Clear();
	}

	public void UnloadBoss () {
		if(bossPool != null){
			Destroy(bossPool.gameObject);
		}
	}

	public void StartMusic() {
		ChangeMusic(MUSIC_TYPE.DUNGEON);
	}

	/// <summary>
	/// Dungeon mode only. Needs at least one object tagged EnemySpawn with a BoxCollider, because
	/// the collider is cast without a check.
	/// </summary>
	public void InitChests(int totalChests) {
		if(gameMode != GAME_MODE.DUNGEON) return;
		Debug.Log("totalChests:" + totalChests);
		chests = new GameObject[totalChests];
		GameObject chestPrefab = (GameObject)Resources.Load(PREFAB_CHEST, typeof(GameObject));
		GameObject[] wayPoints = GameObject.FindGameObjectsWithTag("EnemySpawn");

		GameObject randomWayPoint = null;
		BoxCollider wayPointCollider = null;
		for(int i = 0; i < totalChests; i++) {
			chests[i] = (GameObject)Instantiate(chestPrefab);
			randomWayPoint = wayPoints[UnityEngine.Random.Range(0, wayPoints.Length)];
			wayPointCollider = (BoxCollider)randomWayPoint.collider;
			chests[i].transform.position = randomWayPoint.transform.position;
			Vector3 chestPosition = chests[i].transform.position;
			// Offset is random within a third of the scaled collider size on each side: size.x 6
			// at scale 1 gives a range of -2 to 2.
			chestPosition.x += UnityEngine.Random.Range(-wayPointCollider.size.x * randomWayPoint.transform.localScale.x/3, wayPointCollider.size.x * randomWayPoint.transform.localScale.x/3);
			chestPosition.z += UnityEngine.Random.Range(-wayPointCollider.size.z * randomWayPoint.transform.localScale.z/3, wayPointCollider.size.z * randomWayPoint.transform.localScale.z/3);
			chestPosition.y = 0;
			chests[i].transform.position = chestPosition;
			// Every even-indexed chest is turned 90 degrees.
			if(i % 2 == 0)
				chests[i].transform.Rotate(0,90,0);
		}
	}

	public static void RemoveChests() {
		if(chests != null) {
			for(int i = 0; i < chests.Length; i++) {
				Destroy(chests[i].gameObject);
			}
		}
	}

	public static void SetAudioSource (AudioSource source) {
		audioSource = source;
	}

	/// <summary>
	/// Turning music on also turns SFX on, and SetSfx(false) turns music off, so music never plays
	/// with the listener muted. Neither call loops back, since SetSfx(true) does not call SetMusic.
	/// </summary>
	public static void SetMusic(bool newState){
		musicOn = newState;
		if(musicOn) {
			audioSource.Play();
			if(!sfxOn) SetSfx(true);
		}
		else audioSource.Stop();
		musicBtnTxt = Localization.instance.Get("STR_MUSIC") + " " + Localization.instance.Get(musicOn ? "STR_ON" : "STR_OFF");
		// Labels are updated only when no object named MenuFlag exists.
		if(GameObject.Find("MenuFlag") == null)
			m_instance.SetLabel (m_instance.MusicButtonLabel, musicBtnTxt);
	}

	/// <summary>
	/// Picks a clip and its settings, then calls SetMusic so the clip plays only when music is on.
	/// Dungeon and boss music loop at volume 0.3; victory and defeat play once at full volume.
	/// </summary>
	public static void ChangeMusic(MUSIC_TYPE type) {
		AudioClip clip = null;
		bool loop = true;
		float volume = 0.3f;
		switch(type){
		case MUSIC_TYPE.DUNGEON:
			// Integer Range excludes its maximum. With 3 clips it gives 0 to 13, and dividing by 5
			// yields clip index 0, 1 or 2.
			int randomMusic = UnityEngine.Random.Range(0, m_instance.dungeonMusics.Length * 5 - 1);
			clip = m_instance.dungeonMusics[randomMusic / 5];
			break;
			
		case MUSIC_TYPE.BOSSROOM:
			clip = m_instance.bossRoomMusic;
			break;

		case MUSIC_TYPE.VICTORY:
			loop = false;
			clip = m_instance.victoryAudio;
			volume = 1f;
			break;
			
		case MUSIC_TYPE.DEFEAT:
			loop = false;
			clip = m_instance.defeatAudio;
			volume = 1f;
			break;
		}
		
		audioSource.loop = loop;
		audioSource.clip = clip;
		audioSource.volume = volume;
		
		SetMusic(musicOn);
	}
	
	public static void SetSfx(bool newState){
		sfxOn = newState;
		// AudioListener.volume is global, so muting SFX silences all audio in the scene.
		if(sfxOn) AudioListener.volume = 1;
		else {
			AudioListener.volume = 0;
			SetMusic(false);
		}

		sfxBtnTxt = Localization.instance.Get("STR_SFX") + " " + Localization.instance.Get(sfxOn ? "STR_ON" : "STR_OFF");
		if(GameObject.Find("MenuFlag") == null)
			m_instance.SetLabel (m_instance.SFXButtonLabel, sfxBtnTxt);
	}
	
	public void SetLabel(UILabel label, string text) {
		label.text = "" + text;
	}

	/// <summary>
	/// In dungeon mode it frees the enemy's slot and sends the updated array to the player. In the
	/// other three modes the Survival object does the bookkeeping.
	/// </summary>
	public static void DeactivateEnemy(GameObject enemy) {
		if(gameMode == GAME_MODE.DUNGEON){
			enemiesActive--;
			for(int i=0; i<MAX_ENEMIES_ON_SCREEN; i++) {
				if(enemies[i] == enemy){ 
					enemies[i] = null;
					thePlayer.SendMessage("EnemiesReceiver", enemies);
				}
			}
		}else if(gameMode == GAME_MODE.SURVIVAL || gameMode == GAME_MODE.TOURNAMENT || gameMode == GAME_MODE.CASH_TOURNAMENT){
			m_instance.survivalGO.SendMessage("DeactivateEnemy", enemy);
		}
	}
	
	/// <summary>
	/// Uses the first idle arrow. If all MAX_ARROWS are in flight, nothing is fired. Collision with
	/// the shooter is ignored so the arrow does not hit it at launch.
	/// </summary>
	public static void ActivateArrow(LaunchPoint launchPoint, CharacterController enemyController, DamageInfo damageInfo, AudioClip audio) {
		for(int i=0; i < MAX_ARROWS; i++) {
			if(!arrows[i].active) {
				arrows[i].active = true;
				Physics.IgnoreCollision(enemyController.collider, arrows[i].collider);
				((Arrow)arrows[i].GetComponent(typeof(Arrow))).Init(launchPoint, damageInfo, audio);
				break;
			}
		}
	}
	/// <summary>
	/// Fills the first free slot with an inactive pooled instance of a randomly chosen type and
	/// group. Active slots passed on the way get EnemyReuse. Returns false while a MenuFlag object
	/// exists, with no types, while paused, or when no free instance or free slot is found.
	/// </summary>
	public static bool ActivateEnemy(Vector3 pos, Vector3 spawnSize, List<int> enemyType, EnemySpawnPoint enemySpawnPoint) {
		if(GameObject.Find("MenuFlag") != null) return false;
		
		GameObject ogre = null;

		if(enemyType.Count <= 0 ||paused) return false;
		for(int i=0; i<MAX_ENEMIES_ON_SCREEN; i++) {
			if(enemies[i] == null || enemies[i].active == false) {
				int type = enemyType[UnityEngine.Random.Range(0, enemyType.Count)];
				int selectRandomGroup = UnityEngine.Random.Range(0,m_instance.enemiesPool[type].Count);
				int o;
				for(o = 0; o < m_instance.maxTotalEnemiesScreen;o++){
					if(!m_instance.enemiesPool[type][selectRandomGroup][o].active){
						ogre = m_instance.enemiesPool[type][selectRandomGroup][o];
						break;
					}
				}
				// Returns before the player is notified, because no slot changed.
				if(ogre == null) return false;
				enemies[i] = ogre;
				enemies[i].transform.position = pos;
				Vector3 enemyPosition = enemies[i].transform.position;
				// Raised 0.4 above the spawn point, and the spawn effect plays at that spot.
				enemyPosition.y += 0.4f;
				enemies[i].transform.position = enemyPosition;
				enemies[i].active = true;
				//particles
				spawnEffect.transform.position = enemies[i].transform.position;
				spawnEffect.active = true;
				spawnEffect.particleEmitter.Emit();
				enemies[i].SendMessage("SetSpawnPoint", enemySpawnPoint);
				enemies[i].SendMessage("Init");
				Vector3 relativePosition = enemies[i].transform.InverseTransformPoint(thePlayer.transform.position);
				// Bearing of the player in the enemy's local space, in degrees. A player to the
				// local right (x > 0, z = 0) gives 90, so the enemy turns 270.
				float angle = Mathf.Atan2(relativePosition.x, relativePosition.z) * Mathf.Rad2Deg;
				enemies[i].transform.Rotate(0, 180+angle, 0);
				
				enemiesActive++;
				break;
			}else if(enemies[i].active){
				enemies[i].SendMessage("EnemyReuse",enemySpawnPoint);
			}
		}
		thePlayer.SendMessage("EnemiesReceiver", enemies);

		return ogre != null;
	}

	/// <summary>
	/// Same placement and facing as ActivateEnemy, but with the single preloaded boss. The player
	/// receives it through BossReceiver.
	/// </summary>
	public static bool ActivateBoss(Vector3 pos, EnemySpawnPoint enemySpawnPoint) {
		GameObject boss = m_instance.bossPool;
		if(boss != null){
			boss.transform.position = pos;
			Vector3 bossPosition = boss.transform.position;
			bossPosition.y += 0.4f;
			boss.transform.position = bossPosition;
			boss.active = true;
			//particles
			spawnEffect.transform.position = boss.transform.position;
			spawnEffect.active = true;
			spawnEffect.particleEmitter.Emit();
			boss.SendMessage("SetSpawnPoint", enemySpawnPoint);
			boss.SendMessage("Init");
			Vector3 relativePosition = boss.transform.InverseTransformPoint(thePlayer.transform.position);
			float angle = Mathf.Atan2(relativePosition.x, relativePosition.z) * Mathf.Rad2Deg;
			boss.transform.Rotate(0, 180+angle, 0);
			thePlayer.SendMessage("BossReceiver", boss);
		}
		return boss != null;
	}
	
	public static void TestAllSkeletons() {
	}

	/// <summary>
	/// Only active enemies are told. DontRequireReceiver lets enemies without a PlayerWayPoint
	/// handler ignore it.
	/// </summary>
	public static void NotifyWayPoint(Transform pos) {
		for(int i=0; i < MAX_ENEMIES_ON_SCREEN; i++) {
			if(enemies[i] != null && enemies[i].active) enemies[i].BroadcastMessage("PlayerWayPoint", pos, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// The time scale is set back to 1 because WaitForSeconds counts scaled time and would never
	/// finish while the game is frozen.
	/// </summary>
	public IEnumerator LoadMainMenu() {
		FinishCurrentGame();
		PlayerPrefs.SetInt("LoadMenu", 1);
		ShowLoading(loadingUI, true);
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("menu_new");
	}
	
	public IEnumerator ReloadDungeon1() {
		FinishCurrentGame();
		ShowLoading(loadingUI, true);
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("dungeon 1");
	}

	/// <summary>
	/// Saves progress and, in tournament modes, reports the match as abandoned before the scene is
	/// left.
	/// </summary>
	public void FinishCurrentGame(){
		SavePlayerPrefs();
		if(gameMode == GAME_MODE.TOURNAMENT && typeof(Nextpeer) != null){
			Nextpeer.ReportForfeitForCurrentTournament();
		}
		if(gameMode == GAME_MODE.CASH_TOURNAMENT && Skillz.tournamentIsInProgress()){
			Skillz.notifyPlayerAbortWithCompletion();
		}
	}

	/// <summary>
	/// Opens the store while the game runs or during tutorial steps up to 4. The "paused" pref set
	/// here tells ShowStore to open the in-game view. When frozen later in the free version, it
	/// jumps the store to the gold section instead.
	/// </summary>
	public void ShowStoreFromGame() {
		if(Time.timeScale != 0 || (Time.timeScale == 0 && PlayerPrefs.GetInt(Constants.TUTORIAL_KEY,0) <= 4)){ 
			PlayerPrefs.SetInt("paused",1);
			ShowStore();
		}
		else if(!Constants.PAID_VERSION) GameObject.Find("Store").GetComponent("Store").SendMessage("ShowItemStoreAndSnapToGold");
	}

	/// <summary>
	/// Freezes time, hides world select and item slots and clears overlay text before asking for
	/// product info.
	/// </summary>
	public void ShowStore() {
		UpdateGoldUI ();
		Time.timeScale = 0;
		store.SetActive(true);
		NGUITools.SetActive(worldSelect,false);
		GameObject.Find("Store").GetComponent("Store").SendMessage("ShowItemStore", PlayerPrefs.GetInt("paused") == 1 ? true : false);
		ShowItemSlots(false);
		RemoveOverlayText();
		CheckTapJoy();
		IAP.instance.RequestProducts(IAP.instance.productsIOS);
	}

	/// <summary>
	/// Frees the enemy pools, boss and chests, since the level's content is rebuilt when another
	/// level is chosen.
	/// </summary>
	public void ShowWorldSelect() {
		UpdateGoldUI ();
		Time.timeScale = 0;
		store.SetActive(false);
		NGUITools.SetActive(worldSelect,true);
		PlayerPrefs.SetInt("showWorlds",0);
		ShowItemSlots(false);
		CheckTapJoy();
		UnloadEnemies();
		UnloadBoss();
		RemoveChests();
		tutorial.SendMessage("ShowTutorial", 9);
	}

	/// <summary>
	/// Only dungeon and survival modes respond; other modes do nothing.
	/// </summary>
	public void StoreBackButton(){
		if(gameMode == GAME_MODE.DUNGEON)
			ShowWorldSelect();
		else if(gameMode == GAME_MODE.SURVIVAL)
			StartCoroutine(LoadMainMenu());
	}

	/// <summary>
	/// Opens stat upgrades only while the game runs and the mode is none of survival, tournament or
	/// cash tournament.
	/// </summary>
	public void WarriorButton() {
		if(Time.timeScale != 0 && 
		   gameMode != GAME_MODE.SURVIVAL &&
		   gameMode != GAME_MODE.TOURNAMENT &&
		   gameMode != GAME_MODE.CASH_TOURNAMENT)
			ShowUpgrade();
	}

	public void ShowUpgrade() {
		Time.timeScale = 0;
		RemoveOverlayText();
		statUpgrade.SetActive(true);
	}

	public void ShowUpgrade(bool isEndLevel) {
		ShowUpgrade();
		statUpgrade.SendMessage("IsEndLevel", SendMessageOptions.RequireReceiver);
	}

	public void ShowForge(GameObject storeItem) {
		itemForge.SetActive(true);
		itemForge.SendMessage("Init", storeItem, SendMessageOptions.RequireReceiver);
	}

	public void ShowItemSlots(bool show) {
		itemSlots.SendMessage("ShowSlots", show, SendMessageOptions.RequireReceiver);
		CheckTapJoy();
		if(show)
			return;
	}


	/// <summary>
	/// Unlike PauseGame, it shows no pause menu.
	/// </summary>
	public void SimplePause() {
		paused = true;
		Time.timeScale = 0;
		RemoveOverlayText();
	}

	public void SimpleResume() {
		paused = false;
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// When already frozen, no pause menu opens; the free version opens the store at the gold
	/// section instead.
	/// </summary>
	public void PauseGame() {
		if(Time.timeScale != 0) {
			paused = true;
			Time.timeScale = 0;
			RemoveOverlayText();
			
			pauseMenu.SetActive(true);

		}
		else if(!Constants.PAID_VERSION) GameObject.Find("Store").GetComponent("Store").SendMessage("ShowItemStoreAndSnapToGold");
	}

	/// <summary>
	/// Closes every overlay that freezes time, re-enables item slots and refreshes the warrior
	/// button, since stat points may have been spent.
	/// </summary>
	public void ResumeGame() {
		paused = false;
		Time.timeScale = 1;
		store.SetActive(false);
		statUpgrade.SetActive(false);
		itemForge.SetActive(false);
		UpdateWarriorFaceDraw();
		CheckTapJoy();
		pauseMenu.SetActive(false);
		ShowItemSlots(true);
		tutorial.SendMessage("ShowTutorial", 1);
	}

	public IEnumerator NextLevel() {
		SavePlayerPrefs();
		ShowLoading(loadingUI, true);
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("dungeon 1");
	}

	public static void ShowLoading(GameObject loadingGO, bool show){
		loadingGO.SetActive(show);
	}

	public void MainMenu() {
		SavePlayerPrefs();
		Application.LoadLevel("menu_new");
	}

	public void PauseSFXOptions() {
		SetSfx(!sfxOn);
	}

	public void PauseMusicOptions() {
		SetMusic(!musicOn);
	}

	/// <summary>
	/// Sets paused, which stops ActivateEnemy from spawning, then stops arrows and frees level
	/// content before the victory screen. "lastLevelResult" is 1 for a win and 2 for a loss.
	/// </summary>
	public static void LevelCleared(int levelStars) {
		paused = true;
		for(int i=0; i < arrows.Length; i++) {
			if(arrows[i].active) arrows[i].SendMessage("DisableFireball");
		}

		m_instance.UnloadEnemies();
		m_instance.UnloadBoss();
		RemoveChests();
		RemoveOverlayText();
		m_instance.endLevel.SetActive(true);
		((EndLevelScreen)m_instance.endLevel.GetComponent(typeof(EndLevelScreen))).ShowVictory(levelStars);
		
		if(PlayerPrefs.GetInt(Constants.FIRST_GAME_KEY) == 0)
			PlayerPrefs.SetInt(Constants.FIRST_GAME_KEY,1);

		PlayerPrefs.SetInt("lastLevelResult", 1);
	}

	/// <summary>
	/// Only freezes the game and shows the revive screen; level content stays so play can go on
	/// after a revive.
	/// </summary>
	public static void PlayerDied() {
		paused = true;
		Time.timeScale = 0;
		m_instance.reviveScreen.SetActive(true);
	}


	/// <summary>
	/// Same cleanup as LevelCleared, but it also submits both leaderboard scores and shows the
	/// defeat screen.
	/// </summary>
	public static void LostGame() {
		lost = true;
		paused = true;
		for(int i=0; i < arrows.Length; i++) {
			if(arrows[i].active) arrows[i].SendMessage("DisableFireball");
		}
		m_instance.UnloadEnemies();
		m_instance.UnloadBoss();
		RemoveChests();
		OpenFeint.SubmitHighScore(score, OPENFEINT_LD_KILLS);
		OpenFeint.SubmitHighScore(Profile.gold, OPENFEINT_LD_GOLD_COLLECTED);
		m_instance.endLevel.SetActive(true);
		((EndLevelScreen)m_instance.endLevel.GetComponent(typeof(EndLevelScreen))).ShowDefeat();
		PlayerPrefs.SetInt("lastLevelResult", 2);
	}

	/// <summary>
	/// Unlike ResumeGame, it only hides the pause menu and leaves other overlays as they are.
	/// </summary>
	public void UnpauseGame() {
		paused = false;
		Time.timeScale = 1;
		pauseMenu.SetActive(false);
	}

	public void OnApplicationPause(bool pause) {
	}

	/// <summary>
	/// The cameraShaking flag makes overlapping calls return at once. SmoothFollow is disabled so
	/// it does not overwrite the shaken position, and it takes over again when enabled at the end.
	/// </summary>
	public IEnumerator ShakeCamera(float magnitude) {
		SmoothFollow cam = (SmoothFollow)this.gameObject.GetComponent(typeof(SmoothFollow));
		if(cameraShaking) yield break;
		cameraShaking = true;
		Vector3 originalCamPos = this.transform.position;
		
		float duration = 0.5f;
		float elapsed = 0;
		cam.enabled = false;
		
		while (elapsed < duration) {

			elapsed += Time.deltaTime;          
			
			float percentComplete = elapsed / duration;         
			// Full strength for the first 75% of the shake, then a linear fade to zero. At 0.4 s
			// of 0.5, percentComplete is 0.8 and damper is 0.8.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = UnityEngine.Random.value * 2.0f - 1.0f;
			float y = UnityEngine.Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			this.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
			
			yield return typeof(WaitForFixedUpdate);
		}
		cam.enabled = true;
		elapsed = 0f;
		
		cameraShaking = false;
	}
	
	public void OnGUI () {
	}
	
	public void OnLevelWasLoaded(int level) {
	}

	/// <summary>
	/// The button is enabled, glowing and animated only when unspent stat points exist in dungeon
	/// mode.
	/// </summary>
	public void UpdateWarriorFaceDraw(){

		if(Profile.statPoints > 0 && gameMode == GAME_MODE.DUNGEON){
			((UIButtonState)warriorButton.GetComponent(typeof(UIButtonState))).SetEnable(true);
			warriorButton.transform.FindChild("Glow").gameObject.active = true;
			((Animation)warriorButton.GetComponent(typeof(Animation))).Play();
		}
		else{
			((UIButtonState)warriorButton.GetComponent(typeof(UIButtonState))).SetEnable(false);
			warriorButton.transform.FindChild("Glow").gameObject.active = false;
		}
	}

	/// <summary>
	/// Shows the fake loading screen for one physics step, then has the store's next button send
	/// its action before hiding it.
	/// </summary>
	public IEnumerator FirstPlayFakeLoading(){
		fakeLoadingUI.SetActive(true);
		yield return new WaitForFixedUpdate();
		storeNextButton.SendMessage("Send");
		fakeLoadingUI.SetActive(false);
	}

	public void Main () {
	}
	
}
