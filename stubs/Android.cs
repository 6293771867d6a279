// Stand-in for Unity's bridge to the Android Java side (AndroidJavaObject, AndroidJavaClass) and
// the two Java classes the game calls, written as C# classes of the same names: the bridge finds
// the class named like the Java class and calls it. ServerUtilities sends nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly Type type;
		public AndroidJavaObject(string className) { type = Type.GetType(className); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) => (T)type.GetField(fieldName).GetValue(null);
		public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
		public T CallStatic<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(null, args);
	}
}

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
	}
}

namespace com.gcm.createmyentry
{
	public static class ServerUtilities
	{
		/// <summary>Whether the device has a network; true unless a test sets it.</summary>
		public static bool networkAvailable = true;
		public static readonly List<string> registered = new List<string>();

		public static bool isNetworkAvailable(AndroidJavaObject context) => networkAvailable;

		public static void register(string serverUrl, string gameName)
		{
			registered.Add(gameName);
			Debug.Log("[install entry] " + gameName + " registered at " + serverUrl);
		}
	}
}
