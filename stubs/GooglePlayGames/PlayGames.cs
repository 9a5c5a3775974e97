// Stand-in for the Play Games plugin as MainGui and LeaderboardGUI use it. No game service is reached:
// sign-in always succeeds and each leaderboard keeps its best reported score in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

		/// <summary>Makes Play Games the platform behind Social.</summary>
		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance ??= new PlayGamesPlatform());

		public ILocalUser localUser => user;

		/// <summary>Goes through only for a signed-in player; the leaderboard keeps the higher score.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated && (!best.TryGetValue(board, out var old) || score > old)) best[board] = score;
			callback(user.authenticated);
		}

		public void ShowLeaderboardUI(string board) =>
			Debug.Log("leaderboard " + board + ": " + (best.TryGetValue(board, out var score) ? "top score " + score : "no scores"));
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public static class Types { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public interface RealTimeMultiplayerListener { }
	public class Participant { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Quests
{
	public interface IQuest { }
	public interface IQuestMilestone { }
}

// MainGui's usings name these namespaces; nothing in them is called.
namespace GooglePlayGames.BasicApi.Nearby { static class Named { } }
namespace GooglePlayGames.BasicApi.SavedGame { static class Named { } }
namespace GooglePlayGames.BasicApi.Video { static class Named { } }
namespace GooglePlayGames.BasicApi.Events { static class Named { } }
namespace GooglePlayGames.OurUtils { static class Named { } }
