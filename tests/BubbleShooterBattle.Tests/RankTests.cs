/*
 * Checks how ranks are shown. The rank list screen builds its splitter cells and marks the user's
 * rank with a shine. The leaderboard's top and bottom fill bars follow the scroll gaps and take
 * the row colors. The rank info dialog can show the local user or another user, and it tracks
 * which one it shows.
 */
using System.Collections.Generic;
using Player;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Controller.UI.Cell;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class RankTests {
        [Fact]
        public void RankScreenListsTheRanksHighestFirst() {
            Host host = Game.Start();
            // 350 points lies between the 300 and 500 limits, so Silver 1, the row that shows 500,
            // gets the shine.
            Main.Instance.GlobalOptions.LocalUser.BattlePoints = 350;

            // The top rank has no splitter. A SectionSplitter follows the last rank of a tier
            // (Silver 3, Bronze 3), and a RankSplitter separates ranks within a tier.
            Assert.Equal("state: RankState, dialog: none"
                + "\nRankIcon7 +100 Gold 2 | no splitter"
                + "\nRankIcon6 +75 Gold 1 | 1500 RankSplitter"
                + "\nRankIcon5 +50 Silver 3 | 1000 SectionSplitter"
                + "\nRankIcon4 +40 Silver 2 | 700 RankSplitter"
                + "\nRankIcon3 +30 Silver 1 | 500 RankSplitter | shine"
                + "\nRankIcon2 +20 Bronze 3 | 300 SectionSplitter"
                + "\nRankIcon1 +15 Bronze 2 | 200 RankSplitter"
                + "\nRankIcon0 +10 Bronze 1 | 100 RankSplitter", host.Handle("state Rank"));

            Transform content = host.Root.transform.Find("Canvas/RankScreen/RankList/Content");
            RectTransform rankSplitter = (RectTransform)content.Find("RankCell1/Splitter");
            RectTransform sectionSplitter = (RectTransform)content.Find("RankCell2/Splitter");
            // RankCell1 (Gold 1) has a rank splitter, indented by 4 * 17 + 44 = 112 and 4 high.
            // RankCell2 (Silver 3) has a section splitter with no indent and 8 high.
            Assert.Equal(4 * 17 + 44, rankSplitter.offsetMin.x);
            Assert.Equal(4f, rankSplitter.sizeDelta.y);
            Assert.Equal(0f, sectionSplitter.offsetMin.x);
            Assert.Equal(8f, sectionSplitter.sizeDelta.y);

            // Points past the last limit get the top rank, which the top cell shows.
            Main.Instance.GlobalOptions.LocalUser.BattlePoints = 5000;
            Assert.Contains("RankIcon7 +100 Gold 2 | no splitter | shine\n", host.Handle("state Rank"));

            // Destroying the screen clears both controllers that the state held.
            Object.Destroy(host.Root.transform.Find("Canvas/RankScreen").gameObject);
            Assert.Null(Main.Instance.GameStateManager.RankState.UiController);
            Assert.Null(Main.Instance.GameStateManager.RankState.LogicController);
        }

        [Fact]
        public void LeaderboardFillsFollowTheGapsAndTakeTheRowColors() {
            Host host = Game.Start();
            // At rest only the bottom fill shows, 200 high in the bottom row's color.
            Assert.Equal("Top fill hidden", host.Fill("Top"));
            Assert.Equal("Bottom fill 200 RGBA(0.078, 0.235, 0.471, 1.000)", host.Fill("Bottom"));

            // Scrolling by -100 moves the gap to the top. The top fill now shows 200 high in
            // another row color, and the bottom fill hides.
            Assert.EndsWith("Top fill 200 RGBA(0.784, 0.627, 0.157, 1.000); Bottom fill hidden", host.Handle("scroll -100"));

            Transform board = host.Root.transform.Find("Canvas/Leaderboard");
            // With PreliminaryResults on and no rows, scrolling to 0 gives a 290-high top fill in
            // a third color.
            board.GetComponent<ScrollViewAboveBellowContentController>().PreliminaryResults = true;
            board.Find("LeaderboardList").GetComponent<ScrollViewController>().SetRows(new List<AbstractCellData>());
            Assert.EndsWith("Top fill 290 RGBA(0.176, 0.337, 0.525, 1.000); Bottom fill hidden", host.Handle("scroll 0"));
        }

        [Fact]
        public void LeaderboardFillsHideWhenTheContentOverlapsBothEdges() {
            Host host = Game.Start();
            ScrollRect scroll = host.Root.transform.Find("Canvas/Leaderboard/LeaderboardList").GetComponent<ScrollRect>();
            // Content 800 high covers both edges, so neither gap exists and both fills hide.
            scroll.content.sizeDelta = new Vector2(400f, 800f);

            Assert.EndsWith("Top fill hidden; Bottom fill hidden", host.Handle("scroll -50"));
        }

        [Fact]
        public void RankInfoDialogShowsTheUserAndTracksWhoItIs() {
            Host host = Game.Start();
            BSBFriendlyUser local = Main.Instance.GlobalOptions.LocalUser;
            local.Name = "Me";
            // 150 points falls between 100 and 200, which gives RankIcon1 as in the list above.
            local.BattlePoints = 150;

            Assert.Equal("state: SignInState, dialog: RankInfoDialog", host.Handle("dialog RankInfo"));
            Transform dialog = host.Root.transform.Find("Canvas/RankInfoDialog");
            Assert.Equal("Me", dialog.Find("Name").GetComponent<Text>().text);
            Assert.Equal("RankIcon1", dialog.Find("RankInfoIcon").GetComponent<Image>().sprite.name);
            // The tracked hit labels the local user as player. The later hit for another user is
            // labelled opponent.
            Assert.Equal("player", Main.Instance.Tracker.Hits[0]["el"]);
            Assert.Equal("Rank popup", Main.Instance.Tracker.Hits[0]["ea"]);
            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap RankInfoCloseButton"));

            BsbDialogStateManager dialogs = Main.Instance.DialogStateManager;
            // Changing state directly with a user object makes the same dialog show that user.
            // 1200 points falls between 1000 and 1500, which gives RankIcon6.
            dialogs.ChangeState(new RankInfoDialogState(dialogs), new BSBFriendlyUser { Name = "Rival", BattlePoints = 1200 });
            Assert.Equal("Rival", dialog.Find("Name").GetComponent<Text>().text);
            Assert.Equal("RankIcon6", dialog.Find("RankInfoIcon").GetComponent<Image>().sprite.name);
            Assert.Equal("opponent", Main.Instance.Tracker.Hits[1]["el"]);
            dialogs.OnAction(DialogAction.BackButton, null);
            Assert.Null(dialogs.CurrentState);
        }
    }
}
