/*
 * Holds string constants for the app package name and one leaderboard identifier.
 */
using UnityEngine;

namespace CustomGoogleplay
{
	public static class GPGSIDs {
		public const string package_name = "com.examplestudio.BikeRider";

		public const string leaderboard_topscore = "YOUR_LEADERBOARD_ID";
	
	}
}
