// Stand-in for the OpenFeint leaderboard service's Unity facade: no network. Scores are recorded
// under their leaderboard id, and the dashboard calls show the recorded scores through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public class OpenFeintFacade
{
	private bool initialized;
	private readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

	/// <summary>
	/// Init ignores its arguments and only marks the facade initialized, where OpenFeint's own Init
	/// starts the service with the app's key and secret.
	/// </summary>
	public void Init(string appName, string key, string secret, string appID, int resolution)
	{
		initialized = true;
	}

	public bool isInitialized()
	{
		return initialized;
	}

	public void SubmitScore(string leaderboardID, int score)
	{
		Record(leaderboardID, score);
	}

	public void SubmitHighScore(long score, string displayText, string leaderboardID, bool silently)
	{
		Record(leaderboardID, score);
	}

	public void OpenDashboard()
	{
		LaunchLeaderboards();
	}

	public void LaunchDashboard()
	{
		LaunchLeaderboards();
	}

	public void LaunchLeaderboards()
	{
		Debug.Log("Dashboard: " + scores.Count + " leaderboards");
		foreach (string id in scores.Keys)
			LaunchDashboardWithLeaderboardID(id);
	}

	public void LaunchDashboardWithLeaderboardID(string leaderboardID)
	{
		List<long> board;
		string shown = scores.TryGetValue(leaderboardID, out board) ? string.Join(", ", board) : "no scores";
		Debug.Log("Leaderboard " + leaderboardID + ": " + shown);
	}

	private void Record(string leaderboardID, long score)
	{
		if (!scores.ContainsKey(leaderboardID))
			scores[leaderboardID] = new List<long>();
		scores[leaderboardID].Add(score);
	}
}
