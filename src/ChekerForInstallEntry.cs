/*
 * Reports an app install to a remote registry once per device, using the PlayerPrefs key
 * PPs.PPINSTALLCOUNT as a done flag. Start reads the game name, then CheckForInstallApp calls
 * InstallationEntry until that key holds 1. The flag is written only after the Java register call
 * returns while the network is available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChekerForInstallEntry : MonoBehaviour
{
	AndroidJavaObject testobj;
	AndroidJavaObject context;
	string strGamename = "notSet";
	// Use this for initialization
	void Start ()
	{
		strGamename = PPs.GAMENAME;
		CheckForInstallApp ();
	}
	
	void InstallationEntry ()
	{
		
		//entry GameRegistration
		try {
			if (testobj == null) {
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
				}
			}
			using (AndroidJavaClass serverUtilities = new AndroidJavaClass("com.gcm.createmyentry.ServerUtilities")) {
				if (serverUtilities != null) {
					bool onNetwork = serverUtilities.CallStatic<bool> ("isNetworkAvailable", context);
					if (onNetwork) {
						serverUtilities.CallStatic ("register", "http://install-registry.example/gcm_server_php/applockregister.php", strGamename);
						
						PlayerPrefs.SetInt (PPs.PPINSTALLCOUNT, 1);
						PlayerPrefs.Save ();
					}
				}
			}
		} catch (System.Exception e) {
			Debug.Log (":: : " + e.ToString ());
		}
		
		
	}
	void CheckForInstallApp ()
	{
		// The value 1 means registration already succeeded, so nothing is sent; any other stored
		// value retries.
		if (PlayerPrefs.HasKey (PPs.PPINSTALLCOUNT)) {
			if (PlayerPrefs.GetInt (PPs.PPINSTALLCOUNT) == 1) {
				Debug.Log ("-problem in install entry count-");
			} else {
				InstallationEntry ();
			}
			
		} else {
			// On first run the key is created as 0, so the recursive call reaches
			// InstallationEntry in the same pass.
			PlayerPrefs.SetInt (PPs.PPINSTALLCOUNT, 0);
			PlayerPrefs.Save ();
			CheckForInstallApp ();
		}
	}
}
