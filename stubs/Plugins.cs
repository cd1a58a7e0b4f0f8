// Stand-ins for the plug-ins: AdMob ads, Google Play Games sign-in (nobody can sign in here), Google
// Analytics, the car controller and the mesh effect. Each call is a console line; nothing is sent.
using System;
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { BottomCenter }
	static AdmobAd instance = new();
	bool interstitialLoaded;
	public static AdmobAd Instance() => instance;
	public void LoadBannerAd(BannerAdType type, AdLayout layout) => Debug.Log("banner ad loaded: " + type + " " + layout);
	public void ShowBannerAd() => Debug.Log("banner ad shown");
	public void HideBannerAd() => Debug.Log("banner ad hidden");
	public void LoadInterstitialAd(bool hidden)
	{
		interstitialLoaded = true;
		Debug.Log("interstitial ad loaded");
	}
	public void ShowInterstitialAd()
	{
		if (interstitialLoaded) Debug.Log("interstitial ad shown");
		interstitialLoaded = false;
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) => Debug.Log("analytics screen: " + title);
	public void LogEvent(string category, string action, string label, long value) => Debug.Log($"analytics event: {category} {action} {label} {value}");
}

public class RCCCarControllerV2 : MonoBehaviour { public bool canControl = true; }
public class RCCCarChange : MonoBehaviour { }
public class MeshExploder : MonoBehaviour
{
	public void Explode() => Debug.Log(name + " explodes");
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance = new();
		public static void Activate() => Social.Active = Instance;
		static void Log(string call, Action<bool> callback = null)
		{
			if (DebugLogEnabled) Debug.Log("PlayGames " + call);
			// Every callback here gets false, so sign-in, progress, score and increment calls all
			// report failure, whereas the real Play Games platform passes true when a call
			// succeeds.
			callback?.Invoke(false);
		}
		public void Authenticate(Action<bool> callback) => Log("Authenticate", callback);
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => Log($"ReportProgress {achievementID} {progress}", callback);
		public void ReportScore(long score, string board, Action<bool> callback) => Log($"ReportScore {board} {score}", callback);
		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) => Log($"IncrementAchievement {achievementID} {steps}", callback);
		public void ShowAchievementsUI() => Log("ShowAchievementsUI");
		public void ShowLeaderboardUI(string board) => Log("ShowLeaderboardUI " + board);
	}
}
