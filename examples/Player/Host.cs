/*
 * Drives the built scene one text event at a time. Start resets the engine, builds the scene and
 * runs one frame; after that, Handle takes events such as frames, tap, state, dialog, scroll,
 * grid, ad, pause and resume. Each event acts on Main.Instance's managers or on objects found by
 * path under Root, then returns Status. Some events append a readout of the rank cells, the
 * leaderboard fills, the tournament or the header layout. Only frames, tap and ad run engine
 * frames; state, dialog, scroll and grid changes are reported with no frame run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
    /// <summary>
    /// The engine's part: starts the scene and hands Main the host's events, one a line.
    /// </summary>
    public class Host {
        /// <summary>
        /// The scene's top object from Scene.Build; every path looked up below, such as
        /// Canvas/Leaderboard, is relative to it.
        /// </summary>
        public GameObject Root { get; private set; }

        /// <summary>Builds the scene and runs its first frame, where Main starts.</summary>
        public static Host Start() {
            // Reset comes before Build, so the new objects are made after it; the single frame
            // that follows is where Main.Start enters the sign-in state.
            EngineHost.Reset();
            Host host = new Host { Root = Scene.Build() };
            EngineHost.Frame();
            return host;
        }

        /// <summary>
        /// Builds a line such as "state: SignInState, dialog: none". The state part comes from
        /// BaseGameState.ToString and the dialog part from DialogName; ", in progress" is added
        /// while the waiting dialog holds any reason.
        /// </summary>
        public string Status() {
            BaseDialogState dialog = Main.Instance.DialogStateManager.CurrentState;
            return string.Format("state: {0}, dialog: {1}{2}",
                Main.Instance.GameStateManager.CurrentState,
                dialog == null ? "none" : dialog.DialogName,
                Main.Instance.InProgressDialogController.IsActive ? ", in progress" : "");
        }

        /// <summary>Handles one host event and returns the status line that follows it.</summary>
        public string Handle(string line) {
            // Splits into at most two parts, so the argument keeps its inner spaces: "tap  Sign
            // In" gives the event "tap" and, after trimming, the argument "Sign In".
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0]) {
                case "frames":
                    // Runs as many frames as the argument gives; zero or a negative count runs
                    // none, and a non-number throws from int.Parse.
                    for (int i = int.Parse(argument, CultureInfo.InvariantCulture); i > 0; i--) {
                        EngineHost.Frame();
                    }
                    break;
                case "tap":
                    Tap(argument);
                    break;
                case "state":
                    BsbGameStateManager states = Main.Instance.GameStateManager;
                    // Looks up the manager property named argument plus "State", e.g. "Rank" reads
                    // RankState; a name with no such property gets null from GetProperty and fails
                    // on GetValue.
                    states.ChangeState((BaseGameState)typeof(BsbGameStateManager).GetProperty(argument + "State").GetValue(states));
                    // Returns at once, with no frame; entering the rank state fills its list, so
                    // the cells can be read straight after.
                    return argument == "Rank" ? Status() + RankCells() : Status();
                case "dialog":
                    OpenDialog(argument);
                    break;
                case "scroll":
                    ScrollRect scroll = Root.transform.Find("Canvas/Leaderboard/LeaderboardList").GetComponent<ScrollRect>();
                    // Shifts the content's world y by the argument and sets x and z to zero, e.g.
                    // a content at y 50 and "scroll 100" ends at y 150.
                    scroll.content.position = new Vector3(0f, scroll.content.position.y + float.Parse(argument, CultureInfo.InvariantCulture), 0f);
                    // No frame runs for this event, so the scroll's listeners are invoked here,
                    // before the fills are read.
                    scroll.onValueChanged.Invoke(Vector2.zero);
                    return Status() + "\n" + Fill("Top") + "; " + Fill("Bottom");
                case "grid":
                    // The argument is a file path; its whole text is handed to the grid manager as
                    // a response.
                    Main.Instance.GridManager.OnGridResponse(File.ReadAllText(argument));
                    TournamentManager tournament = Main.Instance.TournamentManager;
                    // The difference is divided by 1000 to print seconds, e.g. a reset 90000 ahead
                    // of the server time prints 90 s.
                    return Status() + string.Format("\ntournament: {0}, previous: {1}, ends in {2:N0} s",
                        tournament.CurrentName, tournament.PreviousName, (Main.Instance.GridConfiguration.LeagueReset - GlobalOptions.ServerTime) / 1000);
                case "ad":
                    // One frame follows the press; the reply shows the opened ad's id, or "none"
                    // when it is null.
                    Main.Instance.AdManager.OnOfflineBannerAdPress(argument);
                    EngineHost.Frame();
                    return Status() + "\nad opened: " + (Main.Instance.AdManager.OpenedAdId ?? "none");
                case "pause":
                case "resume":
                    // The reply adds the header layout, showing how the tournament name and title
                    // sit after the pause or resume.
                    EngineHost.Pause(words[0] == "pause");
                    return Status() + "\n" + Header();
                default:
                    throw new ArgumentException("unknown event: " + line);
            }
            return Status();
        }

        /// <summary>The tournament header's layout: the name's and title's size, position and alignment.</summary>
        public string Header() {
            Transform header = Root.transform.Find("Canvas/TournamentHeader");
            return Layout(header.Find("TournamentName")) + "; " + Layout(header.Find("TournamentTitle"));
        }

        private static string Layout(Transform transform) {
            // Scene.Ui makes every object with a RectTransform, so the cast holds; the alignment
            // is read from the object's Text component.
            RectTransform rect = (RectTransform)transform;
            return string.Format("{0} {1} at {2} {3}", rect.gameObject.name, rect.sizeDelta, rect.anchoredPosition, rect.GetComponent<Text>().alignment);
        }

        /// <summary>The rank list's cells: icon, bonus, section name, splitter and shine.</summary>
        private string RankCells() {
            StringBuilder cells = new StringBuilder();
            // One line a cell, in the content's child order, each starting on a new line after
            // Status.
            Transform content = Root.transform.Find("Canvas/RankScreen/RankList/Content");
            for (int i = 0; i < content.childCount; i++) {
                Transform cell = content.GetChild(i);
                Image splitter = cell.Find("Splitter").GetComponent<Image>();
                // A hidden splitter prints "no splitter" instead of its text and sprite; an active
                // shine adds " | shine".
                cells.AppendFormat("\n{0} {1} {2} | {3}{4}", cell.Find("RankIcon").GetComponent<Image>().sprite.name,
                    cell.Find("SectionBonusText").GetComponent<Text>().text, cell.Find("SectionName").GetComponent<Text>().text,
                    splitter.gameObject.activeSelf ? cell.Find("RankSplitterText").GetComponent<Text>().text + " " + splitter.sprite.name : "no splitter",
                    cell.Find("Shine").gameObject.activeSelf ? " | shine" : "");
            }
            return cells.ToString();
        }

        /// <summary>A leaderboard fill: its height, and its color where it is shown.</summary>
        public string Fill(string edge) {
            // edge is "Top" or "Bottom", naming the TopBackground or BottomBackground image that
            // Scene.Build puts under the leaderboard.
            Image fill = Root.transform.Find("Canvas/Leaderboard/" + edge + "Background").GetComponent<Image>();
            return string.Format("{0} fill {1}", edge, fill.enabled ? fill.rectTransform.sizeDelta.y + " " + fill.color : "hidden");
        }

        /// <summary>Taps the active button of that name; the tap is handled within one frame.</summary>
        public void Tap(string name) {
            // Only active objects are searched, so a button inside a hidden dialog can't be tapped
            // until that dialog is shown.
            Button button = Find(Root.transform, name);
            if (button == null) {
                throw new ArgumentException("no active button named " + name);
            }
            button.onClick.Invoke();
            EngineHost.Frame();
        }

        /// <summary>
        /// Depth-first search in child order; the first active object of that name that has a
        /// Button wins.
        /// </summary>
        private static Button Find(Transform parent, string name) {
            for (int i = 0; i < parent.childCount; i++) {
                Transform child = parent.GetChild(i);
                // Skipping an inactive child also skips everything under it.
                if (!child.gameObject.activeSelf) {
                    continue;
                }
                // A name match without a Button yields null, and the search moves on to the next
                // sibling rather than into that match's children.
                Button button = child.gameObject.name == name ? child.GetComponent<Button>() : Find(child, name);
                if (button != null) {
                    return button;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces whatever dialog state is open; no frame runs, so the reply shows the new dialog
        /// at once.
        /// </summary>
        private static void OpenDialog(string name) {
            BsbDialogStateManager dialogs = Main.Instance.DialogStateManager;
            switch (name) {
                case "YouLeft":
                    dialogs.ChangeState(new YouLeftDialogState(dialogs));
                    break;
                case "ChallengeFriends":
                    dialogs.ChangeState(new ChallengeFriendsDialogState(dialogs));
                    break;
                case "InviteFriends":
                    dialogs.ChangeState(new InviteFriendsDialogState(dialogs));
                    break;
                case "RankInfo":
                    // Only the rank info dialog is given data: the local user from GlobalOptions.
                    dialogs.ChangeState(new RankInfoDialogState(dialogs), Main.Instance.GlobalOptions.LocalUser);
                    break;
                default:
                    throw new ArgumentException("unknown dialog: " + name);
            }
        }
    }
}
