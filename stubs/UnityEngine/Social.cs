// Stands in for Unity's Social API: hands each call on to the active platform
// (PlayGamesPlatform.Activate sets it).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Until something sets it, this property stays null, so every member below throws a
		/// NullReferenceException. Unity's Social.Active instead falls back to a default local
		/// platform when none has been set.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress (achievementID, progress, callback); }

		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }

		public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI (); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI ();
	}

	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}
}
