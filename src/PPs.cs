/*
 * Keeps the game's shared constants as statics: PlayerPrefs key names built by adding a suffix to
 * BNDLID, in-app purchase and ad unit identifiers, the level count and a feed address for other
 * apps. On Start, the component makes Google Play Games the Social platform and signs the local
 * user in, only logging whether it worked. OnclickLogOut signs out through the same platform.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class PPs : MonoBehaviour
{

        /// <summary>
        /// Every PlayerPrefs key below begins with this value, so changing it leaves settings and
        /// scores saved under the old keys unread.
        /// </summary>
        public static string BNDLID = "com.free.game.tank.shoot.stikes";
        public static string PPAUDIO_TOGGLE = BNDLID + ".auio_toggle";
        public static string PPINPUT_TOGGLE = BNDLID + ".input_toggle";
        public static string PPCURR_LEVEL = BNDLID + ".curr_level";
        public static string PPMAX_LEVEL = BNDLID + ".max_level";
        public static string PPSHSCORECMN = BNDLID + ".hsl";
        public static string PPCAMERA_TOG = BNDLID + ".camtogl";

				public static string PPINSTALLCOUNT = BNDLID + ".ppinstallcount";
				public static string PPADSTATUS =	BNDLID + ".adstatus";

        public static string IAPITEM_ID_NOADS = "removeadsproduct";
        public static string IAPPRODUCT_NOADS = "removeadsprod";
        public static string GAMENAME = "Tank Strike 2017";
        /// <summary>
        /// Number of levels, matching the nine cases that GampPlayLoader.LoadCurrentLevel handles.
        /// </summary>
        public static int TOTAL_LEVEL = 9;
        public static string PPIS_HIGHSCORE_ARRAY_ASSIGNED = BNDLID + ".ishighscor";
        public static string PPXHIGHSCORE_ARRAY = BNDLID + ".highscorarray";
         public static string ACC4GAME = "video+music+apps";
         public static string SERVERLINK = "http://moreapps.example/ApplockMoreapps/";
         public static string MOREAPPSLINK = SERVERLINK + "json.php?categoryName=Video%20Music%20App";


         public static string ADS_ADMOB_BANNER = "YOUR_ADMOB_BANNER_UNIT_ID";
         public static string ADS_ADMOB_INTERSTT = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        public float PlayerMaxMovement = 10;
    // Use this for initialization
    void Start()
    {
        GPGS_Authentication();
 
    }
    void GPGS_Authentication()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active implementation. It has to run before
        // the Authenticate call below, and the cast in OnclickLogOut depends on it.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Sucess");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }
    /// <summary>
    /// Casts Social.Active to PlayGamesPlatform, which only works after GPGS_Authentication has
    /// called Activate.
    /// </summary>
    public void OnclickLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}
