/*
 * Runs one round of the current level. OnEnable clears the end flags and loads the level's health
 * and time limit from GameLoader's tables, and each Update, while neither flag is set, counts time
 * down, compares kills with the level target and checks health. A round ends on time-up, enough
 * kills, health at or below zero, enemy contact or a three-second coroutine; each path sets
 * isGameOver or isLevelFinish before PrepareGameOver swaps the panels. Only a level finish records
 * a best time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GameOver : MonoBehaviour
{
	public static bool isGameOver=false;
	public static bool isLevelFinish = false;
	public static string strReason4GameOver = "";

	/// <summary>
	/// Seconds left in the round, starting at the level limit and reduced by Time.deltaTime each
	/// frame.
	/// </summary>
	public float tmr;
	private GameObject Timertxt;
	public float timer;
	public AudioClip levelfinish_sound,playerTank_blast_sound,playerDead_sound;
	public AudioSource timeupsound;
	private bool GameOverOrFinish = false;
	private Transform SpeedoMeterStrans;

	public static float PlayerHealth_;
	public Slider healthSlider;
	public Slider timeSlider;
	public  GameObject ShakeCam;

	/// <summary>
	/// Truncated seconds taken, start time minus time left, so a 300 second limit with 212.6 left
	/// gives 87.
	/// </summary>
	public static int usedTime;
	void OnEnable()
	{
		isGameOver = false;
		isLevelFinish = false;
		GameOverOrFinish = false;
		GameObject.Find("CanvasInput").transform.FindChild("Canvas").FindChild("imgscore").FindChild("txtlevelno").GetComponent<Text>().text=" "+ GameLoader.CurrentLevel;

		print(":: "+GameLoader.LevelFinishTime[GameLoader.CurrentLevel-1]);
		PlayerHealth_ = GameLoader.LevelPlayerHealth[GameLoader.CurrentLevel-1];
		healthSlider.maxValue = PlayerHealth_;
		// The start time is kept here so setGetLevelWiseHighScore can subtract the remaining tmr
		// from it.
		GampPlayLoader.timer = GameLoader.LevelFinishTime[GameLoader.CurrentLevel-1];
		tmr =GampPlayLoader.timer;
		timeSlider.maxValue=tmr;
	}

	void setGetLevelWiseHighScore()
	{
        print(GameLoader.CurrentLevel + " is Current level ");
        // Re-reads the stored array and saves only the entry for CurrentLevel - 1, and only when
        // strictly lower: a stored 9999 and a time of 87 store 87, and a later 90 leaves 87.
        int[] highscoreArr = PlayerPrefsX.GetIntArray(PPs.PPXHIGHSCORE_ARRAY);
        for (int i = 0; i < PPs.TOTAL_LEVEL; i++)
        {
            if (i == GameLoader.CurrentLevel - 1 || i == PPs.TOTAL_LEVEL)
            {
                print("   : " + GameLoader.CurrentLevel);
                usedTime = (int)(GampPlayLoader.timer - tmr);
                print(tmr + " > " + highscoreArr[i]);
                print(usedTime + " < " + highscoreArr[i]);
                if (usedTime < highscoreArr[i])
                {
                    highscoreArr[i] = usedTime;
                    PlayerPrefsX.SetIntArray(PPs.PPXHIGHSCORE_ARRAY, highscoreArr);
                    PlayerPrefs.Save();
                }
            }
        }
		AssignLevelHiscoreInLeaderBoard();
        for (int i = 0; i < PPs.TOTAL_LEVEL; i++)
            print("After : " + highscoreArr[i]);
    }

	void AssignLevelHiscoreInLeaderBoard()
	{
		
		// Only a signed-in user reports, and only for levels 5 and 9; the score sent is usedTime
		// times 1000, so 87 is sent as 87000.
		if (Social.localUser.authenticated)	
		{
			if(GameLoader.CurrentLevel==5)
			{
				Social.ReportScore(usedTime*1000,"YOUR_LEADERBOARD_ID_LEVEL5", (bool success) =>	
					{
						// handle success or failure
						if (success)	
						{
							Debug.Log("Update Score Success longsurviver DDD");
						} else	{
							Debug.Log("Update Score Fail");
						}	
					}
				);	
			}

			if(GameLoader.CurrentLevel==9)
			{
					Social.ReportScore(usedTime*1000,"YOUR_LEADERBOARD_ID_LEVEL9", (bool success) =>	
						{
							// handle success or failure
							if (success)	
							{
								Debug.Log("Update Score Success longsurviver DDD");
							} else	{
								Debug.Log("Update Score Fail");
							}	
						}
					);	
			}
		}
	}

	 void OnTriggerEnter(Collider other)
	{
		print("GO TAG : "+other.gameObject.tag);
			// A round that has already ended is not ended again.
			if(other.gameObject.tag=="Enemybody" && !isGameOver && !isLevelFinish)
			{enemyShoots();}
	}

	 void OnTriggerExit(Collider other)
	{
	}

	public  void enemyShoots()
	{
		try {
			// An exception from a missing ShakeCamera or bloodPick child is logged, and the steps
			// after it, including PrepareGameOver, are skipped.
			ShakeCam.transform.FindChild("ShakeCamera").gameObject.SetActive(true);

			isGameOver=true;

			gameObject.GetComponent<AudioSource>().PlayOneShot(playerDead_sound);
			gameObject.GetComponent<AudioSource>().PlayOneShot(playerTank_blast_sound );
			strReason4GameOver ="Enemy Crushed..";

			gameObject.transform.parent.FindChild("bloodPick").gameObject.SetActive(true);
			PrepareGameOver();
		}
		catch (System.Exception e) {
			Debug.LogError ("Error : "+e);
			print(e);
		}
		
	}
	
	void Update () 
	{

	
		if(!isGameOver && !isLevelFinish)
		 {
			CheckForTimeUp();
			CheckForLevelFinish();
			CheckPlayerHealth();
		 }
		 
	
	}

	void CheckPlayerHealth()
	{
		healthSlider.value = PlayerHealth_;
		// A round ended earlier in this same frame takes precedence over a health of zero or
		// less.
		if(!isGameOver && !isLevelFinish && PlayerHealth_<=0.0f)
		{
			isGameOver = true;
			strReason4GameOver = "Player HealthOver";
			PrepareGameOver();
		}
	}

	IEnumerator _waittocheckifPlayerDead()
	{
		// After three seconds of scaled time the round ends as Missile Finished unless it already
		// ended.
		yield return new WaitForSeconds(3.0f);

		if(!isGameOver && !isLevelFinish)
		{
			isGameOver = true;
			strReason4GameOver = "Missile Finished";
			PrepareGameOver();
		}

	}

	void CheckForLevelFinish()
	{
		// A time-up earlier in this same frame takes precedence over the kills.
		if(!isGameOver && ScoreCollectin.score>=GameLoader.LevelFinishNeedShoot[GameLoader.CurrentLevel-1])
		{

			GetComponent<AudioSource>().PlayOneShot(levelfinish_sound);

				isLevelFinish=true;
				setGetLevelWiseHighScore();
				PrepareGameOver();
			
		}	
	}

	void CheckForTimeUp()
	{
		   timeSlider.value= tmr;  
			tmr -= Time.deltaTime;
		// The alarm starts whenever it is silent while 19 to 20 seconds remain, so stopping it
		// inside that window lets it restart next frame.
		if(tmr<=20 && tmr>=19)
			if(!timeupsound.isPlaying)
				timeupsound.Play();
		if(tmr <=0)
			{
			isGameOver=true;
					strReason4GameOver = "Time UP";
			PrepareGameOver();
				if(timeupsound.isPlaying)
					timeupsound.Stop();
			}	
	}

	void PrepareGameOver()
	{
		// The input panel hides at once; the result panel appears after one second of scaled time.
		GameObject.Find("CanvasInput").transform.GetChild(0).gameObject.SetActive(false);
		StartCoroutine(WaittoGameResult());
	  
	}

	IEnumerator WaittoGameResult()
	{
		yield return new WaitForSeconds(1.0f);
		GameObject.Find("CanvasGameOver").transform.GetChild(0).gameObject.SetActive(true);

	}
	/// <summary>
	/// Stops the alarm and hides its button only when the alarm is playing.
	/// </summary>
	public void OnClickOffAlarm()
	{
		if(timeupsound.isPlaying)
		{
			timeupsound.Stop();
			GameObject.Find("CanvasInput").transform.GetChild(0).transform.FindChild("btnOffAlarm").gameObject.SetActive(false);

		}
	}

}
