// Plain stand-ins that do nothing: the ad plugin reached through AndroidJavaClass, and the Game
// Center plugin (a sign-in and leaderboard service, not rebuilt; GameInfo.gameCenter stays false).
using System;
using System.Collections.Generic;

public class AndroidJavaClass
{
	public AndroidJavaClass(string className) { }
	public void CallStatic(string methodName, params object[] args) { }
}

public enum GameCenterLeaderboardTimeScope { AllTime }

public class GameCenterLeaderboard { }

public static class GameCenterBinding
{
	public static void reportScore(long score, string leaderboardId) { }
	public static void showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope timeScope, string category) { }
}

public static class GameCenterManager
{
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
}
