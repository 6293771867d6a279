// The host's scenes, built in code as a Unity scene file would lay them out: every object that the
// scripts find by name or path, with the public fields the editor would set. Art and sound are blank
// placeholders named after what they stand for.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
	/// <summary>Each level's start position, as GampPlayLoader places the player.</summary>
	static readonly Vector3[] starts = {
		new Vector3(-400, 4, 300), new Vector3(-165, 4, 225), new Vector3(170, 4, 230), new Vector3(-350, 4, -280), new Vector3(-50, 4, -250),
		new Vector3(200, 4, -250), new Vector3(-100, 4, 100), new Vector3(-100, 4, 100), new Vector3(-100, 4, -80) };
	/// <summary>The first level that switches on Enemy_Env1..18 and Enemy_Post1..9: each group stands near its start.</summary>
	static readonly int[] envFirstLevel = { 1, 1, 1, 1, 2, 3, 3, 3, 3, 4, 4, 4, 4, 4, 5, 5, 5, 6 };
	/// <summary>
	/// Read with envFirstLevel by the enemy loop below: the 18 entries there name Enemy_Env1..18
	/// and these nine name Enemy_Post1..9. Each value is a level counted from 1, and it picks both
	/// starts[level - 1] and placed[level - 1], so it must not pass starts' nine entries or
	/// PPs.TOTAL_LEVEL.
	/// </summary>
	static readonly int[] postFirstLevel = { 1, 2, 2, 3, 4, 4, 4, 5, 5 };

	/// <summary>
	/// Kept for Screen to read the round's HUD. RoundScene sets them anew on every load, and Screen
	/// reads them only once the menu's play entry is gone from clicks.
	/// </summary>
	static Text levelText, scoreText, bulletText;
	static Slider healthBar, timeBar;
	static GameObject inputPanel, gameOverPanel, videoPanel;

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position.
	/// In the reverse order the offset would act as world coordinates: under a parent at (10, 0,
	/// 0), an offset of (0, 1, 0) would land at world (0, 1, 0) rather than (10, 1, 0).
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 localPosition = default)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = localPosition;
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Adds the Button whose interactable flag Command and Screen check, and files the click under
	/// its command word. A later button with the same word replaces the earlier one in clicks.
	/// </summary>
	static void Button(string command, GameObject button, Action click)
	{
		button.AddComponent<Button>();
		clicks[command] = (button, click);
	}

	/// <summary>Scene 0, the start-up scene and main menu.</summary>
	static void MenuScene()
	{
		// Drops the previous scene's buttons, whose objects Engine.Load has already destroyed
		// before calling this builder. Screen tells the menu apart by its play entry.
		clicks.Clear();
		GameObject manager = Obj("GameManager");
		manager.AddComponent<GameLoader>();
		PPs pps = manager.AddComponent<PPs>();
		manager.AddComponent<ChekerForInstallEntry>();
		// Loading scene 1 from inside the click clears this whole scene, GameManager included,
		// before Command runs its next frame.
		Button("play", Obj("btnPlay"), () => Application.LoadLevel(1));
		Button("logout", Obj("btnLogOut"), pps.OnclickLogOut);
	}

	/// <summary>Scene 1, the round. GampPlayLoader's object comes first, so its Start runs before the radar's.</summary>
	static void RoundScene()
	{
		clicks.Clear();
		GampPlayLoader loader = Obj("GameManager").AddComponent<GampPlayLoader>();

		GameObject player = Obj("Player");
		// A child of Player one unit up, so it follows the position and the turn that the aim
		// command gives Player.
		GameObject cam = Obj("Main Camera", player.transform, new Vector3(0, 1, 0));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Skybox>();
		cam.AddComponent<Crosshairs>().crosshairTexture = new Texture2D(512, 512) { name = "crosshair" };
		Obj("enemyShootToPlayer", cam.transform).AddComponent<AudioSource>().clip = Clip("enemy_laser");
		GameObject body = Obj("TankBody", player.transform);
		GameObject tank = Obj("PlayerTank", body.transform);
		// The Player tag goes on the tank, while enemyNavMesh and the aim command find its
		// ancestor by the name Player.
		tank.tag = "Player";
		Obj("missileSpawner", tank.transform, new Vector3(0, 1, 3));
		Obj("bloodPick", body.transform).SetActive(false);
		// A trigger collider of radius 2 on the tank. The props and enemies below get plain
		// colliders, of radius 2 and 3.
		CapsuleCollider hull = tank.AddComponent<CapsuleCollider>();
		hull.isTrigger = true;
		hull.radius = 2;
		tank.AddComponent<AudioSource>();
		tank.AddComponent<Animation>();
		tank.AddComponent<LineRenderer>().enabled = false;
		GameOver over = tank.AddComponent<GameOver>();
		over.levelfinish_sound = Clip("level_finish");
		over.playerTank_blast_sound = Clip("player_blast");
		over.playerDead_sound = Clip("player_dead");
		over.timeupsound = Obj("TimeUpAlarm", player.transform).AddComponent<AudioSource>();
		over.timeupsound.clip = Clip("time_up_alarm");
		PlayerTendency shooter = tank.AddComponent<PlayerTendency>();
		shooter.tank_shoot_sound = Clip("tank_shoot");
		shooter.tank_reload_sound = Clip("tank_reload");
		shooter.enemyTank_blast_sound = Clip("enemy_blast");
		shooter.enemyTank_thrust_sound = Clip("enemy_hit");
		shooter.tank_floor_sound = Clip("floor_hit");

		GameObject canvasInput = Obj("CanvasInput");
		inputPanel = Obj("Canvas", canvasInput.transform);
		GameObject imgscore = Obj("imgscore", inputPanel.transform);
		levelText = Obj("txtlevelno", imgscore.transform).AddComponent<Text>();
		GameObject music = Obj("btntogglebgmusic", imgscore.transform);
		bgMusicBackG bg = music.AddComponent<bgMusicBackG>();
		bg.bgMusic = music.AddComponent<AudioSource>();
		bg.bgMusic.clip = Clip("background_music");
		Button("music", music, bg.OnClickToggleBgMusic);
		GameObject score = Obj("txtscore", imgscore.transform);
		scoreText = score.AddComponent<Text>();
		score.AddComponent<ScoreCollectin>();
		Button("alarm", Obj("btnOffAlarm", inputPanel.transform), over.OnClickOffAlarm);
		GameObject trigger = Obj("btnFire", inputPanel.transform);
		bulletText = Obj("txtBullets", trigger.transform).AddComponent<Text>();
		Button("fire", trigger, shooter.OnClickgun_fire);
		// The fire button's object is the same one handed to PlayerTendency as its trigger button.
		shooter.TrriggerButton = trigger;
		shooter.bunchOfMissileLoader = Obj("missileLoader", inputPanel.transform);
		for (int i = 1; i <= 5; i++)
			Obj("missile" + i, shooter.bunchOfMissileLoader.transform).AddComponent<Image>();
		shooter.upgreadOptionButton = Obj("btnUpgrade", inputPanel.transform);
		// Starts hidden, so Command refuses the upgrade command until something shows the button.
		shooter.upgreadOptionButton.SetActive(false);
		Button("upgrade", shooter.upgreadOptionButton, shooter.OnClickShowViDeoAdsOption);
		// One slider each, shared: GameOver is handed them, and Screen prints their value and
		// maxValue.
		over.healthSlider = healthBar = Obj("healthSlider", inputPanel.transform).AddComponent<Slider>();
		over.timeSlider = timeBar = Obj("timeSlider", inputPanel.transform).AddComponent<Slider>();

		gameOverPanel = Obj("panelGameOver", Obj("CanvasGameOver").transform);
		// The game-over and video panels start off, so Command refuses their buttons until the
		// panel is switched on. A child is inactive in the hierarchy while its panel is off.
		gameOverPanel.SetActive(false);
		// The restart button swaps the panels back and starts the level anew.
		Button("restart", Obj("btnRestart", gameOverPanel.transform), () => { gameOverPanel.SetActive(false); inputPanel.SetActive(true); loader.setAllNewStart(); });
		GameObject menu = Obj("btnMainMenu", gameOverPanel.transform);
		GameLoader back = menu.AddComponent<GameLoader>();
		// Disabled, so the frame loop never calls this GameLoader's Start or Update. The menu
		// click still calls OnClickBackToMM directly through clicks.
		back.enabled = false;
		Button("menu", menu, back.OnClickBackToMM);
		videoPanel = Obj("panelVidOption", Obj("CanvShowVidOption").transform);
		videoPanel.SetActive(false);
		Button("video", Obj("btnShowVideo", videoPanel.transform), loader.ShowUnityVidAd);
		Obj("Admob_AlbeTia").AddComponent<Admob_scripts>();
		Obj("bulletRoundFig");
		GameObject shake = Obj("ShakeCam");
		// The ShakeCamera child starts off. GameOver and every enemy's EnemyTendency are handed
		// the parent.
		Obj("ShakeCamera", shake.transform).SetActive(false);
		over.ShakeCam = shake;

		Transform ground = null;
		// Builds Level1 up to the last level, each holding an inactive L child. The ?? keeps
		// ground at the first of these, L1.
		for (int n = 1; n <= PPs.TOTAL_LEVEL; n++)
		{
			GameObject level = Obj("L" + n, Obj("Level" + n).transform);
			level.SetActive(false);
			ground = ground ?? level.transform;
		}
		// Level1 and L1 sit at the origin, so these offsets become world positions near level 1's
		// start; the stone, for example, sits at (-380, 4, 300). The props stay inactive until L1
		// is switched on.
		GameObject stone = Obj("Stone", ground, starts[0] + new Vector3(20, 0, 0));
		GameObject tent = Obj("Tent", Obj("TentSite", ground, starts[0] + new Vector3(-20, 0, 0)).transform);
		GameObject floor = Obj("FloorPatch", ground, starts[0] + new Vector3(0, 0, -20));
		stone.tag = "StoneMate";
		tent.tag = "WarTent";
		floor.tag = "FloorMate1";
		foreach (GameObject prop in new[] { stone, tent, floor })
			prop.AddComponent<CapsuleCollider>().radius = 2;

		GameObject prefabs = Obj("Prefabs");
		// Prefabs is off, so the templates under it never run. Instantiate copies a template's own
		// activeSelf, which is on, so its clones start live as roots.
		prefabs.SetActive(false);
		// Each effect template gets a DestroyAfter whose LifeTime is the given number of seconds.
		Func<string, float, GameObject> effect = (name, life) => {
			GameObject g = Obj(name, prefabs.transform);
			g.AddComponent<DestroyAfter>().LifeTime = life;
			return g;
		};
		shooter.Prtcl_PlayerBarrel = effect("Prtcl_PlayerBarrel", 1);
		shooter.Prtcl_TankDestroy = effect("Prtcl_TankDestroy", 3);
		shooter.Prtcl_EnemyTankHit = effect("Prtcl_EnemyTankHit", 1);
		shooter.Prtcl_TenTDestroy = effect("Prtcl_TenTDestroy", 2);
		shooter.Prtcl_FloorBlast = effect("Prtcl_FloorBlast", 2);
		shooter.Prtcl_TankPostDestroy = effect("Prtcl_TankPostDestroy", 3);
		shooter.Prtcl_Smoke = Obj("Prtcl_Smoke", prefabs.transform);
		shooter.Prtcl_Smoke.AddComponent<ParticleSystem>();
		shooter.Prtcl_Smoke.AddComponent<DestroySmoke>().LifeTime = 3;

		GameObject enemies = Obj("Enemies");
		List<GameObject> tracked = new List<GameObject>();
		// How many groups each level has placed so far, indexed by level minus one, used to spread
		// them around that level's start.
		int[] placed = new int[PPs.TOTAL_LEVEL];
		for (int i = 0; i < envFirstLevel.Length + postFirstLevel.Length; i++)
		{
			bool isTank = i < envFirstLevel.Length;
			int level = isTank ? envFirstLevel[i] : postFirstLevel[i - envFirstLevel.Length];
			// The k-th group of a level stands 40 units from the start, at 20 + 45k degrees. Level
			// 1 gets Env1..4 at 20, 65, 110 and 155 degrees, then Post1 at 200, so Env1 lands near
			// (-386.3, 4, 337.6). Level 4 is the fullest, with eight groups, and reaches 335
			// degrees; a ninth would wrap to 380 and sit on the first.
			double angle = (20 + 45 * placed[level - 1]++) * Math.PI / 180;
			GameObject group = Obj(isTank ? "Enemy_Env" + (i + 1) : "Enemy_Post" + (i + 1 - envFirstLevel.Length), enemies.transform,
				starts[level - 1] + 40 * new Vector3((float)Math.Sin(angle), 0, (float)Math.Cos(angle)));
			GameObject enemy = Obj(isTank ? "EnemyTp1" : "EnemyPost", group.transform);
			enemy.tag = "Enemybody";
			// The EnemyTank, UpperBase_, UpperBase and EnemyStartBullPos chain is built from the
			// inside out, and only UpperBase_ is raised, one unit up.
			Obj("EnemyStartBullPos", Obj("UpperBase", Obj("UpperBase_", Obj("EnemyTank", enemy.transform).transform, new Vector3(0, 1, 0)).transform).transform);
			Obj("Slider", Obj("EnemyHealthCanv", enemy.transform).transform).AddComponent<Slider>();
			enemy.AddComponent<CapsuleCollider>().radius = 3;
			enemy.AddComponent<EnemyHealth>();
			enemy.AddComponent<Animator>();
			enemy.AddComponent<LineRenderer>().enabled = false;
			enemy.AddComponent<AudioSource>();
			// Only tanks get a NavMeshAgent and the enemyNavMesh that aims it at Player; posts get
			// neither.
			if (isTank)
			{
				enemy.AddComponent<NavMeshAgent>();
				enemy.AddComponent<enemyNavMesh>();
			}
			EnemyTendency alert = enemy.AddComponent<EnemyTendency>();
			alert.ShakeCamera_ = shake;
			// Starts disabled, so the frame loop runs none of EnemyTendency's methods until
			// something enables it.
			alert.enabled = false;
			// The radar tracks all 27 enemies, Env1..18 first and then Post1..9.
			tracked.Add(enemy);
		}

		GameObject radarObject = Obj("Radar", player.transform);
		Radar radar = radarObject.AddComponent<Radar>();
		radar.trackedObjects = tracked.ToArray();
		radar.RadarPrefeb = Obj("RadarMarker", prefabs.transform);
		radar.switchdistance = 30;
		radar.helptransform = Obj("RadarHelp", radarObject.transform).transform;
		Obj("RadarSweep", radarObject.transform).AddComponent<RadarRotation>();

		loader.enemyParant = enemies;
		loader.maincam4sky = cam;
		loader.Player_Trans = player.transform;
		loader.skyDawnDusk = new Material { name = "skyDawnDusk" };
		loader.skyOvercast = new Material { name = "skyOvercast" };
		loader.skySunny1 = new Material { name = "skySunny1" };
		loader.skySunny2 = new Material { name = "skySunny2" };
		loader.skySunny3 = new Material { name = "skySunny3" };
	}
}
