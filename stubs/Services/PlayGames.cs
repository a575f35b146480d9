// Stands in for the Google Play Games plugin: the platform behind Social (sign-in, leaderboards,
// achievements), printing what the service would show, and the plugin pieces that src/GooglePlayGames
// uses. Sign-in answers on a later frame.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled;

        bool authenticated;
        string defaultLeaderboard;
        readonly LocalUser user;

        PlayGamesPlatform()
        {
            user = new LocalUser(this);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        public void ShowLeaderboardUI()
        {
            ShowLeaderboardUI(defaultLeaderboard);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (authenticated)
                Engine.Print("Google Play Games: showing leaderboard " + leaderboardId);
            else
                Engine.Print("Google Play Games: not signed in, no leaderboard shown");
        }

        public void ShowAchievementsUI()
        {
            if (authenticated)
                Engine.Print("Google Play Games: showing achievements");
            else
                Engine.Print("Google Play Games: not signed in, no achievements shown");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
                Engine.Print("Google Play Games: score " + score + " posted to " + board);
            else
                Engine.Print("Google Play Games: not signed in, score " + score + " not posted");
            // The callback runs at once with whether the player is signed in; the real platform
            // answers later, once the service has handled the score.
            if (callback != null)
                callback(authenticated);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (authenticated)
                Engine.Print("Google Play Games: achievement " + achievementId + " progress " + progress);
            else
                Engine.Print("Google Play Games: not signed in, achievement " + achievementId + " not reported");
            if (callback != null)
                callback(authenticated);
        }

        public void SignOut()
        {
            authenticated = false;
            Engine.Print("Google Play Games: signed out");
        }

        class LocalUser : ILocalUser
        {
            readonly PlayGamesPlatform platform;

            public LocalUser(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public void Authenticate(Action<bool> callback)
            {
                Engine.Print("Google Play Games: signing in");
                // Sign-in always succeeds on the next frame with no account screen, where Play
                // Games can show a sign-in screen and report failure to the callback with false.
                Engine.Later(() =>
                {
                    platform.authenticated = true;
                    Engine.Print("Google Play Games: signed in");
                    if (callback != null)
                        callback(true);
                });
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null)
                throw new ArgumentNullException();
            return value;
        }
    }
}
