/*
 * Keeps one MonoBehaviour alive across scene loads, sets up Google Play Games with a default
 * configuration and signs the local user in at startup. Two public methods pass leaderboard
 * display and score posting to a LeaderboardGUI that receives this object. Awake handles the
 * singleton check, so later copies destroy themselves before doing any setup. Sign-in finishes in
 * an asynchronous callback that only sets a static flag. The real-time multiplayer listener
 * callbacks are empty.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Video;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Types = GooglePlayGames.BasicApi.Types;

namespace CustomGoogleplay{
	public class MainGui : MonoBehaviour, RealTimeMultiplayerListener
	{
		private string statsMessage = string.Empty;
		private const int Spacing = 4;
		private const int Margin = 8;
		private const float FontSizeFactor = 35f;
		private const int GridCols = 2;
		private const int GridRows = 10;
		public GUISkin GuiSkin;
		/// <summary>
		/// Static, so the flag is shared by every instance. Only a successful sign-in callback sets
		/// it to true, and nothing here resets it.
		/// </summary>
		static bool isAuthenticated = false;
		private static MainGui instance = null;
		/// <summary>
		/// Built once from the default builder and reused by every DoAuthenticate call.
		/// </summary>
		private static readonly PlayGamesClientConfiguration ClientConfiguration =
			new PlayGamesClientConfiguration.Builder().Build();
		private string mConflictLocalVersion;
		private string mConflictServerVersion;
		private bool mHadCloudConflict;
		private volatile TurnBasedMatch mMatch;
		private volatile IQuest mQuest;
		private volatile IQuestMilestone mQuestMilestone;
		private LeaderboardGUI mLeaderboardGui;

		public void Awake()
		{
			// Only the first object to wake becomes the instance and runs setup.
			if (instance == null)
			{
				instance = this;
				DontDestroyOnLoad(gameObject);
				DoAuthenticate ();
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				PlayGamesPlatform.DebugLogEnabled = true;
				// Created after DoAuthenticate returns, so it can exist before sign-in has
				// finished.
				mLeaderboardGui = new LeaderboardGUI(this);
			}
			else
			{
				// Only the surviving instance has mLeaderboardGui set.
				Destroy(gameObject);
			}
		}

		public void Start () {
			
		}
		public void MyCustomLoadLeaderBoard(){
			Debug.Log ("called custom load leaderboard");
				// Needs Awake to have created mLeaderboardGui on this object.
				mLeaderboardGui.DoLeaderboardUI ();
		}

		public void MyCustomPostScore(){
			Debug.Log ("my custom try to post score");
			mLeaderboardGui.DoPostScore();
		}

		internal void DoAuthenticate ()
		{
            // Initialize and activate the platform
            PlayGamesPlatform.InitializeInstance(ClientConfiguration);
            PlayGamesPlatform.Activate();

            // Instead of using "Manual Sign-in" from the plugin settings panel,
            // we want to sign in on startup:
            Social.localUser.Authenticate((bool success) =>
            {
                // A failed sign-in leaves the flag unchanged and is not retried here.
                if (success)
                {
                    isAuthenticated = true;
                }
            });
        }

	/// <summary>
	/// Room events are accepted but ignored.
	/// </summary>
	public void OnRoomSetupProgress(float progress) { }

	public void OnRoomConnected(bool success) { }

	public void OnLeftRoom() { }

	public void OnParticipantLeft(Participant participant) { }

	public void OnPeersDisconnected(string[] participantIds) { }

	public void OnRealTimeMessageReceived(bool reliable, string senderId, byte[] data) { }

	public void OnPeersConnected(string[] participantIds) { }

	}
}
