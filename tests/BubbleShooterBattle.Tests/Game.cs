using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Player;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.Analytics.Tracking;
using Renrebex.BubbleShooterBattle.Models;
using UnityEngine;
using Xunit;

// The game runs on one static engine and one Main, as in the program: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BubbleShooterBattle.Tests {
    /// <summary>Starts the program as the example does, on a fresh install or on the prefs kept so far.</summary>
    public static class Game {
        static Game() {
            string data = Path.Combine(Path.GetTempPath(), "bsb-tests-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("BSB_PERSISTENT_DATA_PATH", data);
        }

        public static Host Start(bool freshInstall = true) {
            if (freshInstall) {
                PlayerPrefs.DeleteAll();
            }
            // What a new process of the program starts with.
            FB.IsLoggedIn = false;
            FB.AppRequests.Clear();
            TrackingPlugin.Queued.Clear();
            TrackingPlugin.Sent.Clear();
            GlobalOptions.ServerTimeOffset = 0;
            return Host.Start();
        }

        /// <summary>A grid server answer whose "ext" node holds the given members.</summary>
        public static string Grid(string ext) {
            return "{\"data\": {\"rateAppUrl\": \"rate-url\", \"ext\": {" + ext + "}}}";
        }

        /// <summary>
        /// The "tC" member: previous, current and next tournaments t1, t2, t3 ending that many
        /// seconds from now, the current one with the given number of reward groups.
        /// </summary>
        public static string Tournaments(int previousEnd, int currentEnd, int nextEnd, int rewardGroups = 2) {
            string groups = string.Join(",", Enumerable.Range(0, rewardGroups).Select(i => "{\"loBPL\": " + i * 100 + ", \"r\": {\"a\": " + (i + 7) + "}}"));
            return "\"tC\": {" + Tournament("pT", "t1", previousEnd, "[]") + "," + Tournament("cT", "t2", currentEnd, "[" + groups + "]") + "," + Tournament("nT", "t3", nextEnd, "[]") + "}";
        }

        public static string EndDate(int seconds) {
            return DateTime.UtcNow.AddSeconds(seconds).ToString("yyyy-MM-dd\\THH:mm:ss\\Z", CultureInfo.InvariantCulture);
        }

        private static string Tournament(string key, string id, int end, string groups) {
            return string.Format("\"{0}\": {{\"id\": \"{1}\", \"name\": \"Cup {1}\", \"eD\": \"{2}\", \"lED\": \"ends {1}\", \"tH\": {{\"bU\": \"img-{1}\"}}, \"rG\": {3}}}",
                key, id, EndDate(end), groups);
        }

        public static StandInBackend Backend {
            get { return (StandInBackend)Main.Instance.MultiplayerManager.Backend; }
        }
    }
}
