/*
 * Sets up a level each time the gameplay scene starts. Start reads the level's time limit from
 * GameLoader, then setAllNewStart does a shared reset: it moves the ad rotation forward, clears
 * the GameOver flags, gives the timer to the player tank, restores Time.timeScale, loads the level
 * and sets the music button. LoadCurrentLevel turns off every enemy group under enemyParant. The
 * matching AssigneLevel method then turns its own groups back on and sets the spawn point, the
 * difficulty statics, the skybox and the fog. The static ad counters keep their values across
 * scene reloads, so ad pacing carries on from one level start to the next.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Runtime;



public class GampPlayLoader : MonoBehaviour
{
    /// <summary>
    /// Time limit for the current level. Start copies it from GameLoader.LevelFinishTime, and
    /// setAllNewStart passes it to the tank's GameOver.tmr.
    /// </summary>
    public static float timer;


    public static float MaxDimondGenArea;

    public static int totalPickupInLevel;
    private Vector3 Ter_Size;
    private Transform GoldsMain = null;

    /// <summary>
    /// Ad pacing state. incrementShowAds counts level starts since the last ad, and AdMgmnt
    /// compares it with a random draw between min1 and max1. Because it is static, it survives
    /// scene reloads.
    /// </summary>
    private static int min1 = 1, max1 = 3,  incrementShowAds = 0;
    /// <summary>
    /// Parent whose direct children are the enemy groups, named Enemy_EnvN and Enemy_PostN. All of
    /// them are switched off before a level switches on its own subset.
    /// </summary>
    public GameObject enemyParant;
    /// <summary>
    /// Raised once in every Start and never reset here, so it counts level starts over the whole
    /// session.
    /// </summary>
    public static int vidAdIncrement= 0;
    /// <summary>
    /// Picks the ad type for the next show: 1 means the Admob_scripts interstitial and 2 means the
    /// Unity video ad. AdMgmnt flips it after each show.
    /// </summary>
    private static int isAdsTurn = 1;
    public static bool isbgmscPlay = true;      

    /// <summary>
    /// Camera whose Skybox component receives each level's sky material.
    /// </summary>
    public GameObject maincam4sky;

    public Material skyDawnDusk, skyOvercast, skySunny1, skySunny2, skySunny3;

    public GameObject gunobj,handobj;
    public Texture guntxr1, guntxr2, guntxr3;
    public Texture handtxr1, handtxr2, handtxr3;

    /// <summary>
    /// Player root that each AssigneLevel method moves to that level's spawn point.
    /// </summary>
    public Transform Player_Trans;
    private float testtime;

    void Start()
    {
        vidAdIncrement++;
        // CurrentLevel is 1-based, so level 3 reads index 2. The timer must be set before
        // setAllNewStart, which copies it into the tank's GameOver component.
        timer = GameLoader.LevelFinishTime[GameLoader.CurrentLevel - 1];
       
        setAllNewStart();
    }

    void AdMgmnt()
    {
        incrementShowAds++;
        // Random.Range with int bounds excludes the upper bound, so the draw is 1 or 2. An ad
        // shows when the counter equals the draw, and the check against max1 caps the wait at 3
        // starts. For example, counter 1 with draw 2 shows nothing, counter 2 with draw 1 shows
        // nothing, and counter 3 shows an ad whatever the draw.
        int genRandForAds = UnityEngine.Random.Range(min1, max1);

        if(incrementShowAds == genRandForAds || incrementShowAds == max1){

            // Each show flips isAdsTurn, so the ads run interstitial, then video, then
            // interstitial again.
            if(isAdsTurn == 1){
                Debug.Log("SHOW ADMOB ADS");
                isAdsTurn = 2;
                // Needs an active scene object named Admob_AlbeTia that carries an Admob_scripts
                // component, because GameObject.Find only searches active objects.
                GameObject.Find("Admob_AlbeTia").GetComponent<Admob_scripts>().ShowInterstitial();
            }
            else if(isAdsTurn ==2){
                Debug.Log("SHOW Vid ADS");
                isAdsTurn = 1;
                ShowUnityVidAd();
            }
            

            // Set back to 0 after a show, so the next wait starts again from the first level
            // start.
            incrementShowAds = 0;
            print("Shown.. "+ incrementShowAds);
        }

    }

    public void ShowUnityVidAd()
    {
        // The video plays only if the "video" placement is ready. Otherwise nothing is shown, but
        // the turn is still used up because AdMgmnt has already flipped isAdsTurn.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    void setBgMusic()
    {
        // A stored value of 1 shows the music button and lets bgMusicBackG apply its toggle state.
        // Any other value hides the button, including the 0 that PlayerPrefs returns for a key
        // that was never saved.
        if(PlayerPrefs.GetInt(PPs.PPAUDIO_TOGGLE)==1){
            // Expects the path CanvasInput, then its first child, then imgscore, then
            // btntogglebgmusic. FindChild looks up a direct child by name.
            GameObject.Find("CanvasInput").transform.GetChild(0).FindChild("imgscore").FindChild("btntogglebgmusic").gameObject.SetActive(true);
            GameObject.Find("CanvasInput").transform.GetChild(0).FindChild("imgscore").FindChild("btntogglebgmusic").GetComponent<bgMusicBackG>().setbgMusicTogglr();                
        }
      else{
            GameObject.Find("CanvasInput").transform.GetChild(0).FindChild("imgscore").FindChild("btntogglebgmusic").gameObject.SetActive(false);               
        }
    }


    public void setAllNewStart()
    {
        // This runs on every level start, so every call moves the ad counter forward.
        AdMgmnt();

        // These are static flags on GameOver, so they keep values from the previous run unless
        // they are cleared here.
        GameOver.isGameOver = false; 
        GameOver.isLevelFinish = false;    
        // The tank is found at Player, then its second child, then PlayerTank.
        GameObject.Find("Player").transform.GetChild(1).FindChild("PlayerTank").GetComponent<GameOver>().tmr = timer;        
        GameObject.Find("Player").transform.GetChild(1).FindChild("PlayerTank").GetComponent<CapsuleCollider>().enabled = true;

        // Time.timeScale is global and persists across scene loads, so it is set back to normal
        // speed here.
        Time.timeScale = 1f;
        
        LoadCurrentLevel(GameLoader.CurrentLevel);
        setSensorOrSteer();
        setBgMusic();
      
    }

    void LoadCurrentLevel(int currLevel)
    {
        // The AssigneLevel methods only switch groups on. Without this clear, groups still active
        // from an earlier setup would stay in play.
        DisableAllEnemies(enemyParant);
        // Expects an active object named LevelN with a child LN, for example Level3 and L3.
        // Transform.Find also finds the child when it is inactive.
        GameObject.Find("Level" + currLevel).transform.Find("L" + currLevel).gameObject.SetActive(true);

        switch (currLevel)
        {
            case 1: AssigneLevel1(); break;
            case 2: AssigneLevel2(); break;
            case 3: AssigneLevel3(); break;
            case 4: AssigneLevel4(); break;
            case 5: AssigneLevel5(); break;
            case 6: AssigneLevel6(); break;
            case 7: AssigneLevel7(); break;
            case 8: AssigneLevel8(); break;
            case 9: AssigneLevel9(); break;
            // A level outside 1 to 9 only logs a message. All enemies stay off, and no spawn
            // point, difficulty, sky or fog is applied.
            default: print("Default Executed in switch - case...."); break;
        }
    }

    void AchievementUnlock_halfDone()
    {
        // Signs in the local user, then reports 100 percent progress, which unlocks the
        // achievement. The callback that receives the report result does nothing with it.
        Social.localUser.Authenticate((bool auth_success) =>
        {
            if (auth_success)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_HALF_DONE", 100, (bool success) =>
                {

                });
            }
        });
    }
    void AchievementUnlock_warbeginner()
    {
        Social.localUser.Authenticate((bool auth_success) =>
        {
            if (auth_success)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_WAR_BEGINNER", 100, (bool success) =>
                {

                });
            }
        });
    }
    void AchievementUnlock_fullFinished()
    {
        Social.localUser.Authenticate((bool auth_success) =>
        {
            if (auth_success)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FULL_FINISHED", 100, (bool success) =>
                {

                });
            }
        });
    }

    /// <summary>
    /// Only direct children are switched off. Their descendants are hidden along with them but keep
    /// their own active flags.
    /// </summary>
    private void DisableAllEnemies(GameObject parent)
    {

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes four static tuning values on PlayerTendency and EnemyTendency. Every AssigneLevel
    /// method calls this, so no level keeps the previous level's values. Level 1 passes 1.5, 7 and
    /// a range of -20 to 20, while levels 8 and 9 pass 1, 2 and -7 to 7.
    /// </summary>
    private void difficultySet(float time_EnemyTakeShootPos, float time_EnemyStartShoot,float bulletRoundFigMin1,float bulletRoundFigMax1)
    {

        PlayerTendency.Time_EnemyTakeShootPos = time_EnemyTakeShootPos;
        EnemyTendency.Time_EnemyStartShoot = time_EnemyStartShoot;
        EnemyTendency.bulletRoundFigMin = bulletRoundFigMin1;
        EnemyTendency.bulletRoundFigMax = bulletRoundFigMax1;
    }

    public void AssigneLevel1()
    {
        
        // Every level method follows the same steps: spawn position, a named subset of enemy
        // groups, difficulty, skybox and fog. The names must match children of enemyParant
        // exactly.
        Player_Trans.position = new Vector3(-400f, 4f, 300f);
        enemyParant.transform.FindChild("Enemy_Env1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env3").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post1").gameObject.SetActive(true);
        difficultySet(1.5f, 7f, -20, 20);
        maincam4sky.GetComponent<Skybox>().material = skyDawnDusk;
        // Color32 takes byte channels from 0 to 255, and an alpha of 255 makes the fog colour
        // fully opaque.
        RenderSettings.fogColor = new Color32(76, 67, 64, 255);

    }

    public void AssigneLevel2()
    {
        difficultySet(1.3f, 6f, -20, 20);
        Player_Trans.position = new Vector3(-165f, 4f, 225f);
        enemyParant.transform.FindChild("Enemy_Env1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post3").gameObject.SetActive(true);
        maincam4sky.GetComponent<Skybox>().material = skySunny2;
        RenderSettings.fogColor = new Color32(76, 97, 112, 255);
        // The war-beginner achievement is reported each time level 2 is loaded, not only the first
        // time.
        AchievementUnlock_warbeginner();
    }

    public void AssigneLevel3()
    {
        
        Player_Trans.position = new Vector3(170f, 4f, 230f);
        enemyParant.transform.FindChild("Enemy_Env5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env7").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env8").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env9").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post3").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post4").gameObject.SetActive(true);
        difficultySet(1f, 6f, -20, 20);
        maincam4sky.GetComponent<Skybox>().material = skySunny3;
        RenderSettings.fogColor = new Color32(157, 181, 190, 255);
    }

    public void AssigneLevel4()
    {
        
        Player_Trans.position = new Vector3(-350f, 4f, -280f);
        enemyParant.transform.FindChild("Enemy_Env10").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env11").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env12").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env13").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env14").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post7").gameObject.SetActive(true);
        difficultySet(1f, 5f, -17, 17);
        maincam4sky.GetComponent<Skybox>().material = skySunny3;
        RenderSettings.fogColor = new Color32(221, 247, 254, 255);
    }

    public void AssigneLevel5()
    {
        
        Player_Trans.position = new Vector3(-50f, 4f, -250f);
        enemyParant.transform.FindChild("Enemy_Env11").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env13").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env14").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env15").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env16").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env17").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post8").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post9").gameObject.SetActive(true);
         difficultySet(1.3f, 7f, -16, 16);
         maincam4sky.GetComponent<Skybox>().material = skyOvercast;
         RenderSettings.fogColor = new Color32(58, 70, 80, 255);
         // The half-done progress is reported when level 5 is loaded.
         AchievementUnlock_halfDone();
    }

    public void AssigneLevel6()
    {
       
        Player_Trans.position = new Vector3(200f, 4f, -250f);
        enemyParant.transform.FindChild("Enemy_Env13").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env14").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env15").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env16").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env17").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env18").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post8").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post9").gameObject.SetActive(true);
        difficultySet(1,6, -15, 15);
        maincam4sky.GetComponent<Skybox>().material = skySunny1;
        RenderSettings.fogColor = new Color32(215, 215, 190, 255);
    }

    public void AssigneLevel7()
    {
        
        Player_Trans.position = new Vector3(-100f, 4f, 100f);
        enemyParant.transform.FindChild("Enemy_Env1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env9").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env17").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post3").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post5").gameObject.SetActive(true);
        maincam4sky.GetComponent<Skybox>().material = skySunny1;
        RenderSettings.fogColor = new Color32(150, 151, 151, 255);
        difficultySet(1f, 2f, -8, 8);
    }

    public void AssigneLevel8()
    {
       
        // Uses the same spawn point as level 7.
        Player_Trans.position = new Vector3(-100f, 4f, 100f);
        enemyParant.transform.FindChild("Enemy_Env4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env5").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env10").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env11").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env12").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env13").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env15").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env17").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env18").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post7").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post8").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post9").gameObject.SetActive(true);
        difficultySet(1f, 2f, -7, 7);
        maincam4sky.GetComponent<Skybox>().material = skyOvercast;
        RenderSettings.fogColor = new Color32(58, 70, 80, 255);
    }

    public void AssigneLevel9()
    {
       
        Player_Trans.position = new Vector3(-100f, 4f, -80f);
        enemyParant.transform.FindChild("Enemy_Env1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env3").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env8").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env10").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env12").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env13").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env16").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env17").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Env18").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post1").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post2").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post3").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post4").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post6").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post7").gameObject.SetActive(true);
        enemyParant.transform.FindChild("Enemy_Post9").gameObject.SetActive(true);
        difficultySet(1f, 2f, -7, 7);
        maincam4sky.GetComponent<Skybox>().material = skyOvercast;
        RenderSettings.fogColor = new Color32(58, 70, 80, 255);
        // Level 9 is the last level, since PPs.TOTAL_LEVEL is 9. Loading it reports the
        // full-finished achievement before the level is played.
        AchievementUnlock_fullFinished(); 
    }

    private void setSensorOrSteer()
    {
    }
}
