// Stand-in for the sign-in and leaderboard service: the local user signs in when asked, boards keep the best score.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once in this stub; the real service can fail.
                authenticated = true;
                Console.WriteLine("Play Games: signed in");
                callback(authenticated);
            }
        }

        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public ILocalUser localUser { get; } = new LocalUser();

        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform();
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                bestScores[board] = Math.Max(score, bestScores.GetValueOrDefault(board));
            }
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("Play Games: leaderboard " + board + ", best score " + bestScores.GetValueOrDefault(board));
        }
    }
}
