/*
 * Drives the game through the Host harness to check three screens. The difficulty buttons lead to
 * pre-match with a BotDifficulty payload. Banner ad presses open an ad only on an idle home
 * screen. The tournament header layout follows the LC_ALL locale and survives pause and resume.
 * The tests share static state in Main.Instance and the StateManager flags, so each one begins
 * with Game.Start.
 */
using System;
using Player;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.StateManagement;
using UnityEngine;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class DifficultyAdHeaderTests {
        /// <summary>
        /// Records the data object passed on entry instead of running PreMatchState's own OnEnter.
        /// </summary>
        private class ProbePreMatchState : PreMatchState {
            public object Data;

            public override void OnEnter(BaseGameState previousState, object data) {
                Data = data;
            }
        }

        [Fact]
        public void DifficultyButtonsGoToPreMatchWithTheirDifficultyAndCloseGoesHome() {
            Host host = Game.Start();
            BsbGameStateManager states = Main.Instance.GameStateManager;
            ProbePreMatchState preMatch = new ProbePreMatchState();
            // The property is set by reflection before any tap so that the difficulty buttons move
            // into the probe state.
            typeof(BsbGameStateManager).GetProperty("PreMatchState").SetValue(states, preMatch);
            Assert.NotNull(states.DifficultySelectState.UiController);

            // The Medium button maps to Difficulty.Normal. Each round re-enters DifficultySelect
            // because the tap leaves that state.
            foreach (var (button, difficulty) in new[] { ("Easy", Difficulty.Easy), ("Medium", Difficulty.Normal), ("Hard", Difficulty.Hard), ("Insane", Difficulty.Insane) }) {
                host.Handle("state DifficultySelect");
                Assert.Equal("state: ProbePreMatchState, dialog: none", host.Handle("tap " + button + "Button"));
                Assert.Equal(difficulty, ((BotDifficulty)preMatch.Data).Difficulty);
            }

            host.Handle("state DifficultySelect");
            Assert.Equal("state: HomeState, dialog: none", host.Handle("tap DifficultyCloseButton"));

            // Once the screen's object is destroyed, the state must no longer hold its
            // UiController.
            UnityEngine.Object.Destroy(host.Root.transform.Find("Canvas/DifficultySelectScreen").gameObject);
            Assert.Null(states.DifficultySelectState.UiController);
        }

        [Fact]
        public void AdPressOpensTheAdOnlyOnAQuietHomeScreen() {
            Host host = Game.Start();
            // On the sign-in screen, an ad press opens nothing.
            Assert.EndsWith("ad opened: none", host.Handle("ad a1"));

            host.Handle("tap SignInButton");
            // With a dialog open over home, the press is ignored as well.
            host.Handle("dialog YouLeft");
            Assert.EndsWith("ad opened: none", host.Handle("ad a2"));
            host.Handle("tap YouLeftCloseButton");

            // A game action taken earlier in the same frame also blocks the press, until
            // EngineHost.Frame clears the action flag.
            Main.Instance.GameStateManager.OnAction(GameAction.Close, null);
            Main.Instance.AdManager.OnOfflineBannerAdPress("a3");
            Assert.Null(Main.Instance.AdManager.OpenedAdId);
            EngineHost.Frame();

            // The static StateChanging flag is set by hand to act as a transition in progress,
            // then reset so later steps see no transition.
            StateManager.StateChanging = true;
            Main.Instance.AdManager.OnOfflineBannerAdPress("a4");
            StateManager.StateChanging = false;
            Assert.Null(Main.Instance.AdManager.OpenedAdId);

            // The ad id comes through only on home, with no dialog, no action this frame and no
            // transition.
            Assert.Equal("state: HomeState, dialog: none\nad opened: a5", host.Handle("ad a5"));
        }

        /// <summary>
        /// In French the name is centered at y -93 below a left-aligned title. In German the name
        /// is left-aligned at y -40 above a centered title.
        /// </summary>
        [Theory]
        [InlineData("fr_FR.UTF-8", "TournamentName (392, 60) at (0, -93) MiddleCenter; TournamentTitle (300, 40) at (0, -28) MiddleLeft")]
        [InlineData("de_DE.UTF-8", "TournamentName (300, 60) at (0, -40) MiddleLeft; TournamentTitle (300, 40) at (0, -90) MiddleCenter")]
        public void TitleLayoutFollowsTheSystemLanguageAndKeepsItOnResume(string locale, string layout) {
            // LC_ALL applies to the whole process, so it is saved here and restored in finally to
            // keep it from leaking into other tests.
            string before = Environment.GetEnvironmentVariable("LC_ALL");
            Environment.SetEnvironmentVariable("LC_ALL", locale);
            try {
                Host host = Game.Start();
                Assert.Equal(layout, host.Header());
                // After a pause and two resumes, the second resume's reply must still end with the
                // same layout.
                host.Handle("pause");
                host.Handle("resume");
                Assert.EndsWith(layout, host.Handle("resume"));
            } finally {
                Environment.SetEnvironmentVariable("LC_ALL", before);
            }
        }
    }
}
