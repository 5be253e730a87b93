/*
 * Creates every game manager when it wakes and publishes itself as Main.Instance, which the
 * screens' own Awake use to reach their states. On Start it enters the sign-in state. Each Update
 * runs the current game state and then the tournament. LateUpdate clears the shared action flag,
 * so the flag marks only actions taken since the last frame's LateUpdate.
 */
using Renrebex.Analytics.Google;
using Renrebex.Analytics.Tracking;
using Renrebex.BubbleShooterBattle.Ads;
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.BubbleShooterBattle.Purchase;
using Renrebex.BubbleShooterBattle.Social;
using Renrebex.Event;
using Renrebex.StateManagement;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle {
    /// <summary>
    /// The start that the engine calls: creates the game's managers on Awake, enters the sign-in
    /// state on Start and runs the game state and the tournament each frame.
    /// </summary>
    public class Main : MonoBehaviour {
        /// <summary>
        /// Set in Awake and read by every controller that registers with a state, so Main must wake
        /// before them.
        /// </summary>
        public static Main Instance;

        /// <summary>
        /// Plain public fields, filled by whoever builds the scene before Main wakes.
        /// </summary>
        public Canvas Canvas;
        public InProgressDialogController InProgressDialogController;

        public GlobalOptions GlobalOptions { get; private set; }
        public EventBus EventBus { get; private set; }
        public GridManager GridManager { get; private set; }
        public TutorialController TutorialController { get; private set; }
        public StoreManager StoreManager { get; private set; }
        public Tracker Tracker { get; private set; }
        public TrackingManager TrackingManager { get; private set; }
        public SocialManager SocialManager { get; private set; }
        public MessagingManager MessagingManager { get; private set; }
        public MultiplayerManager MultiplayerManager { get; private set; }
        public RankingManager RankingManager { get; private set; }
        public TournamentManager TournamentManager { get; private set; }
        public GridConfiguration GridConfiguration { get; private set; }
        public BsbGameStateManager GameStateManager { get; private set; }
        public BsbDialogStateManager DialogStateManager { get; private set; }
        public BSBAdManager AdManager { get; private set; }

        private void Awake() {
            Instance = this;
            GlobalOptions = new GlobalOptions();
            EventBus = new EventBus();
            GridManager = new GridManager();
            TutorialController = new TutorialController();
            StoreManager = new StoreManager();
            Tracker = new Tracker();
            TrackingManager = new TrackingManager();
            SocialManager = new SocialManager();
            MessagingManager = new MessagingManager();
            MultiplayerManager = new MultiplayerManager(new StandInBackend());
            RankingManager = new RankingManager();
            TournamentManager = new TournamentManager();
            // Made after TournamentManager because its constructor takes that manager.
            GridConfiguration = new GridConfiguration(TournamentManager);
            GameStateManager = new BsbGameStateManager();
            DialogStateManager = new BsbDialogStateManager();
            AdManager = new BSBAdManager();

            // The first-grid flag comes from user prefs, true when never saved, and is set before
            // GridConfiguration.Init runs.
            GridConfiguration.FirstGridLoaded = UserPrefs.GetBool(GridConfiguration.FirstGridLoadedKey, true);
            MultiplayerManager.Init();
            TournamentManager.Init();
            GridConfiguration.Init();
            // Every event in the default bubble phase makes the grid configuration re-read the
            // tournament config.
            EventBus.AddListener((int)EventPhaseBubbles.Default, eventData => GridConfiguration.ParseTournamentConfig());
        }

        private void Start() {
            GameStateManager.ChangeState(GameStateManager.SignInState);
        }

        private void Update() {
            GameStateManager.OnUpdate();
            TournamentManager.OnUpdate();
        }

        private void LateUpdate() {
            // Runs after all Update calls each frame, so a flag set by either manager's OnAction
            // is cleared once the frame ends.
            StateManager.ActionTriggeredInUpdate = false;
        }
    }
}
