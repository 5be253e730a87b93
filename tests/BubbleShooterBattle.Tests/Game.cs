using System;
using System.IO;
using Facebook.Unity;
using Player;
using Renrebex.Analytics.Tracking;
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
            return Host.Start();
        }
    }
}
