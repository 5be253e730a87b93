// Stand-in for the Facebook sign-in service: signing in always succeeds at once, and app requests
// (invites) are kept instead of sent. No network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
    public static class FB {
        /// <summary>The app requests sent since the program started, newest last.</summary>
        public static readonly List<string> AppRequests = new List<string>();

        public static bool IsLoggedIn { get; set; }

        public static void LogIn(Action<bool> callback) {
            IsLoggedIn = true;
            callback(IsLoggedIn);
        }

        public static void AppRequest(string message) {
            AppRequests.Add(message);
        }
    }
}
