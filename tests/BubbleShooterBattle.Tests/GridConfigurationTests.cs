/*
 * Feeds grid answers into GridManager.OnGridResponse and reads the results back from
 * GridConfiguration, StoreManager, TutorialController, TournamentManager and the Tracker.
 * Game.Grid wraps the given fields into an answer, and Game.Tournaments builds tournaments t1 to
 * t3 whose end dates are offsets in seconds from now. The cases cover replacing the configuration,
 * the one-time Character hit, an answer without extra fields, tutorial skipping, choosing
 * tournaments by server time, and the fallbacks for an unreadable date or too many reward groups.
 */
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class GridConfigurationTests {
        /// <summary>
        /// Each value can be traced in the asserts: 1000 becomes EnergyRegenSpan, 3 becomes
        /// CostOfEnergy, 9 becomes DefaultVideoRewardCap, and rRP 60 comes back as 3600 seconds.
        /// </summary>
        private const string Ext = "\"tId\": 1, \"sT\": true,"
            + " \"gConf\": {\"eRP\": 1000, \"eCD\": 3, \"rMAV\": \"2.0\", \"rRP\": 60, \"vRCNF\": 9},"
            + " \"bTSM\": {\"thr\": 4, \"def\": {\"shop\": [\"a\", \"b\"]}, \"var\": {\"shop\": [\"c\"]}}";

        [Fact]
        public void GridAnswerReplacesTheConfiguration() {
            Game.Start().Handle("tap SignInButton");
            GridConfiguration grid = Main.Instance.GridConfiguration;
            // A stale shop entry is planted so the final single-entry assert shows that the old
            // table is replaced rather than merged.
            Main.Instance.StoreManager.PurchaseConfiguration["old"] = null;

            Main.Instance.GridManager.OnGridResponse(Game.Grid(Ext + "," + Game.Tournaments(-60, 600, 1200)));

            Assert.Equal("rate-url", grid.RateAppUrl);
            Assert.Equal(1000, grid.EnergyRegenSpan);
            Assert.Equal(3, grid.CostOfEnergy);
            Assert.Equal(0, grid.BaseEnergySlots);
            Assert.Equal("2.0", grid.MinAppVersion);
            Assert.Equal(3600, grid.RankingsRefreshIntervalInSeconds);
            Assert.Equal(9, grid.DefaultVideoRewardCap);
            Assert.Equal(1, grid.RestrictedVideoRewardCap);
            // tId 1 turns AltTutorial on. sT true both sets SkipTutorial and marks the match
            // tutorial done.
            Assert.True(grid.AltTutorial);
            Assert.True(grid.SkipTutorial);
            Assert.True(Main.Instance.TutorialController.IsTutorialStepDone(TutorialController.SecondaryTutorialState.MatchTutorialDone));
            var shop = Assert.Single(Main.Instance.StoreManager.PurchaseConfiguration).Value;
            Assert.Equal(4, shop.Threshold);
            Assert.Equal(new[] { "a", "b" }, shop.DefaultItems);
            Assert.Equal(new[] { "c" }, shop.VariableItems);
            // Names come from Game.Tournaments. An id that is not in the config gives null.
            Assert.Equal("Cup t1", grid.GetTournamentNameFromId("t1"));
            Assert.Equal("Cup t2", grid.GetTournamentNameFromId("t2"));
            Assert.Equal("Cup t3", grid.GetTournamentNameFromId("t3"));
            Assert.Null(grid.GetTournamentNameFromId("t9"));
        }

        [Fact]
        public void FirstGridEverSendsTheCharacterHitOnce() {
            Game.Start();
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Ext));
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Ext));
            var hit = Assert.Single(Main.Instance.Tracker.Hits);
            Assert.Equal("Character", hit["ea"]);
            Assert.Equal("Default", hit["cd35"]);

            Game.Start(freshInstall: false);
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Ext));
            Assert.Empty(Main.Instance.Tracker.Hits);
        }

        [Fact]
        public void AnswerWithoutExtChangesOnlyTheRateUrl() {
            Game.Start();
            GridConfiguration grid = Main.Instance.GridConfiguration;

            // In this bare answer, gConf leaves EnergyRegenSpan at its 300000 default. Tutorial,
            // shop and tournament also keep their defaults, yet FirstGridLoaded still becomes
            // true.
            Main.Instance.GridManager.OnGridResponse("{\"data\": {\"rateAppUrl\": \"only-url\", \"gConf\": {\"eRP\": 5}}}");

            Assert.Equal("only-url", grid.RateAppUrl);
            Assert.Equal(300000, grid.EnergyRegenSpan);
            Assert.False(grid.AltTutorial);
            Assert.Empty(Main.Instance.StoreManager.PurchaseConfiguration);
            Assert.Null(grid.GetTournamentNameFromId(null));
            Assert.Equal("Default tournament", Main.Instance.TournamentManager.CurrentName);
            Assert.Empty(Main.Instance.Tracker.Hits);
            Assert.True(GridConfiguration.FirstGridLoaded);
        }

        [Fact]
        public void SkipTutorialCompletesTheMatchTutorialOnlyWhenAsked() {
            Game.Start();
            TutorialController tutorial = Main.Instance.TutorialController;

            // With sT false the match tutorial stays undone, and tId 2 leaves AltTutorial off.
            Main.Instance.GridManager.OnGridResponse(Game.Grid("\"tId\": 2, \"sT\": false"));
            Assert.False(tutorial.IsTutorialStepDone(TutorialController.SecondaryTutorialState.MatchTutorialDone));
            Assert.False(Main.Instance.GridConfiguration.AltTutorial);

            // The step is completed by hand first, so this test only shows that a later grid with
            // sT true leaves it done.
            tutorial.CompleteMatchTutorial();
            Main.Instance.GridManager.OnGridResponse(Game.Grid("\"sT\": true"));
            Assert.True(Main.Instance.GridConfiguration.SkipTutorial);
            Assert.True(tutorial.IsTutorialStepDone(TutorialController.SecondaryTutorialState.MatchTutorialDone));
        }

        [Fact]
        public void TournamentConfigPicksTheTournamentsByServerTime() {
            Game.Start();
            TournamentManager tournament = Main.Instance.TournamentManager;

            // t1 ended 60 s ago, t2 ends in 600 s and t3 in 1200 s, so t2 is current and t1 is
            // previous. Both images get cached.
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-60, 600, 1200, rewardGroups: 3)));

            Assert.Equal("t2", tournament.CurrentId);
            Assert.Equal("Cup t2", tournament.CurrentName);
            Assert.Equal("Cup t1", tournament.PreviousName);
            Assert.Equal("ends t1", tournament.PreviousResetDateFormatted);
            Assert.True(MainUiController.RawImageCache.ContainsKey("img-t2"));
            Assert.True(MainUiController.RawImageCache.ContainsKey("img-t1"));
            // The first five thresholds read 0, 100, 200, 70, 120, in that order and not sorted.
            Assert.Equal(new[] { 0, 100, 200, 70, 120 }, System.Array.ConvertAll(tournament.TournamentRewards[..5], r => r.RequiredBattlePoints));
            Assert.Equal(9, tournament.TournamentRewards[2].Reward);
            // LeagueReset is t2's end, about 600000 ms past the current server time. The range
            // allows for time passing during the test.
            Assert.InRange(Main.Instance.GridConfiguration.LeagueReset - Renrebex.BubbleShooterBattle.Models.GlobalOptions.ServerTime, 598000, 601000);

            // Before the previous end date, the previous tournament counts as current.
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(300, 600, 1200)));
            Assert.Equal("Cup t1", tournament.CurrentName);
            // With t1 current there is no earlier tournament, and PreviousResetTime stays 0.
            Assert.Equal(0, tournament.PreviousResetTime);
        }

        [Fact]
        public void UnreadableEndDateCountsAsLongPast() {
            Game.Start();
            // t2's end date is replaced with an unparsable string. It then counts as long past, so
            // t3 becomes current and t2 previous, with a negative reset time.
            string config = Game.Tournaments(-60, 600, 1200).Replace(Game.EndDate(600), "soon");

            Main.Instance.GridManager.OnGridResponse(Game.Grid(config));

            Assert.Equal("Cup t3", Main.Instance.TournamentManager.CurrentName);
            Assert.Equal("Cup t2", Main.Instance.TournamentManager.PreviousName);
            Assert.True(Main.Instance.TournamentManager.PreviousResetTime < 0);
        }

        [Fact]
        public void MoreRewardGroupsThanTheTableHoldsFallBackToTheDefault() {
            Game.Start();
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-60, 600, 1200)));

            // Seven reward groups are more than the table holds, so the whole tournament config
            // falls back, even though a valid grid was loaded first. Both names become the default
            // and LeagueReset becomes 0.
            Main.Instance.GridManager.OnGridResponse(Game.Grid(Game.Tournaments(-60, 600, 1200, rewardGroups: 7)));

            Assert.Equal("Default tournament", Main.Instance.TournamentManager.CurrentName);
            Assert.Equal("Default tournament", Main.Instance.TournamentManager.PreviousName);
            Assert.Equal(0, Main.Instance.GridConfiguration.LeagueReset);
        }
    }
}
