using GooglePlayGames;
using UnityEngine;

namespace CustomGoogleplay
{
	public class LeaderboardGUI
	{
		private MainGui mOwner;

		public LeaderboardGUI(MainGui owner)
		{
			mOwner = owner;
		}

		/// <summary>
		/// Shows the top score leaderboard of the platform behind Social.
		/// </summary>
		internal void DoLeaderboardUI()
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GPGSIDs.leaderboard_topscore);
		}

		/// <summary>
		/// Reports the saved high score to the top score leaderboard.
		/// </summary>
		internal void DoPostScore()
		{
			long score = PlayerPrefs.GetInt("HighScore");
			Social.ReportScore(score, GPGSIDs.leaderboard_topscore, (bool success) =>
			{
				Debug.Log(success ? "posted score " + score : "failed to post score " + score);
			});
		}
	}
}
