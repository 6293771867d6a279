/*
 * xUnit tests that play the game's scenes with no device: each starts with Launch, then moves time
 * on with Game.Wait, presses buttons with Game.Command and reads objects, statics and the saved
 * PlayerPrefs.txt. The scripts keep their state in statics and in that file, so Launch must run
 * first to reset them, and tests that change other statics put them back or clear them themselves.
 * Several checks trace figures through the game, such as the crosshair's placement, the radar's
 * sweep rate and each level's best time.
 */
using System.IO;
using System.Linq;
using com.gcm.createmyentry;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics and PlayerPrefs.txt, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, then the rules they rest on; each plays the example's scenes.</summary>
public class GameTests
{
	/// <summary>Starts the game anew: a first run, or with only the current level saved.</summary>
	static void Launch(int level = 0)
	{
		// Clearing and saving before Game.Start leaves PlayerPrefs.txt with no saved settings
		// except, when level > 0, the current level, so start-up sees a first run or a run resumed
		// at that level.
		PlayerPrefs.DeleteAll();
		if (level > 0)
			PlayerPrefs.SetInt(PPs.PPCURR_LEVEL, level);
		PlayerPrefs.Save();
		// These statics outlive a test, so values left by an earlier one (wear, a pause, muted
		// music, no video, no network) are put back here.
		TankUpgrade.TankDamage = 0;
		Time.timeScale = 1;
		GampPlayLoader.isbgmscPlay = true;
		Advertisement.videoReady = true;
		ServerUtilities.networkAvailable = true;
		Game.Start();
	}

	/// <summary>
	/// FindAny also returns inactive objects, which the asserts on activeSelf being false need;
	/// GameObject.Find is used only for objects that are active.
	/// </summary>
	static GameObject Find(string name) => Engine.FindAny(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();

	static void EndRound()
	{
		GameOver.PlayerHealth_ = 0;
		// Health 0 ends the round, and the 1.2 s wait lets the delayed game-over panel come up
		// before the next step.
		Game.Wait(1.2f);
	}

	[Fact]
	public void FirstRunWritesTheDefaultSettings()
	{
		Launch();
		string saved = File.ReadAllText("PlayerPrefs.txt");
		Assert.Contains(PPs.PPAUDIO_TOGGLE + "=1", saved);
		Assert.Contains(PPs.PPCURR_LEVEL + "=1", saved);
		Assert.Contains(PPs.PPMAX_LEVEL + "=1", saved);
		Assert.Contains(PPs.PPINPUT_TOGGLE + "=0", saved);
		Assert.Contains(PPs.PPSHSCORECMN + "=1", saved);
		// Nine best-time entries, one per level, each starting at 9999, so any real finishing time
		// beats it.
		Assert.Contains(PPs.PPXHIGHSCORE_ARRAY + "=" + string.Join(",", Enumerable.Repeat(9999, 9)), saved);
		// Index 8 is the ninth level's row in each zero-based table.
		Assert.Equal(400, GameLoader.LevelFinishTime[8]);
		Assert.Equal(17, GameLoader.LevelFinishNeedShoot[8]);
		Assert.Equal(30, GameLoader.LevelPlayerHealth[8]);
	}

	[Fact]
	public void LaterRunKeepsSavedSettingsAndAudioZeroMutes()
	{
		Launch();
		PlayerPrefs.SetInt(PPs.PPAUDIO_TOGGLE, 0);
		PlayerPrefs.SetInt(PPs.PPCURR_LEVEL, 3);
		PlayerPrefs.Save();
		// A second Start without Launch reads the file just saved, so it takes the later-run path
		// with audio off and level 3.
		Game.Start();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(3, GameLoader.CurrentLevel);
		Assert.Equal(9, GameLoader.highscoreArray.Length);
		Assert.False(Find("btntogglebgmusic").activeSelf);
		// AudioListener.volume is static and Launch does not reset it, so it is restored here for
		// later tests.
		AudioListener.volume = 1;
	}

	[Fact]
	public void LevelStartLaysOutTheLevel()
	{
		Launch(2);
		Assert.Equal("(-165.0, 4.0, 225.0)", Find("Player").transform.position.ToString());
		Assert.True(Find("Enemy_Env5").activeSelf);
		Assert.True(Find("Enemy_Post3").activeSelf);
		Assert.False(Find("Enemy_Env2").activeSelf);
		Assert.Equal(1.3f, PlayerTendency.Time_EnemyTakeShootPos);
		Assert.Equal(6f, EnemyTendency.Time_EnemyStartShoot);
		Assert.Equal("skySunny2", Get<Skybox>("Main Camera").material.name);
		// Fog colours are 0..1 floats, so a blue of 112 is compared as 112/255, about 0.439, to
		// three decimals.
		Assert.Equal(112 / 255f, RenderSettings.fogColor.b, 3);
		// The second word is the progress, 100 being a completed achievement.
		Assert.Equal("YOUR_ACHIEVEMENT_ID_WAR_BEGINNER 100", PlayGamesPlatform.reports.Last());
		Assert.True(Find("btntogglebgmusic").activeSelf);
		// Precision 0 compares after rounding, so a clock anywhere from 249.5 up to 250.5 passes.
		Assert.Equal(250, Get<GameOver>("PlayerTank").tmr, 0);
	}

	[Fact]
	public void AdsComeAtMostThreeStartsApartAndTakeTurns()
	{
		Launch(1);
		Advertisement.shown.Clear();
		for (int start = 1; start <= 9; start++)
		{
			Get<GampPlayLoader>("GameManager").setAllNewStart();
			// Integer division gives the number of ads due: after start 3 at least one, after 6 at
			// least two, after 9 at least three.
			if (start % 3 == 0)
				Assert.True(Advertisement.shown.Count >= start / 3);
		}
		// Consecutive ads must be of different kinds.
		for (int i = 1; i < Advertisement.shown.Count; i++)
			Assert.NotEqual(Advertisement.shown[i - 1], Advertisement.shown[i]);
	}

	[Fact]
	public void LevelsOutsideOneToNineEnableNoEnemy()
	{
		Launch(1);
		EndRound();
		// Level 10 is past the nine rows of level data, and the restart must leave every enemy
		// group off.
		GameLoader.CurrentLevel = 10;
		Game.Command("restart");
		Transform enemies = Find("Enemies").transform;
		for (int i = 0; i < enemies.childCount; i++)
			Assert.False(enemies.GetChild(i).gameObject.activeSelf);
	}

	[Fact]
	public void RoundClockAlarmAndTimeUp()
	{
		Launch(1);
		GameOver over = Get<GameOver>("PlayerTank");
		Assert.InRange(over.tmr, 199.9f, 199.99f);
		// Running 0.6 s from 19.5 takes the clock to 18.9, and the alarm must be on by then.
		over.tmr = 19.5f;
		Game.Wait(0.6f);
		Assert.True(over.timeupsound.isPlaying);
		Game.Command("alarm");
		Assert.False(over.timeupsound.isPlaying);
		Assert.False(Find("btnOffAlarm").activeSelf);
		// The clock passes zero halfway through the 1 s wait; the HUD is hidden at once, but the
		// panel only comes up within the following 0.6 s.
		over.tmr = 0.5f;
		Game.Wait(1);
		Assert.Equal("Time UP", GameOver.strReason4GameOver);
		Assert.False(Find("Canvas").activeSelf);
		Assert.False(Find("panelGameOver").activeSelf);
		Game.Wait(0.6f);
		Assert.True(Find("panelGameOver").activeSelf);
	}

	[Fact]
	public void LevelFinishSavesTheBestTimeAndReportsLevelFive()
	{
		Launch(5);
		Game.Wait(2);
		// Ten kills with two seconds used must finish level 5.
		ScoreCollectin.score = 10;
		Game.Wait(0.1f);
		Assert.True(GameOver.isLevelFinish);
		Assert.Equal(2, GameOver.usedTime);
		// Index 4 is level 5; the 9999 placeholder gives way to the used time of 2.
		Assert.Equal(2, PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY)[4]);
		// The leaderboard receives 2000 for a used time of 2.
		Assert.Equal("YOUR_LEADERBOARD_ID_LEVEL5 2000", PlayGamesPlatform.reports.Last());
	}

	[Fact]
	public void WorseTimeDoesNotReplaceTheBest()
	{
		Launch(1);
		Game.Wait(1);
		ScoreCollectin.score = 5;
		Game.Wait(0.1f);
		Get<GampPlayLoader>("GameManager").setAllNewStart();
		// With the level-1 clock starting near 200, setting it to 100 makes the next finish count
		// 100 used; that is worse than the saved 1, so entry 0 keeps 1.
		Get<GameOver>("PlayerTank").tmr = 100;
		Game.Wait(0.1f);
		Assert.Equal(100, GameOver.usedTime);
		Assert.Equal(1, PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY)[0]);
	}

	[Fact]
	public void PlayerDiesByHealthOrByAnEnemyCrushingTheTank()
	{
		Launch(1);
		GameOver.PlayerHealth_ = 0;
		Game.Wait(0.1f);
		Assert.Equal("Player HealthOver", GameOver.strReason4GameOver);
		Launch(1);
		// Left alone for 12 s at 3.5 units a second, an enemy tank reaches the player and ends the
		// round with that reason, two dots included.
		Game.Wait(12);
		Assert.Equal("Enemy Crushed..", GameOver.strReason4GameOver);
		Assert.True(Find("bloodPick").activeSelf);
		Assert.True(Find("ShakeCamera").activeSelf);
	}

	[Fact]
	public void FiringHitsWhatTheTankFacesAndReloads()
	{
		Launch(1);
		Game.Command("aim EnemyTp1");
		GameObject enemy = GameObject.Find("EnemyTp1");
		Game.Command("fire");
		Assert.Equal(1, ScoreCollectin.score);
		Assert.Equal("Enemydeadbody", enemy.tag);
		Assert.False(enemy.transform.parent.gameObject.activeSelf);
		Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
		// Bullet icons count down from missile5, so the first shot hides the fifth.
		Assert.False(Get<Image>("missile5").enabled);
		Game.Command("aim Stone");
		Game.Command("fire");
		Assert.Null(Find("Stone"));
		Game.Command("aim Tent");
		Game.Command("fire");
		// Shooting the tent removes TentSite, not only the object that was hit.
		Assert.Null(Find("TentSite"));
		Game.Command("aim FloorPatch");
		Game.Command("fire");
		Assert.NotNull(GameObject.Find("Prtcl_FloorBlast(Clone)"));
		// This is the fifth shot (enemy, stone, tent, floor, this), which empties the five-round
		// magazine and disables the fire button until the reload.
		Game.Command("fire");
		Assert.False(Get<Button>("btnFire").interactable);
		float wear = TankUpgrade.TankDamage;
		Game.Wait(4.2f);
		Assert.True(Get<Button>("btnFire").interactable);
		Assert.True(Get<Image>("missile1").enabled);
		Assert.Equal(5, PlayerTendency.playerBulletCount);
		// Firing and reloading wear the tank by between 0.3 and 0.6 over this sequence.
		Assert.InRange(TankUpgrade.TankDamage - wear, 0.3f, 0.6f);
		Assert.False(Find("btnUpgrade").activeSelf);
		TankUpgrade.TankDamage = TankUpgrade.TankMaxDamage;
		Game.Wait(0.1f);
		Assert.True(Find("btnUpgrade").activeSelf);
	}

	[Fact]
	public void ReloadDelayGrowsWithWear()
	{
		Launch(1);
		// With wear at 4 the reload takes longer than 4.2 s but ends within 6.2 s.
		TankUpgrade.TankDamage = 4;
		for (int shot = 0; shot < 5; shot++)
			Game.Command("fire");
		Game.Wait(4.2f);
		Assert.False(Get<Button>("btnFire").interactable);
		Game.Wait(2);
		Assert.True(Get<Button>("btnFire").interactable);
	}

	[Fact]
	public void DeadEnemyLeavesTheCrosshairAndShotChecks()
	{
		Launch(1);
		Game.Command("aim EnemyTp1");
		GameObject enemy = GameObject.Find("EnemyTp1");
		Game.Command("fire");
		Get<GampPlayLoader>("GameManager").setAllNewStart();
		Assert.True(enemy.activeInHierarchy);
		// Facing a live enemy for 2 s switches on its shooting, as the next test shows; here the
		// revived body must stay off, and the extra shot must add no kill.
		Find("Player").transform.LookAt(enemy.transform);
		Game.Wait(2);
		Assert.False(enemy.GetComponent<EnemyTendency>().enabled);
		Game.Command("fire");
		Assert.Equal(1, ScoreCollectin.score);
	}

	[Fact]
	public void HiddenOrDisabledButtonDoesNothing()
	{
		Launch(1);
		// Six presses with five rounds: the sixth finds the button disabled and does nothing.
		for (int shot = 0; shot < 6; shot++)
			Game.Command("fire");
		Assert.Equal(0, PlayerTendency.playerBulletCount);
		EndRound();
		// After the round ends the fire button is hidden, and Command reports that instead of
		// pressing it.
		Assert.StartsWith("fire: the button is not there", Game.Command("fire"));
	}

	[Fact]
	public void EnemyHeldUnderTheCrosshairShootsThenGoesBackToNavigation()
	{
		Launch(1);
		Game.Command("aim EnemyTp1");
		GameObject enemy = GameObject.Find("EnemyTp1");
		// Two seconds under the crosshair switch the enemy from navigating to shooting.
		Game.Wait(2);
		Assert.True(enemy.GetComponent<EnemyTendency>().enabled);
		Assert.False(enemy.GetComponent<enemyNavMesh>().enabled);
		Game.Wait(2);
		// The next two seconds of fire must cost the player one or two points of health.
		Assert.InRange(GameOver.PlayerHealth_, 18, 19);
		Assert.True(Find("enemyShootToPlayer").GetComponent<AudioSource>().isPlaying);
		// Moving the crosshair off it for 2 s hands it back to navigation.
		Game.Command("aim Stone");
		Game.Wait(2);
		Assert.False(enemy.GetComponent<EnemyTendency>().enabled);
		Assert.True(enemy.GetComponent<enemyNavMesh>().enabled);
		Assert.True(enemy.GetComponent<NavMeshAgent>().enabled);
	}

	[Fact]
	public void TanksDriveTowardThePlayer()
	{
		Launch(1);
		GameObject enemy = GameObject.Find("EnemyTp1");
		Transform player = Find("Player").transform;
		float before = Vector3.Distance(enemy.transform.position, player.position);
		Game.Wait(1);
		// The agent's default speed of 3.5 over 1 s closes 3.5 units, checked to one decimal.
		Assert.Equal(before - 3.5f, Vector3.Distance(enemy.transform.position, player.position), 1);
	}

	[Fact]
	public void EnemyHealthBarStartsAtTheEnemysMaximum()
	{
		Launch(1);
		GameObject group = Find("Enemy_Env9");
		// The maximum is set before the group is activated, so the bar reads 3 when it is set up.
		group.transform.GetChild(0).GetComponent<EnemyHealth>().EnemyMaxHealth = 3;
		group.SetActive(true);
		Game.Wait(0.1f);
		Slider bar = group.transform.GetChild(0).Find("EnemyHealthCanv").Find("Slider").GetComponent<Slider>();
		Assert.Equal(3, bar.maxValue);
		Assert.Equal(3, bar.value);
	}

	[Fact]
	public void ScoreTextShowsKillsOverNeeded()
	{
		Launch(4);
		ScoreCollectin.score = 3;
		Game.Wait(0.1f);
		// Level 4 needs 8 kills, so 3 kills show as 3/8.
		Assert.Equal("3/8", Get<Text>("txtscore").text);
	}

	[Fact]
	public void RadarMarksActiveEnemiesAndSweeps()
	{
		Launch(1);
		Game.Wait(2.2f);
		Transform enemies = Find("Enemies").transform;
		Assert.Equal(10, Enumerable.Range(0, enemies.childCount).Sum(i => enemies.GetChild(i).GetChild(0).childCount - 2));
		Transform enemy = GameObject.Find("EnemyTp1").transform, radar = Find("Radar").transform;
		// Each enemy's radar marker sits 30 units from the radar.
		Assert.Equal(30, Vector3.Distance(enemy.GetChild(3).position, radar.position), 1);
		Assert.Equal(LayerMask.NameToLayer("radarlayer"), enemy.GetChild(3).gameObject.layer);
		Assert.Equal(LayerMask.NameToLayer("invisiable"), enemy.GetChild(2).gameObject.layer);
		Quaternion before = Find("RadarSweep").transform.localRotation;
		Game.Wait(1);
		Quaternion after = Find("RadarSweep").transform.localRotation;
		float dot = before.x * after.x + before.y * after.y + before.z * after.z + before.w * after.w;
		// The rotation angle between the two quaternions is 2·acos(|dot|), turned into degrees; 20
		// after 1 s is a sweep of 20 degrees a second.
		Assert.Equal(20, 2 * System.Math.Acos(System.Math.Min(1, System.Math.Abs(dot))) * 180 / System.Math.PI, 0);
	}

	[Fact]
	public void CrosshairDrawnAtTheCentreExceptWhilePaused()
	{
		Launch(1);
		// Single means one crosshair is drawn in the last frame, so the record is cleared each
		// frame.
		Rect drawn = GUI.drawn.Single().rect;
		// The 512-pixel texture is drawn at a scale of 0.085, making it 43.52 wide; centring it on
		// 1280×720 gives x = 618.24 and y = 338.24.
		Assert.Equal((1280 - 512 * 0.085f) / 2, drawn.x, 2);
		Assert.Equal((720 - 512 * 0.085f) / 2, drawn.y, 2);
		Assert.Equal(512 * 0.085f, drawn.width, 2);
		Time.timeScale = 0;
		Game.Wait(0.1f);
		// While time is stopped the crosshair is not drawn at all.
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void EffectsAreRemovedAfterTheirLifeTime()
	{
		Launch(1);
		Game.Command("aim EnemyPost");
		Game.Command("fire");
		Assert.NotNull(GameObject.Find("Prtcl_PlayerBarrel(Clone)"));
		Game.Wait(1.1f);
		Assert.Null(GameObject.Find("Prtcl_PlayerBarrel(Clone)"));
		// The smoke loops at first, stops looping about a second later, and is destroyed within
		// three more seconds.
		Assert.True(Get<ParticleSystem>("Prtcl_Smoke(Clone)").loop);
		Game.Wait(1);
		Assert.False(Get<ParticleSystem>("Prtcl_Smoke(Clone)").loop);
		Game.Wait(3);
		Assert.Null(GameObject.Find("Prtcl_Smoke(Clone)"));
	}

	[Fact]
	public void InstallEntryIsSentOnceOnFirstLaunch()
	{
		// The registered list is static, so it is cleared to count only this launch's entries.
		ServerUtilities.registered.Clear();
		Launch();
		Assert.Equal(new[] { PPs.GAMENAME }, ServerUtilities.registered);
		Assert.Equal(1, PlayerPrefs.GetInt(PPs.PPINSTALLCOUNT));
		// A second start on the same saved settings must not register again.
		Game.Start();
		Assert.Single(ServerUtilities.registered);
	}

	[Fact]
	public void NoNetworkLeavesTheInstallFlagZero()
	{
		ServerUtilities.registered.Clear();
		PlayerPrefs.DeleteAll();
		ServerUtilities.networkAvailable = false;
		Game.Start();
		// Network is restored before the asserts, so a failed assert cannot leave it off for other
		// tests.
		ServerUtilities.networkAvailable = true;
		Assert.Empty(ServerUtilities.registered);
		Assert.True(PlayerPrefs.HasKey(PPs.PPINSTALLCOUNT));
		Assert.Equal(0, PlayerPrefs.GetInt(PPs.PPINSTALLCOUNT));
	}

	[Fact]
	public void PlayGamesSignsInAtStartAndLogsOut()
	{
		Launch();
		Assert.True(Social.localUser.authenticated);
		// Scene 0 is the menu, where the logout button is.
		SceneManager.LoadScene(0);
		Game.Wait(0.1f);
		Game.Command("logout");
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void UpgradeButtonOpensTheVideoOptionAndShowsAVideo()
	{
		Launch(1);
		TankUpgrade.TankDamage = TankUpgrade.TankMaxDamage;
		Game.Wait(0.1f);
		Game.Command("upgrade");
		Assert.True(Find("panelVidOption").activeSelf);
		Advertisement.shown.Clear();
		Game.Command("video");
		Assert.Equal(new[] { "video" }, Advertisement.shown);
		// With no video ready, pressing video again shows nothing more.
		Advertisement.videoReady = false;
		Game.Command("video");
		Assert.Single(Advertisement.shown);
	}

	[Fact]
	public void MenuButtonLoadsSceneZero()
	{
		Launch(1);
		EndRound();
		Game.Command("menu");
		// The game scene's objects are gone, and the menu's GameLoader runs.
		Assert.Null(Find("PlayerTank"));
		Assert.True(Get<GameLoader>("GameManager").enabled);
	}

	[Fact]
	public void MusicButtonTurnsTheBackgroundMusicOnAndOff()
	{
		Launch(1);
		AudioSource music = Get<AudioSource>("btntogglebgmusic");
		Assert.True(music.isPlaying);
		Game.Command("music");
		Assert.False(music.isPlaying);
		Game.Command("music");
		Assert.True(music.isPlaying);
	}
}
