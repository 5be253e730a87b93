/*
 * Tracks the countdown to the league reset and drives the refresh that follows the end of a
 * tournament. Each OnUpdate turns GridConfiguration.LeagueReset and server time into remaining
 * seconds, raises a single five-minute warning, and calls Fetch once time has run out. Fetch moves
 * Stage from Normal to NeedStateUpdate and then NeedUpdate while a loading dialog is shown,
 * requesting user state, pulled messages and, for Facebook users, synced friends. The message and
 * friend-sync handlers set readiness flags and call Fetch again; once the flags are set, rankings
 * reload and Stage becomes UpdateReady. Retry counters capped at three cancel the update instead,
 * and Init must run first to subscribe the handlers and set the reward tiers.
 */
using System;
using Renrebex.Analytics.Google.HitBuilders;
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Multiplayer.Models;
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.BubbleShooterBattle.Social;
using Renrebex.StateManagement;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle
{
		public class TournamentManager
		{
				private const string Tag = "TournamentManager";

				public TournamentManager()
				{
				}

				/// <summary>
				/// Init and CancelUpdate set Normal, Fetch moves Normal to NeedStateUpdate and
				/// later to NeedUpdate, CheckIfUpdated moves either of those to UpdateReady, and
				/// EndTournament sets NewTournamentNotification; the OnUpdate timer runs only while
				/// Normal.
				/// </summary>
				public enum TournamentState
				{
						Normal,
						NeedStateUpdate,
						NeedUpdate,
						UpdateReady,
						DialogShown,
						WaitingForClaimConfirmation,
						NewTournamentNotification
				}

				public delegate void TournamentWillEndDelegate ();

				public enum TournamentType
				{
						None,
						Previous,
						Current,
						AllTime
				}
				public string CurrentId { get; set; }

				public string ResetedId{ get; set;}

				public string PreviousName { get; set; }

				public string CurrentName { get; set; }

				public string ImageUrl { get; set; }

				public string PreviousImageUrl { get; set; }

				public string CurrentImageUrl { get; set; }

				public Color PreviousHeaderColor { get; set; }

				public Color CurrentHeaderColor { get; set; }

				public Color AllTimeHeaderColor { get; set; }

				public Color PreviousCloseColor { get; set; }

				public Color CurrentCloseColor { get; set; }

				public Color AllTimeCloseColor { get; set; }

				public int RankDrop { get; set; }

				public long PreviousResetTime { get; set; }

				public string PreviousResetDateFormatted { get; set; }

				public int Reward { get; set; }

				public bool Claimed { get; set; }

				public TournamentState Stage { get; set; }

				public TournamentWillEndDelegate TournamentWillEnd;

				public TournamentReward[] TournamentRewards;

				public TournamentReward[] PreviousTournamentRewards;

				/// <summary>
				/// Starts at 10 days 10 hours; OnUpdate replaces it with the remaining seconds once
				/// LeagueReset is nonzero and Stage is Normal.
				/// </summary>
				public TimeSpan TimeBeforeTournamentEnd = new TimeSpan (10, 10, 0, 0);

				/// <summary>
				/// Keeps TournamentWillEnd to one call per countdown; it is cleared whenever more
				/// than 300 seconds remain.
				/// </summary>
				private bool TournamentWillEndIn5MinsDispatched = false;

				private int preResetBattleRank = 0;

				/// <summary>
				/// Shared cap for both the user-state requests and the end-message re-pulls.
				/// </summary>
				private int retryLimit = 3;
				/// <summary>
				/// Set from ResetedId by CancelUpdate and cleared when Fetch enters NeedUpdate;
				/// unread end messages with this id are marked read instead of processed.
				/// </summary>
				private string IgnoredTournament;

				/// <summary>
				/// Both counters are reset by CancelUpdate and EndTournament.
				/// </summary>
				public int ResetedUserStateRequestCounter = 0;
				public int TournamentEndMessageRequestCounter = 0;

				/// <summary>
				/// If Fetch is blocked, it returns before clearing this flag, so the next OnUpdate
				/// tries again.
				/// </summary>
				public bool BEIssuesReset = false;
				/// <summary>
				/// Readiness flags read by CheckIfUpdated; the friend-sync and message handlers set
				/// them, and CancelUpdate and EndTournament clear them.
				/// </summary>
				public bool IsFriendUpdated = false;

				public bool IsMessageUpdated = false;

				public void Init ()
				{
						Stage = TournamentState.Normal;
						// These handlers advance the fetch; calling Init twice would subscribe
						// them twice.
						Main.Instance.MessagingManager.OnMessagesPull += OnMessageReceived;
						Main.Instance.MultiplayerManager.Backend.OnSocialUsersSynced += OnSocialFriendsSynced;
						PreviousHeaderColor = new Color (0, 0, 0, 0);
						CurrentHeaderColor = new Color (0, 0, 0, 0);
						AllTimeHeaderColor = new Color (0, 0, 0, 0);

						PreviousCloseColor = new Color (0, 0, 0, 0);
						CurrentCloseColor = new Color (0, 0, 0, 0);
						AllTimeCloseColor = new Color (0, 0, 0, 0);

						// GetSection scans these from the end, so they must stay in ascending
						// order of required points.
						TournamentRewards = new TournamentReward[] {
								new TournamentReward (0, 1),
								new TournamentReward (10, 2),
								new TournamentReward (35, 3),
								new TournamentReward (70, 4),
								new TournamentReward (120, 5),
								new TournamentReward (350, 6)
						};

						PreviousTournamentRewards = new TournamentReward[] {
								new TournamentReward (0, 1),
								new TournamentReward (10, 2),
								new TournamentReward (35, 3),
								new TournamentReward (70, 4),
								new TournamentReward (120, 5),
								new TournamentReward (350, 6)
						};
				}


				public void OnUpdate ()
				{
						//update tournament timer
						long nowTime = GlobalOptions.ServerTime;
						long endTime = Main.Instance.GridConfiguration.LeagueReset;
						// Checked before the Stage guard, so a backend reset starts a fetch even
						// when LeagueReset is zero or an update is already under way.
						if (BEIssuesReset) {
								Fetch ();
						}
						if (endTime == 0 || Stage != TournamentState.Normal) {
								return;
						}
						// Integer division truncates toward zero: 4500 ms left gives 4 + 1 = 5,
						// and 500 ms past the end gives 0 + 1 = 1. Fetch therefore starts only
						// once a full second has passed, where -1000 ms gives 0.
						int diff = (int)((endTime - nowTime) / 1000L) + 1;
						// Once CancelUpdate has given up on the ended (current) tournament, its id
						// is stored in IgnoredTournament, so a timer that is still expired does not
						// start another fetch on every frame.
						if (diff <= 0 && IgnoredTournament != CurrentId) {
								Fetch ();
						}
						if (diff < 0) {
								diff = 0;
						}
						// Negative values were clamped above, so the countdown stops at zero.
						TimeBeforeTournamentEnd = new TimeSpan (0, 0, 0, diff);

						//notify listeners that the tournament is about to end
						if (TimeBeforeTournamentEnd.TotalSeconds <= 300/*5min*/) {
								if (!TournamentWillEndIn5MinsDispatched && TournamentWillEnd != null) {
										TournamentWillEndIn5MinsDispatched = true;
										TournamentWillEnd ();
								}
						} else {
								TournamentWillEndIn5MinsDispatched = false;
						}
				}

				public bool Fetch ()
				{
						// Returns false without changing anything while the game state is
						// changing, during pre-match, match or post-match, or while
						// RemoteFriendlyUser has a Pid.
						if (StateManager.StateChanging || Main.Instance.GameStateManager.CurrentState == Main.Instance.GameStateManager.PreMatchState || Main.Instance.GameStateManager.CurrentState == Main.Instance.GameStateManager.MatchState || Main.Instance.GameStateManager.CurrentState == Main.Instance.GameStateManager.PostMatchState || !string.IsNullOrEmpty (Main.Instance.GlobalOptions.RemoteFriendlyUser.Pid)) {
								return false;
						}
						if (BEIssuesReset) {
								Claimed = false;
								BEIssuesReset = false;
						}
						// The first call only requests user state and returns without
						// CheckIfUpdated.
						if (Stage == TournamentState.Normal) {
								Stage = TournamentState.NeedStateUpdate;
								if (!Main.Instance.InProgressDialogController.IsActive) {
										Main.Instance.InProgressDialogController.Show (InProgressDialogController.WaitingFor.TournamentLoading);
								}
								TryFetchUnclaimedUserState ();
								return true;
						} else if (Stage == TournamentState.NeedStateUpdate && !Claimed) {
								// Reached on a later call, for example from OnMessageReceived or
								// OnSocialFriendsSynced, while the reward is still unclaimed.
								IgnoredTournament = null;
								Stage = TournamentState.NeedUpdate;
								if (!Main.Instance.InProgressDialogController.IsActive) {
										Main.Instance.InProgressDialogController.Show (InProgressDialogController.WaitingFor.TournamentLoading);
								}

								// Friends and messages are requested only while their flags are
								// false, so repeated calls do not send them again.
								if (Main.Instance.SocialManager.IsLoggedInWithFb && !IsFriendUpdated) {
										Main.Instance.MultiplayerManager.Backend.SyncSocialUsers ();
								}
								if (!IsMessageUpdated) {
										Main.Instance.MessagingManager.UpdateMessages (true);
								}
						}
						// Other stages fall through, but CheckIfUpdated acts only in
						// NeedStateUpdate or NeedUpdate.
						CheckIfUpdated ();
						return true;
				}

				public void CheckIfUpdated ()
				{
						// Ready when messages have arrived, the reward is unclaimed, and friends
						// are synced or the user is not logged in with Facebook.
						if ((Stage == TournamentState.NeedStateUpdate || Stage == TournamentState.NeedUpdate) && IsMessageUpdated && !Claimed && (!Main.Instance.SocialManager.IsLoggedInWithFb || IsFriendUpdated)) {
								Main.Instance.InProgressDialogController.Hide (InProgressDialogController.WaitingFor.TournamentLoading);
								Main.Instance.RankingManager.LoadRankingsFromBE (true);
								Stage = TournamentState.UpdateReady;
						}
				}

				/// <summary>
				/// The user-state request is tried at most retryLimit (3) times. After that the
				/// update is abandoned and the tournament is ignored.
				/// </summary>
				public void TryFetchUnclaimedUserState ()
				{
						//request unclamed user state first
						if (ResetedUserStateRequestCounter < retryLimit) {
								// With a counter of 0, 1 and 2 the request is sent; a fourth call
								// finds 3 and cancels.
								ResetedUserStateRequestCounter++;
								Main.Instance.MultiplayerManager.Backend.UpdateUserState (true, false);
								if (ResetedUserStateRequestCounter > 0) {
										// Messages are pulled along with the user state, so
										// OnMessageReceived can look for the end message.
										Main.Instance.MessagingManager.UpdateMessages (true);
								}
						} else {
								CancelUpdate ();
						}
				}

				public void CancelUpdate ()
				{
						// With LeagueReset at zero, OnUpdate returns early, which stops the
						// countdown and timed fetches until a new reset time is set.
						Main.Instance.GridConfiguration.LeagueReset = 0;
						if (Main.Instance.InProgressDialogController.IsActive) {
								Main.Instance.InProgressDialogController.Hide (InProgressDialogController.WaitingFor.TournamentLoading);
						}
						Stage = TournamentState.Normal;
						IgnoredTournament = ResetedId;
						ResetedUserStateRequestCounter = 0;
						TournamentEndMessageRequestCounter = 0;
						IsFriendUpdated = false;
						IsMessageUpdated = false;

				}

				public int GetSection (int battlePoints)
				{
						// Returns the index of the highest tier whose requirement battlePoints
						// meets; if the requirements are the first constructor arguments in Init,
						// 40 points gives index 2.
						for (int i = TournamentRewards.Length - 1; i >= 0; --i) {
								if (battlePoints >= TournamentRewards [i].RequiredBattlePoints) {
										return i;
								}
						}
						return 0;
				}

				/// <summary>
				/// Setting Claimed keeps Fetch out of NeedUpdate and stops CheckIfUpdated from
				/// completing until BEIssuesReset clears it.
				/// </summary>
				private void EndTournament ()
				{
						Stage = TournamentState.NewTournamentNotification;
						ResetedUserStateRequestCounter = 0;
						TournamentEndMessageRequestCounter = 0;
						Claimed = true;
						IsFriendUpdated = false;
						IsMessageUpdated = false;

						// Logs the Reward gems together with the user's current diamond balance.
						Main.Instance.TrackingManager.AddEvent ("gc", "tournament-reward", null, "gems", null, Reward, Main.Instance.GlobalOptions.LocalUser.Diamonds, null, null, false);

						if (Main.Instance.Tracker.IsTrackAll) {
								// Sent only when IsTrackAll is set, labelled with ResetedId.
								Main.Instance.Tracker.PostHit (new EventBuilder ("Gems earn", "Tournament").SetLabel (ResetedId)
										.SetCustomMetric (22, Reward)
										.SetCustomDimension (32, Main.Instance.GlobalOptions.LocalUser.Diamonds)
										.SetCustomDimension (48, Main.Instance.GlobalOptions.LocalUser.Level).Params);
						}
				}

				private void OnSocialFriendsSynced (ResponseCode response, System.Collections.Generic.List<BSBFriendMapping> friends)
				{
						// Friend syncs outside the two fetch stages leave IsFriendUpdated
						// unchanged.
						if ((Stage == TournamentState.NeedStateUpdate || Stage == TournamentState.NeedUpdate)) {
								IsFriendUpdated = true;
								Fetch ();
						}
				}

				//checks pulled messages for the end of the user's tournament
				private void OnMessageReceived ()
				{
						//we are looking for one message only
						if (Stage == TournamentState.WaitingForClaimConfirmation) {
								// In this stage any message pull ends the tournament without the
								// list being inspected.
								EndTournament ();
								return;
						}
						for (int i = 0; i < Main.Instance.MessagingManager.Messages.Count; i++) {
								var currentMessage = Main.Instance.MessagingManager.Messages [i];
								// Only the first unread end message is handled on each pull.
								if (currentMessage.Type == MessageType.TournamentEnds && !currentMessage.Read) {
										if (((TournamentMessage)currentMessage).tournamentId == IgnoredTournament) {
												// Once marked read, the ignored tournament's message
												// no longer matches on later pulls.
												Main.Instance.MessagingManager.MarkAsRead (currentMessage);
										} else {
												IsMessageUpdated = true;
												Fetch ();
										}
										return;
								}
						}
						// If no end message has arrived yet, messages are pulled again, up to
						// retryLimit times, before the update is cancelled.
						if (Stage == TournamentState.NeedUpdate) {
								// After empty pulls the counter goes to 1 and 2 with a re-pull
								// each time, and the third empty pull cancels.
								TournamentEndMessageRequestCounter++;
								if (TournamentEndMessageRequestCounter < retryLimit) {
										Main.Instance.MessagingManager.UpdateMessages (true);
								} else {
										CancelUpdate ();
								}
						}
				}


		}
}
