/*
 * Follows a tournament through its end. A countdown event fires, then up to three message pulls
 * look for the end message. The unclaimed reward, friends and rankings are fetched, and a claim
 * confirmation leads to the new-tournament notification. Game.Backend acts as a scripted server
 * whose mailbox, unclaimed id and rankings the tests fill, and GlobalOptions.ServerTimeOffset
 * moves server time past an end.
 */
using Renrebex.Analytics.Tracking;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.BubbleShooterBattle.Multiplayer.Models;
using Xunit;
using State = Renrebex.BubbleShooterBattle.TournamentManager.TournamentState;

namespace BubbleShooterBattle.Tests {
    public class TournamentTests {
        /// <summary>Starts, signs in and loads a grid whose current tournament t2 ends in a minute.</summary>
        private static Player.Host StartWithTournament() {
            Player.Host host = Game.Start();
            host.Handle("tap SignInButton");
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-600, 60, 1200)));
            return host;
        }

        [Fact]
        public void TournamentEndFetchesStateMessagesFriendsAndRankings() {
            Player.Host host = StartWithTournament();
            TournamentManager tournament = Main.Instance.TournamentManager;
            Game.Backend.UnclaimedTournamentId = "t2";
            Game.Backend.UnclaimedReward = 8;
            Game.Backend.Mailbox.Add(new TournamentMessage("t2"));
            Game.Backend.Rankings.Add(new BSBFriendlyUser { Pid = "p1" });
            int willEnd = 0;
            // TournamentWillEnd must fire once as the end nears, and not again when the end is
            // reached.
            tournament.TournamentWillEnd += () => willEnd++;
            bool shownWhileFetching = false;
            // Records whether the progress dialog is showing at the moment friends sync, that is,
            // while the fetch runs.
            Game.Backend.OnSocialUsersSynced += (response, friends) => shownWhileFetching = Main.Instance.InProgressDialogController.IsActive;

            // Two frames before the end only raise the warning, and the stage stays Normal.
            host.Handle("frames 2");
            Assert.Equal(1, willEnd);
            Assert.Equal(State.Normal, tournament.Stage);

            // 61000 ms puts server time one second past t2's end, so the next frames start the
            // fetch.
            GlobalOptions.ServerTimeOffset = 61000;
            Assert.Equal("state: HomeState, dialog: none", host.Handle("frames 2"));

            Assert.Equal(1, willEnd);
            Assert.True(shownWhileFetching);
            Assert.Equal(State.UpdateReady, tournament.Stage);
            Assert.Equal("t2", tournament.ResetedId);
            Assert.Equal(8, tournament.Reward);
            Assert.True(tournament.IsFriendUpdated);
            Assert.Equal("p1", Assert.Single(Main.Instance.RankingManager.Rankings).Pid);
        }

        [Fact]
        public void NextPullAfterClaimConfirmationEndsTheTournament() {
            StartWithTournament();
            TournamentManager tournament = Main.Instance.TournamentManager;
            // These fields are set as if the fetch had finished, with 30 diamonds as the balance
            // the reward event must report.
            tournament.ResetedId = "t2";
            tournament.Reward = 8;
            Main.Instance.GlobalOptions.LocalUser.Diamonds = 30;
            tournament.Stage = State.WaitingForClaimConfirmation;

            // A pull while waiting for confirmation finishes the tournament. It sets Claimed and
            // the new stage, queues one reward event with amount and balance, and sends a
            // Tournament hit whose cm22 carries the reward.
            Main.Instance.MessagingManager.UpdateMessages(true);

            Assert.Equal(State.NewTournamentNotification, tournament.Stage);
            Assert.True(tournament.Claimed);
            TrackedEvent reward = Assert.Single(TrackingPlugin.Queued);
            Assert.Equal("tournament-reward", reward.Action);
            Assert.Equal(8, reward.Amount);
            Assert.Equal(30, reward.Balance);
            var hit = Main.Instance.Tracker.Hits[Main.Instance.Tracker.Hits.Count - 1];
            Assert.Equal("Tournament", hit["ea"]);
            Assert.Equal("t2", hit["el"]);
            Assert.Equal("8", hit["cm22"]);
        }

        [Fact]
        public void NoEndMessageAfterThreePullsCancelsAndIgnoresTheTournament() {
            Player.Host host = StartWithTournament();
            TournamentManager tournament = Main.Instance.TournamentManager;
            Game.Backend.UnclaimedTournamentId = "t2";
            GlobalOptions.ServerTimeOffset = 61000;

            // No end message is in the mailbox, so the pulls run out. The tournament is then
            // cancelled: the stage goes back to Normal, LeagueReset becomes 0 and the counter is
            // cleared.
            Assert.Equal("state: HomeState, dialog: none", host.Handle("frames 1"));

            Assert.Equal(State.Normal, tournament.Stage);
            Assert.Equal(0, Main.Instance.GridConfiguration.LeagueReset);
            Assert.Equal(0, tournament.TournamentEndMessageRequestCounter);

            // The ignored tournament's message, when it comes later, is marked read.
            TournamentMessage late = new TournamentMessage("t2");
            Game.Backend.Mailbox.Add(late);
            Main.Instance.MessagingManager.UpdateMessages(true);
            Assert.True(late.Read);
            Assert.Equal(State.Normal, tournament.Stage);
        }

        /// <summary>The server gets the end message while the given pull is handed out, so the next pull brings it.</summary>
        private static void MessageArrivesDuringPull(int pull, TournamentMessage message) {
            MessagingManager messaging = Main.Instance.MessagingManager;
            // Counts down once per pull and adds the message when the count reaches zero.
            MessagingManager.OnMessagesPullDelegate arrive = () => {
                if (--pull == 0) {
                    Game.Backend.Mailbox.Add(message);
                }
            };
            // arrive is combined in front of the existing handlers, so it runs first on every
            // pull.
            messaging.OnMessagesPull = arrive + messaging.OnMessagesPull;
        }

        [Fact]
        public void EachTournamentEndGetsAllThreeMessagePulls() {
            Player.Host host = StartWithTournament();
            TournamentManager tournament = Main.Instance.TournamentManager;
            Game.Backend.UnclaimedTournamentId = "t2";
            TournamentMessage first = new TournamentMessage("t2");
            // The message lands during the first pull and comes with the second, which brings the
            // stage to UpdateReady.
            MessageArrivesDuringPull(1, first);
            GlobalOptions.ServerTimeOffset = 61000;
            host.Handle("frames 1");
            Assert.Equal(State.UpdateReady, tournament.Stage);

            // The reward is claimed and the new tournament shown (by dialogs outside these scripts).
            Main.Instance.MessagingManager.MarkAsRead(first);
            // A pull in WaitingForClaimConfirmation completes the claim. Normal is then set by
            // hand so the next end can start.
            tournament.Stage = State.WaitingForClaimConfirmation;
            Main.Instance.MessagingManager.UpdateMessages(true);
            tournament.Stage = State.Normal;

            // The next end's message comes with the third pull, the last one allowed.
            Game.Backend.UnclaimedTournamentId = "t3";
            // This round only passes if the first end left the pull counter at zero.
            MessageArrivesDuringPull(2, new TournamentMessage("t3"));
            host.Handle("frames 1");
            Assert.Equal(State.UpdateReady, tournament.Stage);
            Assert.Equal("t3", tournament.ResetedId);
        }

        [Fact]
        public void ResetTimeMovingFromOneKnownValueToAnotherStartsAFetch() {
            StartWithTournament();
            Game.Backend.Mailbox.Add(new TournamentMessage("t2"));

            // The same end time as already loaded starts nothing. Moving t2's end from 60 s to 90
            // s then starts a fetch, which finds the queued message.
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-600, 60, 1200)));
            Assert.Equal(TournamentManager.TournamentState.Normal, Main.Instance.TournamentManager.Stage);

            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-600, 90, 1200)));
            Assert.Equal(State.UpdateReady, Main.Instance.TournamentManager.Stage);
        }

        [Fact]
        public void GetSectionMapsBattlePointsToRewardSections() {
            Game.Start();
            TournamentManager tournament = Main.Instance.TournamentManager;

            // Below 10 points gives section 0, 10 starts section 1, 50 gives section 2, and points
            // far past the last limit stay at 5.
            Assert.Equal(0, tournament.GetSection(9));
            Assert.Equal(1, tournament.GetSection(10));
            Assert.Equal(2, tournament.GetSection(50));
            Assert.Equal(5, tournament.GetSection(10000));
        }
    }
}
