/*
 * Holds gameplay, energy, social, store and match tuning values with built-in defaults, and
 * overwrites some of them from the JSON configuration held by the grid manager. Init fills the
 * difficulty ranges, subscribes ParseGridConfig to the event bus, and parses at once if grid data
 * is already ready, so Init must run before grid-driven values are relied on. ParseGridConfig
 * reads the "ext" subtree for tutorial flags, energy and refresh settings, and per-screen purchase
 * configurations, ignoring any exception; on the first grid load it posts a character analytics
 * hit, then clears and persists the static flag. ParseTournamentConfig is called separately: it
 * reads tournament data from the grid manager's stored JSON, picks the current and previous
 * tournaments by comparing server time with their end times, and writes names, images and reward
 * thresholds into the TournamentManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Renrebex.Analytics.Google.HitBuilders;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Renrebex.BubbleShooterBattle.MatchLogic;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Purchase;
using SimpleJSON;
using Renrebex.Event;
using Renrebex.Util;

namespace Renrebex.BubbleShooterBattle {

    /// <summary>
    ///  GridConfiguration loads the values of game configuration params from the grid
    /// </summary>
    public class GridConfiguration {
        private const string Tag = "GridConfiguration";
        /// <summary>
        /// UserPrefs key under which the FirstGridLoaded flag is stored after ParseGridConfig
        /// clears it.
        /// </summary>
        public const string FirstGridLoadedKey = "FirstGridLoaded";
        
        /// <summary>
        /// These defaults apply until ParseGridConfig overwrites them; only the fields assigned
        /// there change at runtime.
        /// </summary>
        public int EnergyRegenSpan = 300000;
        public int FriendStatusRefreshInterval = 10;
        public int FriendListSyncIntervalInMinutes = 30;
        public int StateRefreshInterval = 10;
        public int MessagingRefreshInterval = 30;
        public int FriendlyWaitingTimeIntervalInSeconds = 20;
        /// <summary>
        /// The default 86400 is one day in seconds; the grid sends this value in minutes, and
        /// ParseGridConfig multiplies it by 60.
        /// </summary>
        public int RankingsRefreshIntervalInSeconds = 86400;
        public int SocialNetworkFriendListUpdateInSeconds = 300;
        public int CostOfEnergy = 10;
        public int BaseEnergySlots = 20;
        public int PreventInterstitialsAfterTutorialInSeconds = 600;
        /// <summary>
        /// Set from the "tId" key; a value of 1 also turns AltTutorial on.
        /// </summary>
        public int TutorialIndex { get; private set; }
        public int DefaultVideoRewardCap = 5;
        public int RestrictedVideoRewardCap = 1;
        public int InviteFriendsForVideoLimit = 6;
        public int VideoRewardPeriodInHours = 6;        
        public int InvitedFriendsRewardCap = 4;
        /// <summary>
        /// Both strings stay empty until the grid supplies them.
        /// </summary>
        public string MinAppVersion = String.Empty;
        public string RateAppUrl = String.Empty;
                
        /// <summary>
        /// These three periods are instance fields, while GiveEnergyPopupPeriod and
        /// AskForEnergyPeriod are static, so parsing updates those two for every reader of the
        /// class.
        /// </summary>
        public int GiveEnergyPeriod = 20;
        public int GiftEnergyPeriod = 20;
        public int AcceptEnergyPeriod = 20;


        /// <summary>
        /// The readonly values from here on are fixed at construction and never set from the grid.
        /// </summary>
        public readonly float CircleCastExtents = 0.16f;
        public readonly float BubbleExtents = 0.3513851f;
        public readonly float CircleCastRubberBandCompensation = 0.01f;
        public readonly float CircleCastBubbleRubberBandCompensation = 0.3513851f; // BubbleExtents

        // Match Params
        public readonly int BombAppearThreshold = 20;
        public readonly int MaxAirBubblesPerLine = 3;
        /// <summary>
        /// The three appear chances add up to 1.0 (0.75 + 0.20 + 0.05).
        /// </summary>
        public readonly float NormalBubbleAppearChance = 0.75f;
        public readonly float CoinBubbleAppearChance = 0.20f;
        public readonly float BombBubbleAppearChance = 0.05f;
        public readonly float AutoFireTimeout = 5f;
        public readonly float FireTimeout = 0.2f;
        public readonly float BombScreenShakeVigor = 0.3f;
        public readonly float BubblePopSpeedDiffIntensity = 5f; // how many times the vertical movement speed is needed for beginning to shake
        public readonly float DisintegrationLineOffset = 2f;

        // Match Params
        public readonly int StartingLines = 2;
        public readonly int TutorialStartingLines = 3;
        public readonly float SpeedCeiling = 15f;
        public readonly float SpeedFloor = 15f;
        public readonly float LineSpawnSpeed = 8f;
        public readonly float FlightTimeFraction = 0.3f;
        public readonly int TrashStackSize = 8;
        public readonly int TrashThreshold = 2;

        //consumables
        public readonly int RefillEnergyCost = 100;
        public readonly int PlusEnergyAmount = 5;
        public readonly int PlusEnergyCost = 10;
        public readonly int PlusEnergyLargeAmount = 30;
        public readonly int PlusEnergyLargeCost = 10;
        /// <summary>
        /// Set from the "sT" key; when true, ParseGridConfig also completes the match tutorial if
        /// it is not done yet.
        /// </summary>
        public bool SkipTutorial { get; private set; }

        /// <summary>
        /// Static, so it is shared by all instances; ParseGridConfig clears it after posting the
        /// first-grid analytics hit.
        /// </summary>
        public static bool FirstGridLoaded;

        /// <summary>
        /// Receives the selected tournament's id, names, image URLs and reward thresholds in
        /// ParseTournamentConfig.
        /// </summary>
        private TournamentManager TournamentManager;

        /// <summary>
        /// True only when "tId" is 1, false for any other "tId" value, and left unchanged when
        /// "tId" is absent.
        /// </summary>
        public bool AltTutorial;

        public GridConfiguration(TournamentManager tournamentManager) {
            TournamentManager = tournamentManager;
        }

        #region grid sent Params

        /// <summary>
        /// Period for give energy popup
        /// </summary>
        public static int GiveEnergyPopupPeriod = 20;
        /// <summary>
        /// Period for ask for energy
        /// </summary>
        public static int AskForEnergyPeriod = 20;

        #endregion

        /// <summary>
        /// Call once during startup; until then DifficultyRanges is null and grid values are not
        /// parsed.
        /// </summary>
        public void Init() {
            // Seven ranges, listed with a first argument rising from 15 to 150; each call replaces
            // the whole array.
            DifficultyRanges = new[] {
                    new DifficultyRange(15, 5f, 7.99f), 
                    new DifficultyRange(35, 4f, 6.99f),
                    new DifficultyRange(60, 3.9f, 5.7f), 
                    new DifficultyRange(80, 3.8f, 5.2f), 
                    new DifficultyRange(100, 3.5f, 4.6f), 
                    new DifficultyRange(130, 3f, 4.99f), 
                    new DifficultyRange(150, 2f, 4.99f),
            };
            // The event payload is cast to JSONNode, so it must be the grid's JSON root.
            Main.Instance.EventBus.AddListener((int)EventPhaseBubbles.Default, (eventData) => {
                ParseGridConfig((JSONNode)eventData);
            });
            // Grid data might be loaded earlier than GridConfiguration is added to EventBus,
            // That's why we're manually checking it here
            if (Main.Instance.GridManager.Ready) {
                // If the event also fires later, the data is parsed twice. That works because the
                // fields are simply overwritten and the purchase configuration is cleared before
                // it is refilled.
                ParseGridConfig(Main.Instance.GridManager.JsonData);
            }
        }

        /// <summary>
        /// Short JSON keys used in the grid response; DefaultTournament and TournamentEndFormat are
        /// not keys but a fallback name and a date pattern.
        /// </summary>
        private struct Params {
            
            public const string RateThisAppUrl = "rateAppUrl";
            public const string Ext = "ext";
            public const string GridConfig = "gConf";
            public const string EnergyRegenSpan = "eRP";
            public const string CostOfEnergy = "eCD";
            public const string BaseEnergySlots = "eSt";
            public const string GiveEnergyPopupPeriod = "gEPRP";
            public const string GiveEnergyPeriod = "gvEP";
            public const string GiftEnergyPeriod = "gfEP";
            public const string AskForEnergyPeriod = "aFEP";
            public const string AcceptEnergyPeriod = "aEP";
            public const string MinAppVersion = "rMAV";
            public const string StatusRefreshInterval = "sRP";
            public const string FriendListSyncIntervalInMinutes = "fSRP";
            public const string InvitedFriendsRewardCap = "iFRC";
            public const string DefaultVideoRewardCap = "vRCNF";
            public const string RestrictedVideoRewardCap = "vRCD";
            public const string VideoRewardPeriodInHours = "vRCP";

            public const string IapPurchaseConfiguration = "bTSM";
            public const string DefaultConfiguration = "def";
            public const string VariableConfiguration = "var";
            public const string Threshold = "thr";

            public const string SkipTutorial = "sT";

            public const string GoogleAnalytics = "ga";

            public const string TutorialIndex = "tId";

            public const string LeaderboardsRefreshPeriod = "rRP";
            public const string TournamentConfiguration = "tC";

            public const string PreviousTournament = "pT";
            public const string CurrentTournament = "cT";
            public const string NextTournament = "nT";

            public const string Name = "name";
            public const string Id = "id";
            public const string TournamentImage = "tGU";
            public const string NewTournamentImage = "bU";
            public const string EndDate = "eD";
            /// <summary>
            /// Rank and Reward share the key "r".
            /// </summary>
            public const string Rank = "r";
            public const string BattlePoints = "bP";
            public const string Reward = "r";
            public const string RankDrop = "rD";
            public const string Amount = "a";
            public const string HeaderColor = "tGC";
            public const string CloseColor = "cBSC";
            public const string RewardGroups = "rG";
            public const string LowerBattlePoints = "loBPL";
            public const string DefaultTournament = "Default tournament";
            /// <summary>
            /// The literal T and Z are escaped so they match as characters, and AssumeUniversal
            /// makes the parser read the text as UTC.
            /// </summary>
            public const string TournamentEndFormat = "yyyy-MM-dd\\THH:mm:ss\\Z";
            public const string LocalizedEndDate = "lED";

            public const string TournamentHeader = "tH";
            
        };

        /// <summary>
        /// Null until Init runs.
        /// </summary>
        public DifficultyRange[] DifficultyRanges { get; private set; }
        /// <summary>
        /// Reset time, as produced by ToTimeMillis, of the tournament chosen as current; 0 means
        /// nothing known yet or the default tournament is in use.
        /// </summary>
        public long LeagueReset;

        /// <summary>
        /// Parse "data" node from grid response for all web configurations at specific rts version
        /// </summary>
        /// <param name="data">sent data from grid data request</param>
        private void ParseGridConfig(JSONNode data) {
            try {
                // Read before the "ext" check, so the rate URL is updated even when the rest of
                // the data is absent.
                RateAppUrl = data[Params.RateThisAppUrl];
                // Without "ext", nothing past the rate URL is read, and the return also skips the
                // first-grid analytics below.
                if (data[Params.Ext] == null) {
                    return;
                }

                if (data[Params.Ext] != null) {
                    if (data[Params.Ext][Params.TutorialIndex] != null) {
                        TutorialIndex = data[Params.Ext][Params.TutorialIndex].AsInt;
                        if (TutorialIndex == 1) {
                            AltTutorial = true;
                        } else {
                            AltTutorial = false;
                        }
                    }
                    if (data[Params.Ext][Params.SkipTutorial] != null) {
                        SkipTutorial = data[Params.Ext][Params.SkipTutorial].AsBool;
                        // The done check keeps repeated grid loads from completing the match
                        // tutorial again.
                        if (SkipTutorial && !Main.Instance.TutorialController.IsTutorialStepDone(TutorialController.SecondaryTutorialState.MatchTutorialDone)) {
                            Main.Instance.TutorialController.CompleteMatchTutorial();
                        }
                    }
                }

                if (data[Params.Ext][Params.GridConfig] != null) {
                    var gridConfig = data[Params.Ext][Params.GridConfig];
                    // Unlike the three video caps below, these keys are read without null checks,
                    // so the grid is expected to send each of them whenever "gConf" is present.
                    EnergyRegenSpan = gridConfig[Params.EnergyRegenSpan].AsInt;
                    CostOfEnergy = gridConfig[Params.CostOfEnergy].AsInt;
                    BaseEnergySlots = gridConfig[Params.BaseEnergySlots].AsInt;
                    GiveEnergyPopupPeriod = gridConfig[Params.GiveEnergyPopupPeriod].AsInt;

                    GiveEnergyPeriod = gridConfig[Params.GiveEnergyPeriod].AsInt;
                    GiftEnergyPeriod = gridConfig[Params.GiftEnergyPeriod].AsInt;
                    AskForEnergyPeriod = gridConfig[Params.AskForEnergyPeriod].AsInt;
                    AcceptEnergyPeriod = gridConfig[Params.AcceptEnergyPeriod].AsInt;

                    MinAppVersion = gridConfig[Params.MinAppVersion];
                    FriendStatusRefreshInterval = gridConfig[Params.StatusRefreshInterval].AsInt;
                    FriendListSyncIntervalInMinutes = gridConfig[Params.FriendListSyncIntervalInMinutes].AsInt;
                    InvitedFriendsRewardCap = gridConfig[Params.InvitedFriendsRewardCap].AsInt;
                    // The grid value is in minutes: for example, 30 becomes 1800 seconds.
                    RankingsRefreshIntervalInSeconds = gridConfig[Params.LeaderboardsRefreshPeriod].AsInt * 60; 
                    // Each of the three video settings keeps its current value when its key is
                    // missing.
                    if (gridConfig[Params.DefaultVideoRewardCap] != null) {
                        DefaultVideoRewardCap = gridConfig[Params.DefaultVideoRewardCap].AsInt;
                    }
                    if (gridConfig[Params.RestrictedVideoRewardCap] != null) {
                        RestrictedVideoRewardCap = gridConfig[Params.RestrictedVideoRewardCap].AsInt;
                    }
                    if (gridConfig[Params.VideoRewardPeriodInHours] != null) {
                        VideoRewardPeriodInHours = gridConfig[Params.VideoRewardPeriodInHours].AsInt;
                    }
                }
                
                // Parse IAP configuration
                if (data[Params.Ext] != null && data[Params.Ext][Params.IapPurchaseConfiguration] != null) {
                    JSONClass defaultItems = (JSONClass)data[Params.Ext][Params.IapPurchaseConfiguration][Params.DefaultConfiguration];
                    JSONClass variableItems = (JSONClass)data[Params.Ext][Params.IapPurchaseConfiguration][Params.VariableConfiguration];
                    int threshold = data[Params.Ext][Params.IapPurchaseConfiguration][Params.Threshold].AsInt;
                    // Clearing first means a repeat parse starts from an empty set, instead of
                    // adding the same screen keys again and keeping screens the grid no longer
                    // sends.
                    Main.Instance.StoreManager.PurchaseConfiguration.Clear();
                    // Parsing all possible configurations
                    foreach (JSONNode screenNode in defaultItems.Childs) {
                        var defaultItemsList = new List<string>();
                        var variableItemsList = new List<string>();
                        for (int i = 0; i < screenNode.Count; i++) {
                            defaultItemsList.Add(screenNode[i]);
                        }
                        for (int j = 0; j < variableItems[screenNode.Key].Count; j++) {
                            variableItemsList.Add(variableItems[screenNode.Key][j]);
                        }
                        var configuration = new StoreManager.ScreenIapConfiguration(threshold, variableItemsList, defaultItemsList);
                        Main.Instance.StoreManager.PurchaseConfiguration.Add(screenNode.Key, configuration);
                    }
                }
            } catch (Exception) {
            }
            
            // If it is first grid, then track char choice in analytics
            if (FirstGridLoaded) {
                if (Main.Instance.Tracker.IsTrackAll) {
                    // The character id is sent both as the event label and as custom dimension 35.
                    string characterName = Main.Instance.GlobalOptions.LocalUser.CharacterDefinition.GetId().ToString();
                    Main.Instance.Tracker.PostHit(
                        new EventBuilder()
                        .SetCategory("Specials")
                        .SetAction("Character")
                        .SetLabel(characterName)
                        .SetCustomDimension(35, characterName)
                        .Params);
                }
                // Persisted so that later grid loads, including those in later sessions that
                // restore the flag, skip this hit.
                FirstGridLoaded = false;
                UserPrefs.SetBool(FirstGridLoadedKey, FirstGridLoaded);
            }
        }

        /// <summary>
        /// Reads the live grid JSON on each call and compares the id with the previous, next and
        /// current tournaments in that order. It returns null when none match or when any lookup
        /// throws.
        /// </summary>
        public string GetTournamentNameFromId(string tournamentId) {
            try {
                var tournamentConfig = Main.Instance.GridManager.JsonData[Params.Ext][Params.TournamentConfiguration];
                if ((string)tournamentConfig[Params.PreviousTournament][Params.Id] == tournamentId) {
                    return tournamentConfig[Params.PreviousTournament][Params.Name];
                } else if ((string)tournamentConfig[Params.NextTournament][Params.Id] == tournamentId) {
                    return tournamentConfig[Params.NextTournament][Params.Name];
                } else if ((string)tournamentConfig[Params.CurrentTournament][Params.Id] == tournamentId) {
                    return tournamentConfig[Params.CurrentTournament][Params.Name];
                }
            } catch (Exception) {}
            return null;
        }

        /// <summary>
        /// Call after grid data is loaded. On any failure, the fallback at the end resets both
        /// names to the default tournament and sets LeagueReset to 0.
        /// </summary>
        public void ParseTournamentConfig() {
            bool defaultTournamentUsed = false;
            try {
                var tournamentConfig = Main.Instance.GridManager.JsonData[Params.Ext][Params.TournamentConfiguration];

                DateTime endDate = DateTime.UtcNow.AddYears(-1);

                // A tournament section that is absent leaves its end time at 0. For example, with
                // currentEndTime 0 any positive server time is greater than it, so the
                // next-tournament branch is chosen.
                long previousEndTime = 0;
                long currentEndTime = 0;
                long nextEndTime = 0;

                if (tournamentConfig[Params.PreviousTournament] != null) {
                    // TryParseExact's result is ignored. On a parse failure endDate becomes
                    // DateTime.MinValue, not the seed value one year back, and that converted
                    // value is still stored as the end time.
                    DateTime.TryParseExact((string)tournamentConfig[Params.PreviousTournament][Params.EndDate], Params.TournamentEndFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out endDate);
                    previousEndTime = endDate.ToTimeMillis();
                }
                if (tournamentConfig[Params.CurrentTournament] != null) {
                    DateTime.TryParseExact((string)tournamentConfig[Params.CurrentTournament][Params.EndDate], Params.TournamentEndFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out endDate);
                    currentEndTime = endDate.ToTimeMillis();
                }
                if (tournamentConfig[Params.NextTournament] != null) {
                    DateTime.TryParseExact((string)tournamentConfig[Params.NextTournament][Params.EndDate], Params.TournamentEndFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out endDate);
                    nextEndTime = endDate.ToTimeMillis();
                }

                // Example: previousEnd 100, currentEnd 200, server time 150 selects the third
                // branch, so current is the current tournament, previous is the previous
                // tournament, currentReset is 200 and PreviousResetTime is 100.
                var current = tournamentConfig;
                var previous = tournamentConfig;
                long currentReset = 0;
                // Before the previous tournament has ended, that tournament serves as both current
                // and previous, and there is no earlier reset to report.
                if (GlobalOptions.ServerTime < previousEndTime) {
                    current = current[Params.PreviousTournament];
                    previous = previous[Params.PreviousTournament];
                    currentReset = previousEndTime;
                    Main.Instance.TournamentManager.PreviousResetTime = 0;
                } else if (GlobalOptions.ServerTime > currentEndTime) {
                    current = current[Params.NextTournament];
                    previous = previous[Params.CurrentTournament];
                    currentReset = nextEndTime;
                    Main.Instance.TournamentManager.PreviousResetTime = currentEndTime;
                } else {
                    current = current[Params.CurrentTournament];
                    previous = previous[Params.PreviousTournament];
                    currentReset = currentEndTime;
                    Main.Instance.TournamentManager.PreviousResetTime = previousEndTime;
                }

                // Assigned without a null check; names and images below are only replaced when
                // present, so earlier values remain otherwise.
                TournamentManager.CurrentId = current[Params.Id];
                TournamentManager.PreviousResetDateFormatted = previous[Params.LocalizedEndDate];
                if (current[Params.Name] != null) {
                    TournamentManager.CurrentName = current[Params.Name];
                }
                if (current[Params.TournamentHeader] != null) {
                    TournamentManager.CurrentImageUrl = current[Params.TournamentHeader][Params.NewTournamentImage];
                    MainUiController.PreloadRawImage(TournamentManager.CurrentImageUrl);
                }
                if (previous[Params.Name] != null) {
                    TournamentManager.PreviousName = previous[Params.Name];
                }
                if (previous[Params.TournamentHeader] != null) {
                    TournamentManager.PreviousImageUrl = previous[Params.TournamentHeader][Params.NewTournamentImage];
                    MainUiController.PreloadRawImage(TournamentManager.PreviousImageUrl);
                }
                // Group i updates the reward entry at index i with its lower battle-point bound
                // and reward amount. The reward list must have at least as many entries as there
                // are groups, or the exception sends control to the default-tournament fallback.
                var rewardGroups = current[Params.RewardGroups] as JSONArray;
                for (int i = 0; i < rewardGroups.Count; i++) {
                    TournamentManager.TournamentRewards[i].Modify(
                        current[Params.RewardGroups][i][Params.LowerBattlePoints].AsInt,
                        current[Params.RewardGroups][i][Params.Reward][Params.Amount].AsInt);
                }

                rewardGroups = previous[Params.RewardGroups] as JSONArray;
                for (int i = 0; i < previous[Params.RewardGroups].Count; i++) {
                    TournamentManager.PreviousTournamentRewards[i].Modify(
                        previous[Params.RewardGroups][i][Params.LowerBattlePoints].AsInt,
                        previous[Params.RewardGroups][i][Params.Reward][Params.Amount].AsInt);
                }
                // Set only after every step above has succeeded; while it is false, the fallback
                // below runs.
                defaultTournamentUsed = true;
                // A fetch happens only when a known, nonzero reset time changes, so the first
                // successful parse after start, or after the fallback, does not fetch.
                if (LeagueReset != currentReset && LeagueReset != 0) {
                    TournamentManager.Fetch();
                }
                LeagueReset = currentReset;
            } catch (Exception) {
                // ignored
            }
            // set default reset name
            if (!defaultTournamentUsed) {
                TournamentManager.PreviousName = Params.DefaultTournament;
                TournamentManager.CurrentName = Params.DefaultTournament;
                LeagueReset = 0;
            }
        }
    }
}
