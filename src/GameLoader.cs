/*
 * Reads or seeds saved preferences at startup (audio volume, current and highest level, input and
 * camera settings, per-level best times) and fills the static per-level tables for time limit,
 * kills needed and starting health. Start runs the steps in a fixed order: the level numbers are
 * read first, then the three tables are allocated and filled, and the best-time array comes last.
 * Each preference method writes its default only when the key is absent and saves at once, so
 * later launches keep the stored value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Runs at startup and fills the static level tables that GameOver reads. GameOver indexes them
/// with CurrentLevel - 1, so levels are numbered from 1.
/// </summary>
public class GameLoader : MonoBehaviour
{
	/// <summary>
	/// Read from PPCURR_LEVEL, or seeded to 1 when the key is absent; Start never changes a stored
	/// value.
	/// </summary>
	public static int CurrentLevel;
	public static int MaxLevel;

		
	public static int[] LevelFinishNeedShoot;
	public static  int[] LevelFinishTime;
	public static  float timer;
	public static int[] LevelPlayerHealth;
	/// <summary>
	/// Best time per level in seconds, where lower is better; 9999 means no finish has been
	/// recorded for that level.
	/// </summary>
	public static int[] highscoreArray;

	void Start () 
	{
		ExecuteFirstTimeForHighScore();
		AssignAudioSettings();
		setGet_CurrentLevel ();
		setGet_MaxLevel ();
		// Sized by PPs.TOTAL_LEVEL but filled at indices 0 to 8, so TOTAL_LEVEL must be at least
		// 9. These must be created before AssignLevelFinishTime runs.
		LevelFinishNeedShoot = new int[PPs.TOTAL_LEVEL];
		LevelFinishTime = new int[PPs.TOTAL_LEVEL];
		LevelPlayerHealth = new int[PPs.TOTAL_LEVEL];
		AssignLevelFinishTime ();
		AssignInputSettings();
		AssignCameraTogg();

        AssignLevelsHighScoreArray();
    }
    void AssignLevelsHighScoreArray()
    {
        if (!PlayerPrefs.HasKey(PPs.PPIS_HIGHSCORE_ARRAY_ASSIGNED))
        {
            // This branch runs only while the flag key is absent: the array gets TOTAL_LEVEL
            // entries and the flag is then set to 1 so later launches take the else branch.
            highscoreArray = new int[PPs.TOTAL_LEVEL];
            //Initially assigning to Ultamate high score 9999sec 
            for (int i = 0; i < PPs.TOTAL_LEVEL; i++)
                highscoreArray[i] = 9999;
            PlayerPrefsX.SetIntArray(PPs.PPXHIGHSCORE_ARRAY, highscoreArray);
            PlayerPrefs.SetInt(PPs.PPIS_HIGHSCORE_ARRAY_ASSIGNED, 1);
            print(PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY) + " From first time PPX : " + highscoreArray.Length);
            PlayerPrefs.Save();
        }
        else
        {
            // The saved array's length is whatever was stored, not necessarily TOTAL_LEVEL, which
            // is why the loop below uses Length.
            highscoreArray = PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY);
            print(PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY) + " From Second time PPX : " + highscoreArray.Length);

        }
        for (int i = 0; i < highscoreArray.Length; i++)
            print(i + " " + highscoreArray[i]);

       
    }

    void AssignCameraTogg()
	{
		if(!PlayerPrefs.HasKey(PPs.PPSHSCORECMN))
		{
			PlayerPrefs.SetInt(PPs.PPSHSCORECMN,1);
			PlayerPrefs.Save();
		}
	}

	void AssignInputSettings()
	{
		if(!PlayerPrefs.HasKey(PPs.PPINPUT_TOGGLE))
		{
			PlayerPrefs.SetInt(PPs.PPINPUT_TOGGLE,0);
			PlayerPrefs.Save();

		}
	}

	void AssignAudioSettings()
	{
		// The stored int becomes the listener volume, so a saved 0 mutes and a saved 1 plays at
		// full volume.
		if(PlayerPrefs.HasKey(PPs.PPAUDIO_TOGGLE))
			AudioListener.volume = PlayerPrefs.GetInt(PPs.PPAUDIO_TOGGLE);
		else
		{
			PlayerPrefs.SetInt(PPs.PPAUDIO_TOGGLE,1);
			AudioListener.volume = 1.0f;
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Index i holds level i + 1; for level 3, index 2 gives a 300 second limit, 8 kills to finish
	/// and 20 health.
	/// </summary>
	void AssignLevelFinishTime()
	{
		LevelFinishTime[0]=200;
		LevelFinishTime[1]=250;	
		LevelFinishTime[2]=300;	
		LevelFinishTime[3]=320;	
		LevelFinishTime[4]=360;	
		LevelFinishTime[5]=400;	
		LevelFinishTime[6]=420;	
		LevelFinishTime[7]=450;	
		LevelFinishTime[8]=400;	
		

		LevelFinishNeedShoot[0]=5;
		LevelFinishNeedShoot[1]=6;	
		LevelFinishNeedShoot[2]=8;	
		LevelFinishNeedShoot[3]=8;	
		LevelFinishNeedShoot[4]=10;	
		LevelFinishNeedShoot[5]=10;	
		LevelFinishNeedShoot[6]=11;	
		LevelFinishNeedShoot[7]=16;	
		LevelFinishNeedShoot[8]=17;	
		


		LevelPlayerHealth[0]=20;
		LevelPlayerHealth[1]=18;	
		LevelPlayerHealth[2]=20;	
		LevelPlayerHealth[3]=25;	
		LevelPlayerHealth[4]=32;	
		LevelPlayerHealth[5]=35;	
		LevelPlayerHealth[6]=35;	
		LevelPlayerHealth[7]=32;	
		LevelPlayerHealth[8]=30;	
	
	}

	void ExecuteFirstTimeForHighScore()
	{
	}

	void setGet_CurrentLevel()
	{
		if(PlayerPrefs.HasKey(PPs.PPCURR_LEVEL))
			CurrentLevel=PlayerPrefs.GetInt(PPs.PPCURR_LEVEL);
		else
		{
			PlayerPrefs.SetInt(PPs.PPCURR_LEVEL,1);
			CurrentLevel=1;
			PlayerPrefs.Save();
		}
	}

	void setGet_MaxLevel()
	{
		if(PlayerPrefs.HasKey(PPs.PPMAX_LEVEL))
			MaxLevel=PlayerPrefs.GetInt(PPs.PPMAX_LEVEL);
		else
		{
			PlayerPrefs.SetInt(PPs.PPMAX_LEVEL,1);
			MaxLevel=1;
			PlayerPrefs.Save();
		}
	}

 

	public void OnClickBackToMM()
	{
		// Loads the scene at build index 0.
		Application.LoadLevel(0);
	}



}
