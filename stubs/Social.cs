// Stand-in for Unity's Social API and the Play Games plug-in (GooglePlayGames): a local user who
// signs in at once; scores and achievements are logged and recorded, nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static readonly List<string> reports = new List<string>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public void Authenticate(Action<bool> callback)
		{
			// Signs in at once with no prompt and always passes true, unlike the real plug-in,
			// whose sign-in can fail.
			authenticated = true;
			Debug.Log("[play games] signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) => Report(board + " " + score, callback);
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => Report(achievementID + " " + progress, callback);

		void Report(string what, Action<bool> callback)
		{
			reports.Add(what);
			Debug.Log("[play games] reported " + what);
			// The report is kept and logged even when signed out; only the callback's result shows
			// the sign-in state.
			callback(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
			Debug.Log("[play games] signed out");
		}
	}
}
