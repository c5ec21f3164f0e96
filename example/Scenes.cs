/*
 * Builds every scene and prefab in code. Register must run first: it maps scene names to build
 * indexes 0 to 3 and Resources paths to factories, and the dungeon builder already loads enemy
 * prefabs through those paths. Each builder makes named GameObjects with Obj, attaches components
 * and fills their fields. Button and Message add a UIButtonMessage that holds a target object and
 * a function name, and Program's Click triggers it through Send. Scripts and Program reach many of
 * these objects only by name or tag, so renaming one here breaks that lookup.
 */
using UnityEngine;

/// <summary>
/// The game's scenes and prefabs, built in code with the objects, names, tags, components and
/// inspector values that the scripts look up, as Unity's scene files would hold them.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("boot", 0, BootScene);
		Host.RegisterScene("menu_new", 1, MenuScene);
		Host.RegisterScene("loading", 2, LoadingScene);
		Host.RegisterScene("dungeon 1", 3, DungeonScene);
		// Each prefab is a factory; the number is the health its EnemyConfig gets.
		Host.RegisterAsset("Prefabs/skeleton", () => Enemy("skeleton", 30));
		Host.RegisterAsset("Prefabs/goblin", () => Enemy("goblin", 20));
		Host.RegisterAsset("Prefabs/boss", () => Enemy("boss", 60));
		Host.RegisterAsset(Globals.PREFAB_ARROW, Arrow);
		Host.RegisterAsset(Globals.PREFAB_CHEST, Chest);
		// The material registered under this key is named _map_cleared, unlike the _map that Room
		// gives each room's map; FightInRoom prints which of the two the spawn point's map shows.
		Host.RegisterAsset(EnemySpawnPoint.ALTERNATE_MATERIAL, () => new Material("_map_cleared"));
	}

	public static void BootScene()
	{
		GameObject boot = Obj("InitPlugins");
		InitPlugins init = boot.AddComponent<InitPlugins>();
		init.intro = Obj("Intro", boot);
		init.introLabel = Label("IntroLabel", init.intro);
		init.introTapLabel = Obj("IntroTapLabel", init.intro);
		// Loading starts inactive, while the intro and its labels start active.
		init.loading = Obj("Loading", boot, false);
	}

	public static void LoadingScene()
	{
		Obj("LoadLevel").AddComponent<LoadLevel>();
	}

	public static void MenuScene()
	{
		Obj("MenuFlag");
		Obj("BackButtonHandler").AddComponent<BackButtonHandler>();
		Obj("TapjoyAndroidManager").AddComponent<TapJoy>();
		Obj("StartApp").AddComponent<StartApp>();
		PopUp();

		GameObject ui = Obj("Menu");
		// The menu music plays from an AudioSource on the same object as Menu.
		ui.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		Menu menu = ui.AddComponent<Menu>();
		// One GUISkin serves all four skin fields.
		menu.mySkin = menu.mySkinDisabled = menu.mySkinBack = menu.mySkinOpenFeint = new GUISkin();
		menu.splash = Obj("Splash", ui);
		menu.info = Label("Info", ui);
		menu.debugLabel = Label("Debug", ui);
		menu.loadingUI = Obj("LoadingUI", ui);
		menu.loadingBackground = Obj("LoadingBackground", menu.loadingUI);
		menu.loadingTextLabel = Obj("LoadingText", menu.loadingUI);

		menu.panelMainMenu = Obj("Panel_main", ui);
		menu.mainMenuGrid = Obj("MainMenuGrid", menu.panelMainMenu);
		menu.mainMenuGrid.AddComponent<UIGrid>();
		// Main-menu buttons send their function name to ui, the object holding Menu.
		menu.playButton = Button("1_Play", menu.mainMenuGrid, ui, "ChooseLevel");
		GameObject survival = Button("2_Survival", menu.mainMenuGrid, ui, "Survival");
		// Both lock panels are named Locked and both have a LockedLabel child, so they can be told
		// apart only through the Menu fields, not by name.
		menu.survivalLockedPanel = Obj("Locked", survival);
		menu.survivalLockedLabel = Label("LockedLabel", menu.survivalLockedPanel);
		menu.tournamentButton = Button("3_Tournament", menu.mainMenuGrid, ui, "Tournament");
		menu.tournamentLockedPanel = Obj("Locked", menu.tournamentButton);
		menu.tournamentLockedLabel = Label("LockedLabel", menu.tournamentLockedPanel);
		Button("4_Continue", menu.mainMenuGrid, ui, "Continue");
		menu.sessionMButton = Button("5_SessionM", menu.mainMenuGrid, ui, "SessionMButton");
		menu.skillzButton = Button("6_CashTournament", menu.mainMenuGrid, ui, "CashTournament");
		Button("7_Settings", menu.mainMenuGrid, ui, "Settings");
		Button("8_Help", menu.mainMenuGrid, ui, "Help");
		Button("9_About", menu.mainMenuGrid, ui, "About");
		Button("ButtonQuit", menu.panelMainMenu, ui, "Quit");
		Button("ButtonFacebook", menu.panelMainMenu, ui, "Facebook");
		Button("ButtonOfferWall", menu.panelMainMenu, ui, "OfferWall");
		Button("ButtonMoreGames", menu.panelMainMenu, ui, "MoreGames");
		GameObject vungle = Obj("ButtonFreeGoldVungle", menu.panelMainMenu);
		vungle.AddComponent<FreeGoldButton>();
		// This button targets itself, where FreeGoldButton sits, rather than the Menu.
		Message(vungle, vungle, "FreeGoldVungle");

		// Character select starts hidden; level select, settings and about start active.
		menu.panelSelectChar = Obj("Panel_selectChar", ui, false);
		menu.warrior = Button("ButtonMale", menu.panelSelectChar, ui, "SelectMale");
		menu.female = Button("ButtonFemale", menu.panelSelectChar, ui, "SelectFemale");
		menu.femaleBtnTxt = Label("FemaleLabel", menu.female);
		menu.unlockText = Obj("UnlockText", menu.panelSelectChar);
		Button("ButtonBack", menu.panelSelectChar, ui, "BackToMain", true);

		// The level buttons stand in their panel from the start, so Menu.Start finds them.
		menu.panelSelectLevel = Obj("Panel_selectLevel", ui);
		for (int i = 0; i < Globals.LEVELS_TOTAL; i++)
		{
			// Names run 01level, 02level and so on, while paramInt counts from 0, so 02level
			// carries 1; from the tenth level on the name gains a digit, as in 010level.
			GameObject level = Button("0" + (i + 1) + "level", menu.panelSelectLevel, ui, "LoadLevel");
			level.AddComponent<UIButtonState>().paramInt = i;
		}

		menu.panelSettings = Obj("Panel_settings", ui);
		// The label is a child of the button, and Menu keeps it as musicBtnTxt.
		menu.musicBtnTxt = Label("MusicLabel", Button("ButtonMusic", menu.panelSettings, ui, "SetMusic"));
		menu.sfxBtnTxt = Label("SFXLabel", Button("ButtonSFX", menu.panelSettings, ui, "SetSFX"));
		Button("ButtonBack", menu.panelSettings, ui, "BackToMain", true);
		menu.panelAbout = Obj("Panel_about", ui);
		Button("ButtonBack", menu.panelAbout, ui, "BackToMain", true);
		// panelHelp and help are the same inactive object.
		menu.panelHelp = menu.help = Obj("Panel_help", ui, false);
		menu.playPhone = Obj("PlayPhone", ui);
	}

	public static void DungeonScene()
	{
		GameObject cam = Obj("_Main Camera");
		// Globals lives on the camera, so the dungeon UI buttons below target cam to reach its
		// methods.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<SmoothFollow>();
		Globals globals = cam.AddComponent<Globals>();
		globals.mySkin = globals.mySkinBack = new GUISkin();
		globals.dungeonMusics = new[] { Clip("dungeon music 1"), Clip("dungeon music 2"), Clip("dungeon music 3"), Clip("dungeon music 4") };
		globals.bossRoomMusic = Clip("boss room music");
		globals.victoryAudio = Clip("victory");
		globals.defeatAudio = Clip("defeat");
		globals.maxTotalEnemies = 4;
		globals.maxTotalEnemiesScreen = 3;
		// One entry per level, all starting at 0.
		globals.lastEnemyIndexPerLevel = new int[Globals.LEVELS_TOTAL];

		// Both characters exist in the scene, and both carry the player tag.
		Warrior("warrior_opt");
		Warrior("girl_warrior");
		Obj("ArrowTarget").tag = "ArrowTarget";
		Obj("SkillEffectTarget");
		Obj("Sparks", Obj("Enemies_HitEffect")).AddComponent<ParticleSystem>();
		Obj("_spawnEffect").AddComponent<ParticleEmitter>();
		Obj("_MapCamera").AddComponent<Camera>();
		Obj("healthCollectedParticle").AddComponent<ParticleEmitter>();
		Obj("chestCollectedParticle").AddComponent<ParticleEmitter>();
		GameObject lifeBar = Obj("EnemyLifeBar");
		EnemyLifeBar bar = lifeBar.AddComponent<EnemyLifeBar>();
		bar.lifeBar = lifeBar.AddComponent<GUITexture>();
		bar.backgroundBar = Obj("Background", lifeBar).AddComponent<GUITexture>();

		Obj("Dungeon").AddComponent<DungeonManager>();
		// Loaded through Resources while the scene is built, from the assets registered in
		// Register, so Register must run before this scene is built.
		Obj("Survival").AddComponent<Survival>().enemyPrefabs = new[] { Prefab("Prefabs/skeleton"), Prefab("Prefabs/goblin") };
		Obj("Tournament").AddComponent<Tournament>();
		Obj("IABAndroidManager").AddComponent<IAP>();
		Obj("TapjoyAndroidManager").AddComponent<TapJoy>();
		Obj("BackButtonHandler").AddComponent<BackButtonHandler>();
		PopUp();

		GameObject ui = Obj("UI");
		globals.balanceTxt = Obj("BalanceText", ui).AddComponent<GUIText>();
		globals.balanceLabel = Label("BalanceLabel", ui);
		// killsLabel is the object named GemsLabel.
		globals.killsLabel = Label("GemsLabel", ui);
		globals.starsLabel = Label("StarsLabel", ui);
		globals.tournamentGoldLabel = Label("TournamentGoldLabel", ui);
		globals.tournamentGemsLabel = Label("TournamentGemsLabel", ui);
		Label("_points", ui);
		Label("Text", Obj("_achievementMsg", ui));
		Button("btnPause", ui, cam, "PauseGame");
		globals.storeButton = Button("btnStore", ui, cam, "ShowStoreFromGame");
		globals.warriorButton = Button("btnWarrior", ui, cam, "WarriorButton");
		globals.warriorButton.AddComponent<UIButtonState>();
		globals.warriorButton.AddComponent<Animation>();
		Obj("Glow", globals.warriorButton);

		// The pause menu starts hidden; its resume button is tagged for the back key.
		globals.pauseMenu = Obj("PauseMenu", ui, false);
		Button("btnResume", globals.pauseMenu, cam, "UnpauseGame", true);
		globals.SFXButtonLabel = Label("SFXLabel", Button("btnSFX", globals.pauseMenu, cam, "PauseSFXOptions"));
		globals.MusicButtonLabel = Label("MusicLabel", Button("btnMusic", globals.pauseMenu, cam, "PauseMusicOptions"));
		globals.pauseMenuMainMenuButton = Button("btnMainMenu", globals.pauseMenu, cam, "MainMenu");
		globals.pauseMenuQuitButton = Button("btnQuit", globals.pauseMenu, cam, "LoadMainMenu");

		globals.loadingUI = Obj("LoadingUI", ui, false);
		globals.fakeLoadingUI = Obj("FakeLoadingUI", ui, false);
		// The store screen starts active, and PlayLevel prints this as Store shown.
		globals.store = Obj("StoreScreen", ui);
		Store store = Obj("Store").AddComponent<Store>();
		store.storeScreen = globals.store;
		store.goldSection = Obj("GoldSection", globals.store, false);
		// This btnNext shares its name with the end screen's, so which one a click by name reaches
		// depends on what GameObject.Find returns.
		globals.storeNextButton = Button("btnNext", globals.store, cam, "ResumeGame");
		Button("btnBack", globals.store, cam, "StoreBackButton", true);
		Button("btnPack1", store.goldSection, cam, "PurchasePack1");
		Button("btnPack2", store.goldSection, cam, "PurchasePack2");
		Button("btnPack3", store.goldSection, cam, "PurchasePack3");
		Button("btnFreeGold", store.goldSection, cam, "FreeGold");
		globals.weaponsMenu = Obj("WeaponsMenu", ui, false);
		globals.worldSelect = Obj("WorldSelect", ui);
		globals.worldSelect.AddComponent<WorldSelect>();
		// MAX_WORLDS times MAX_LEVELS is 4 times 3, giving btnLevel0 to btnLevel11, each sending
		// SelectLevel to WorldSelect with its index as paramInt.
		for (int n = 0; n < Constants.MAX_WORLDS * Constants.MAX_LEVELS; n++)
			Button("btnLevel" + n, globals.worldSelect, globals.worldSelect, "SelectLevel").AddComponent<UIButtonState>().paramInt = n;
		globals.tournamentStore = Obj("TournamentStore", ui);
		globals.statUpgrade = Obj("StatUpgrade", ui);
		// The stat upgrade's close button is not tagged BackButton, while the item forge's close
		// button is.
		Button("btnClose", globals.statUpgrade, globals.statUpgrade, "Close");
		globals.statUpgrade.AddComponent<StatUpgrade>();
		globals.itemForge = Obj("ItemForge", ui);
		globals.itemForge.AddComponent<ItemForge>();
		Button("btnClose", globals.itemForge, globals.itemForge, "Close", true);
		globals.itemSlots = Obj("ItemSlots", ui);
		globals.itemSlots.AddComponent<ItemSlots>().slots = Obj("Slots", globals.itemSlots);
		globals.textOverlay = Obj("TextOverlay", ui);
		globals.textOverlay.AddComponent<TextOverlay>().label = Label("Text", globals.textOverlay);
		globals.tutorial = Obj("TutorialManager", ui);
		Tutorial tutorial = globals.tutorial.AddComponent<Tutorial>();
		// The panel named Tutorial starts inactive; PlayLevel checks for it by name.
		tutorial.panel = Obj("Tutorial", globals.tutorial, false);
		tutorial.label = Label("Text", tutorial.panel);
		Button("btnOk", tutorial.panel, globals.tutorial, "Close");
		// The revive screen starts hidden; its decline button is the one Die clicks.
		globals.reviveScreen = Obj("ReviveScreen", ui, false);
		globals.reviveScreen.AddComponent<ReviveScreen>();
		Button("btnDecline", globals.reviveScreen, globals.reviveScreen, "Decline");
		globals.endLevel = EndLevel(ui);

		// Room1 sits at the origin with 3 enemies; ExitRoom is 20 units along z, has 2 enemies and
		// carries the portal and stairs.
		Room("Room1", new Vector3(0, 0, 0), 3, false);
		Room("ExitRoom", new Vector3(0, 0, 20), 2, true);
		GameObject potion = Obj("HealthPotion", GameObject.Find("Room1"));
		potion.AddComponent<BoxCollider>();
		potion.AddComponent<ParticleEmitter>();
		// pickupType keeps its default, Health, the enum's value 0, with amount 20.
		Pickup health = potion.AddComponent<Pickup>();
		health.amount = 20;
		health.pickupParticlesFxPos = Obj("fxPos", potion);
	}

	/// <summary>
	/// The end screen starts inactive. Its stars, glows and effects are stored by index 0 to 2, so
	/// EndLevelScreen must already hold arrays of at least three.
	/// </summary>
	static GameObject EndLevel(GameObject ui)
	{
		GameObject end = Obj("EndLevel", ui, false);
		EndLevelScreen screen = end.AddComponent<EndLevelScreen>();
		screen.title = Label("Title", end);
		screen.summaryGO = Obj("Summary", end);
		screen.coinLabel = Label("Coins", screen.summaryGO);
		screen.killsLabel = Label("Kills", screen.summaryGO);
		screen.timeLabel = Label("Time", screen.summaryGO);
		screen.summaryGlows = new[] { Sprite("Glow0", screen.summaryGO), Sprite("Glow1", screen.summaryGO) };
		screen.freeCoinsButton = Obj("FreeCoins", end);
		screen.freeCoinsButton.AddComponent<FreeGoldButton>();
		Message(screen.freeCoinsButton, screen.freeCoinsButton, "FreeGoldVungleInGame");
		screen.freeCoinsButtonCollider = Obj("FreeCoinsCollider", end);
		screen.starsGO = Obj("Stars", end);
		screen.effectsCamera = Obj("EffectsCamera", end, false);
		screen.effectsCamera.AddComponent<Camera>();
		for (int i = 0; i < 3; i++)
		{
			screen.stars[i] = Sprite("Star" + i, screen.starsGO);
			UITweener tween = screen.stars[i].gameObject.AddComponent<UITweener>();
			tween.duration = 0.5f;
			// When a star's tween ends, it sends animationDone to the end screen object.
			tween.eventReceiver = end;
			tween.callWhenFinished = "animationDone";
			screen.starGlows[i] = Sprite("StarGlow" + i, screen.starsGO);
			screen.starEffects[i] = Obj("StarEffect" + i, screen.effectsCamera).AddComponent<ParticleSystem>();
		}
		// The end screen's own btnNext sends ButtonPress to the screen.
		Button("btnNext", end, end, "ButtonPress");
		return end;
	}

	static void Warrior(string name)
	{
		GameObject warrior = Obj(name);
		// Tagged with the player tag that Globals defines.
		warrior.tag = Globals.TAG_PLAYER;
		warrior.AddComponent<BoxCollider>();
		warrior.AddComponent<AudioSource>();
		warrior.AddComponent<Animation>();
		// Two base values, as many as StatType has values.
		warrior.AddComponent<StatController>().baseStats = new float[] { 100, 10 };
		PlayerController player = warrior.AddComponent<PlayerController>();
		player.shield = Obj("Shield", warrior);
		player.shield.AddComponent<BoxCollider>();
		GameObject sword = Obj("Sword", warrior);
		// The sword's collider is a trigger, and Swing's contacts are sent to this object.
		sword.AddComponent<CapsuleCollider>().isTrigger = true;
		Weapon weapon = sword.AddComponent<Weapon>();
		// Both arrays hold three entries.
		weapon.preAttackTime = new[] { 0.1f, 0.2f, 0.3f };
		weapon.attackReach = new[] { 0f, 0.5f, 1f };
		weapon.currentWeaponLenght = 2;
		// A flat +5 on WEAPON_DMG.
		weapon.buffs = new[] { new StatModifier(StatType.WEAPON_DMG, StatModifierType.Flat, 5, 0) };
		GameObject armorGO = Obj("Armor", warrior);
		Armor armor = armorGO.AddComponent<Armor>();
		GameObject helmet = Obj("Helmet", armorGO);
		helmet.AddComponent<Renderer>();
		armor.armorPieces = new[] { helmet };
		armor.armorPiecesMaterial = new Material("armor");
		armor.armorPiecesHitMaterial = new Material("armor hit");
		armor.armorPiecesTexture = new Texture2D { name = "armor texture" };
	}

	static void Room(string name, Vector3 position, int enemies, bool exit)
	{
		GameObject room = Obj(name);
		room.transform.position = position;
		GameObject area = Obj("SpawnArea", room);
		// Tagged EnemySpawn; its 6 by 1 by 6 box sets the size of the area.
		area.tag = "EnemySpawn";
		area.AddComponent<BoxCollider>().size = new Vector3(6, 1, 6);
		EnemySpawnPoint spawn = area.AddComponent<EnemySpawnPoint>();
		spawn.enemyQt = enemies;
		spawn.enemyType1 = spawn.enemyType2 = true;
		// No explicit spawn points are given.
		spawn.spawnPoints = new GameObject[0];
		Obj("_map", room).AddComponent<Renderer>().sharedMaterial = new Material("_map");
		GameObject wayPoint = Obj("WayPoint", room);
		wayPoint.AddComponent<BoxCollider>();
		wayPoint.AddComponent<WayPoint>();
		// Only the exit room gets the portal and stairs.
		if (!exit) return;
		GameObject portal = Obj("_portal", room);
		portal.AddComponent<BoxCollider>();
		// The portal carries LevelInfo with 2 chests and a NextLevel whose door animation sits on
		// a child.
		portal.AddComponent<LevelInfo>().totalChests = 2;
		portal.AddComponent<NextLevel>().door = Obj("PortalDoor", portal).AddComponent<Animation>();
		GameObject stairs = Obj("Stairs", room);
		stairs.AddComponent<BoxCollider>();
		stairs.AddComponent<StairsExit>().door = Obj("StairsDoor", stairs).AddComponent<Animation>();
	}

	static GameObject Enemy(string name, float health)
	{
		// Root and Body both carry the Enemy tag, and Body's EnemyForwardHit points back to the
		// root.
		GameObject enemy = new GameObject(name) { tag = "Enemy" };
		enemy.AddComponent<CharacterController>();
		EnemyConfig config = enemy.AddComponent<EnemyConfig>();
		config.health = health;
		config.damage = 5;
		enemy.AddComponent<enemy01>().preAttackTime = 0.3f;
		GameObject weapon = Obj("Weapon", enemy);
		weapon.AddComponent<BoxCollider>().isTrigger = true;
		// The weapon's damage is copied from the config, 5, when the prefab is built.
		weapon.AddComponent<EnemyWeaponCollision>().damage = config.damage;
		Obj("Spark", weapon).AddComponent<ParticleEmitter>();
		GameObject body = Obj("Body", enemy);
		body.tag = "Enemy";
		body.AddComponent<BoxCollider>();
		body.AddComponent<EnemyForwardHit>().parentObj = enemy;
		return enemy;
	}

	static GameObject Arrow()
	{
		GameObject arrow = new GameObject("arrow");
		// A trigger collider, so Arrow's OnTriggerEnter receives contacts.
		arrow.AddComponent<BoxCollider>().isTrigger = true;
		arrow.AddComponent<Arrow>();
		return arrow;
	}

	static GameObject Chest()
	{
		GameObject chest = new GameObject("chest");
		chest.AddComponent<BoxCollider>();
		Pickup pickup = chest.AddComponent<Pickup>();
		// A gold chest worth 25.
		pickup.pickupType = PickupType.Gold;
		pickup.amount = 25;
		pickup.pickupParticlesFxPos = Obj("fxPos", chest);
		return chest;
	}

	static void PopUp()
	{
		GameObject popUp = Obj("PopUp");
		PopUpManager manager = popUp.AddComponent<PopUpManager>();
		manager.title = Label("Title", popUp);
		manager.message = Label("Message", popUp);
		// Every button closes the popup; Cancel and Close come first, so the back key cancels.
		manager.cancelButton = Button("Cancel", popUp, popUp, "CancelPressed", true);
		// Close runs the same handler as Cancel.
		manager.closeButton = Button("Close", popUp, popUp, "CancelPressed", true);
		manager.okButton = Button("OK", popUp, popUp, "OkPressed", true);
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The object is parented first, then given its active state, which defaults to true.
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<UILabel>(); }
	static UISprite Sprite(string name, GameObject parent) { return Obj(name, parent).AddComponent<UISprite>(); }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static GameObject Prefab(string path) { return (GameObject)Resources.Load(path, typeof(GameObject)); }

	static GameObject Button(string name, GameObject parent, GameObject target, string function, bool back = false)
	{
		GameObject button = Obj(name, parent);
		// Back buttons carry the BackButton tag, which the popup's ordering comment above depends
		// on.
		if (back) button.tag = "BackButton";
		Message(button, target, function);
		return button;
	}

	static void Message(GameObject button, GameObject target, string function)
	{
		// A click on the button sends this target and function name.
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
	}
}
