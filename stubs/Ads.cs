// Stand-in for the two ad services: Unity Ads (UnityEngine.Advertisements) and the AdMob
// plug-in's Admob_scripts. Nothing is shown; each ad is logged and recorded in Advertisement.shown.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool videoReady = true;
		public static readonly List<string> shown = new List<string>();

		public static bool IsReady(string placementId) => videoReady;

		public static void Show(string placementId)
		{
			shown.Add(placementId);
			Debug.Log("[ads] showing " + placementId);
		}
	}
}

public class Admob_scripts : MonoBehaviour
{
	public void ShowInterstitial()
	{
		Advertisement.shown.Add("interstitial");
		Debug.Log("[ads] showing interstitial");
	}
}
