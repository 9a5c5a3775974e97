// Stand-in for Unity's Social API: the platform that PlayGamesPlatform.Activate puts behind it.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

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
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>A local player whose sign-in always succeeds: no sign-in service is reached.</summary>
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) => callback(authenticated = true);
	}
}
