/*
 * Loads, swaps and drives the character models for the local and the remote player. Each side has
 * a main character and a bot character, and nearly every method makes the same call on both. Load
 * instantiates prefabs from Resources and records the loaded type, so loading the same type again
 * does nothing and the value Last unloads. The game-state hooks pass each scene transition on to
 * every loaded controller. SetLocalState and SetRemoteState map the current game state to a scene
 * value, reseed randomness and force an animation update. The two sides share battle stance
 * indices so that matching characters can be given different stances.
 */
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Character
{
    public class CharactersController
    {
        /// <summary>
        /// Prefab paths under a Resources folder, indexed by (int)CharacterDefinition.Type, so
        /// entry i belongs to type value i. BotCharacters uses the same order.
        /// </summary>
        private readonly string[] MainCharacters =
        {
            "Characters/zack/zack",
            "Characters/eve/eve",
            "Characters/default/default"
        };

        private readonly string[] BotCharacters =
        {
            "Characters/zackBot/zackBot",
            "Characters/eveBot/eveBot",
            "Characters/defaultBot/defaultBot"
        };

        /// <summary>
        /// Seconds of Time.time that must pass before the same character type plays its intro
        /// again.
        /// </summary>
        private const float MinIntroTimeout = 10f;
        /// <summary>
        /// Applied to the remote main character's animation-event sounds on every OnSceneUpdate.
        /// </summary>
        private const float RemoteSoundVolume = 0.6f;
        private const string Tag = "CharactersController";
        /// <summary>
        /// Resource path handed to LoadASM on each newly instantiated character.
        /// </summary>
        private const string CharacterASM = "Characters/CharacterASM";

        /// <summary>
        /// -1 means no stance has been chosen yet for this scene. OnScenePreEnter resets both to
        /// -1, and UpdateBattleStanceAnimationIndex sets 0 or 1.
        /// </summary>
        private int LocalBattleStanceAnimationIndex = -1;
        private int RemoteBattleStanceAnimationIndex = -1;

        /// <summary>
        /// Last Time.time an intro was played, with one entry per character type. 0 means never,
        /// which the check in LoadLocalCharacters treats as due.
        /// </summary>
        private float[] LastCharacterIntroTime = new float[3];

        /// <summary>
        /// Type.Last marks an empty slot. Load compares against these fields to skip reloading.
        /// </summary>
        private CharacterDefinition.Type LocalMainCharacterType = CharacterDefinition.Type.Last;
        private CharacterDefinition.Type LocalBotCharacterType = CharacterDefinition.Type.Last;
        private CharacterDefinition.Type RemoteMainCharacterType = CharacterDefinition.Type.Last;
        private CharacterDefinition.Type RemoteBotCharacterType = CharacterDefinition.Type.Last;

        /// <summary>
        /// Compares only the main types. It is also true when neither side is loaded, since both
        /// start as Last.
        /// </summary>
        public bool IsLocalAndRemoteSame => (LocalMainCharacterType == RemoteMainCharacterType);

        public MainCharacterController LocalMainCharacterController
        {
            get;
            private set;
        }

        public BotCharacterController LocalBotCharacterController
        {
            get;
            private set;
        }

        public MainCharacterController RemoteMainCharacterController
        {
            get;
            private set;
        }

        public BotCharacterController RemoteBotCharacterController
        {
            get;
            private set;
        }

        /// <summary>
        /// Set only by UpdateRemoteBackgroundIndex and 0 until then.
        /// </summary>
        public int RemoteBackgroundIndex { get; private set; }

        #region Load
        /// <summary>
        /// Replaces the character in one slot. It returns early when the slot already holds type,
        /// otherwise it destroys the old instance, and for Last it leaves the slot null. activeType
        /// and baseCharacterController are the caller's fields, updated in place through ref. The
        /// main prefab receives type as its second SetCharacter argument, while the bot prefab
        /// receives Bot offset by the type value. Local instances use animation layer 0 and remote
        /// ones use layer 1.
        /// </summary>
        private void Load<T>(CharacterDefinition.Type type, bool isMainCharacter, ref CharacterDefinition.Type activeType, ref T baseCharacterController, bool isLocal)
            where T : BaseCharacterController
        {
            if (activeType == type)
            {
                return;
            }

            activeType = type;

            // Destroy old character.
            if (baseCharacterController != null)
            {
                // DestroyImmediate removes the old object at once rather than at the end of the
                // frame, so the old and new instances never exist together.
                Object.DestroyImmediate(baseCharacterController.gameObject);
            }

            // Load new character.
            if (type == CharacterDefinition.Type.Last)
            {
                baseCharacterController = null;
                return;
            }

            // (int)type indexes the three-entry arrays, so only type values 0 to 2 load a prefab.
            string path = isMainCharacter ? MainCharacters[(int) type] : BotCharacters[(int) type];
            GameObject resource = Resources.Load<GameObject>(path);
            Assert.NotNull(resource, path, "Character load failed!");

            GameObject go = Object.Instantiate(resource) as GameObject;
            Assert.NotNull(go, path, "Character instantiate failed!");
            // The suffix tells local and remote copies of the same prefab apart in the hierarchy;
            // a prefab named zack becomes zack_Local or zack_Remote.
            go.name = $"{resource.name}_{(isLocal ? "Local" : "Remote")}";

            baseCharacterController = go.GetComponent<T>();
            Assert.NotNull(go, path, "Character must have controller attached!");

            // Init.
            baseCharacterController.LoadASM(CharacterASM);
            go.transform.parent = Main.Instance.transform;
            go.SetActive(true);
            baseCharacterController.Init();

            // Set target layer index.
            baseCharacterController.CharacterAnimationEvents.ActiveLayerIndex = isLocal ? 0 : 1;

            // Set character.
            baseCharacterController.SetCharacter(
                (int)type,
                (int)(isMainCharacter ? type : CharacterDefinition.Type.Bot + (int)type));
        }
        #endregion Load

        /// <summary>
        /// Matches the state by identity against the manager's states. Any other state, including
        /// null, gives Hidden, which makes SetLocalState and SetRemoteState hide the characters.
        /// </summary>
        private BaseCharacterController.SceneEnum GetSceneFromState(BaseGameState state)
        {
            var scene = BaseCharacterController.SceneEnum.Home;

            if (state == Main.Instance.GameStateManager.HomeState)
            {
                scene = BaseCharacterController.SceneEnum.Home;
            }
            else if (state == Main.Instance.GameStateManager.PreMatchState)
            {
                scene = BaseCharacterController.SceneEnum.PreMatch;
            }
            else if (state == Main.Instance.GameStateManager.MatchState)
            {
                scene = BaseCharacterController.SceneEnum.Match;
            }
            else if (state == Main.Instance.GameStateManager.PostMatchState)
            {
                scene = BaseCharacterController.SceneEnum.PostMatch;
            }
            else if (state == Main.Instance.GameStateManager.CharacterSelectionState)
            {
                scene = BaseCharacterController.SceneEnum.CharacterSelection;
            }
            else
            {
                scene = BaseCharacterController.SceneEnum.Hidden;
            }

            return scene;
        }

        /// <summary>
        /// Marks each side tired when that user's energy is exactly 0, and updates the bot together
        /// with the main. The remote side is skipped when its main type is Bot.
        /// </summary>
        private void UpdateTired()
        {
            if (LocalMainCharacterController != null)
            {
                bool tired = (Main.Instance.GlobalOptions.LocalUser.Energy == 0);
                LocalMainCharacterController.SetTired(tired);
                LocalBotCharacterController.SetTired(tired);
            }

            if (RemoteMainCharacterController != null && RemoteMainCharacterType != CharacterDefinition.Type.Bot)
            {
                bool tired = (Main.Instance.GlobalOptions.RemoteUser.Energy == 0);
                RemoteMainCharacterController.SetTired(tired);
                RemoteBotCharacterController.SetTired(tired);
            }
        }

        #region Update character
        /// <summary>
        /// Loads the local main and bot for type, then plays their intro unless the same type
        /// already played one within the last MinIntroTimeout seconds.
        /// </summary>
        public void LoadLocalCharacters(CharacterDefinition.Type type)
        {
            if (LocalMainCharacterType == type)
            {
                return;
            }

            // Properties cannot be passed by ref, so each controller is copied to a local, passed
            // to Load and written back.
            MainCharacterController mcc = LocalMainCharacterController;
            Load(type, true, ref LocalMainCharacterType, ref mcc, true);
            LocalMainCharacterController = mcc;

            BotCharacterController bcc = LocalBotCharacterController;
            Load(type, false, ref LocalBotCharacterType, ref bcc, true);
            LocalBotCharacterController = bcc;

            // Last unloads the characters, so there is no intro to play.
            if (type == CharacterDefinition.Type.Last)
            {
                return;
            }

            // Example: an intro at Time.time 5 blocks another for that type until more than 10
            // seconds have passed. A reload at 12 is silent, while one at 16 plays. A reload of
            // the same type returns early above, so this check applies when switching away and
            // back.
            float lastCharacterIntroTime = LastCharacterIntroTime[(int) type];
            if (lastCharacterIntroTime <= 0 || (Time.time - lastCharacterIntroTime > MinIntroTimeout))
            {
                // LocalMainCharacterType equals type here, since Load has just set it.
                LastCharacterIntroTime[(int) LocalMainCharacterType] = Time.time;
                if (LocalMainCharacterController != null)
                {
                    LocalMainCharacterController.SetIntro();
                }

                if (LocalBotCharacterController != null)
                {
                    LocalBotCharacterController.SetIntro();
                }
            }
        }

        /// <summary>
        /// Needs the local characters to be loaded, because unlike SetRemoteCharacters there is no
        /// null check.
        /// </summary>
        public void SetLocalCharacters(bool showMain, bool showBot, Transform target)
        {
            LocalMainCharacterController.MoveTo(target);
            LocalBotCharacterController.MoveTo(target);

            LocalMainCharacterController.gameObject.SetActive(showMain);
            LocalBotCharacterController.gameObject.SetActive(showBot);
        }

        /// <summary>
        /// Unlike the local load, no intro is played. Instead the new remote characters are brought
        /// to the current game state straight away.
        /// </summary>
        public void LoadRemoteCharacters(CharacterDefinition.Type type)
        {
            if (RemoteMainCharacterType == type)
            {
                return;
            }

            MainCharacterController mcc = RemoteMainCharacterController;
            Load(type, true, ref RemoteMainCharacterType, ref mcc, false);
            RemoteMainCharacterController = mcc;

            BotCharacterController bcc = RemoteBotCharacterController;
            Load(type, false, ref RemoteBotCharacterType, ref bcc, false);
            RemoteBotCharacterController = bcc;

            SetRemoteState(Main.Instance.GameStateManager.CurrentState);
        }

        /// <summary>
        /// Expects the remote characters to be loaded. Both get the same skin index.
        /// </summary>
        public void SetRemoteCharactersSkinIndex(int skinIndex)
        {
            MainCharacterController mcc = RemoteMainCharacterController;
            mcc.SetSkinIndex(skinIndex);

            BotCharacterController bcc = RemoteBotCharacterController;
            bcc.SetSkinIndex(skinIndex);
        }

        public void SetRemoteCharacters(bool showMain, bool showBot, Transform target)
        {
            if (RemoteMainCharacterController == null)
            {
                return;
            }

            RemoteMainCharacterController.MoveTo(target);
            RemoteBotCharacterController.MoveTo(target);

            RemoteMainCharacterController.gameObject.SetActive(showMain);
            RemoteBotCharacterController.gameObject.SetActive(showBot);
        }

        /// <summary>
        /// Both local characters share one seed.
        /// </summary>
        public void UpdateLocalRandom()
        {
            if (LocalMainCharacterController == null)
            {
                return;
            }

            // The local and remote seeds add different constants to the same millisecond clock, so
            // the two sides get different seeds even when reseeded in the same millisecond. The
            // long sum is narrowed to int.
            int randomSeed = (int) (TimeUtils.CurrentTimeMillis + 4919L);

            LocalMainCharacterController.SetRandomSeed(randomSeed);
            LocalBotCharacterController.SetRandomSeed(randomSeed);
        }

        public void UpdateRemoteRandom()
        {
            if (RemoteMainCharacterController == null)
            {
                return;
            }

            var randomSeed = (int) (TimeUtils.CurrentTimeMillis + 9015L);

            RemoteMainCharacterController.SetRandomSeed(randomSeed);
            RemoteBotCharacterController.SetRandomSeed(randomSeed);
        }

        /// <summary>
        /// Brings the local characters into the scene for state. Each one is reseeded, gets
        /// OnSceneEnter, has its scene set and a scene change flagged, and is forced to update.
        /// Both are hidden when the state maps to Hidden, and nothing happens if they are not
        /// loaded.
        /// </summary>
        public void SetLocalState(BaseGameState state)
        {
            if (LocalMainCharacterController == null)
            {
                return;
            }

            UpdateLocalRandom();

            LocalMainCharacterController.OnSceneEnter();
            LocalBotCharacterController.OnSceneEnter();

            BaseCharacterController.SceneEnum scene = GetSceneFromState(state);

            LocalMainCharacterController.SetScene(scene);
            LocalMainCharacterController.SetSceneChange();
            LocalMainCharacterController.ForceUpdate();

            LocalBotCharacterController.SetScene(scene);
            LocalBotCharacterController.SetSceneChange();
            LocalBotCharacterController.ForceUpdate();

            // The null target is passed only on this hiding path.
            if (scene == BaseCharacterController.SceneEnum.Hidden)
            {
                SetLocalCharacters(false, false, null);
            }
        }

        /// <summary>
        /// Remote counterpart of SetLocalState, also called by LoadRemoteCharacters after a swap.
        /// </summary>
        public void SetRemoteState(BaseGameState state)
        {
            if (RemoteMainCharacterController == null)
            {
                return;
            }

            UpdateRemoteRandom();

            RemoteMainCharacterController.OnSceneEnter();
            RemoteBotCharacterController.OnSceneEnter();

            BaseCharacterController.SceneEnum scene = GetSceneFromState(state);

            RemoteMainCharacterController.SetScene(scene);
            RemoteMainCharacterController.SetSceneChange();
            RemoteMainCharacterController.ForceUpdate();

            RemoteBotCharacterController.SetScene(scene);
            RemoteBotCharacterController.SetSceneChange();
            RemoteBotCharacterController.ForceUpdate();

            if (scene == BaseCharacterController.SceneEnum.Hidden)
            {
                SetRemoteCharacters(false, false, null);
            }
        }

        /// <summary>
        /// Sets win and loss mirrored across the two sides: Win makes the local side win and the
        /// remote side lose, and Loss does the reverse. Any other end state changes nothing, and
        /// forceSceneChange is then ignored. All four controllers must be loaded.
        /// </summary>
        public void SetMatchResult(GlobalOptions.EndStateEnum endState, bool forceSceneChange)
        {
            bool setSceneChange = false;

            if (endState == GlobalOptions.EndStateEnum.Win)
            {
                setSceneChange = true;
                LocalMainCharacterController.SetWin();
                LocalBotCharacterController.SetWin();
                RemoteMainCharacterController.SetLoss();
                RemoteBotCharacterController.SetLoss();
            }
            else if (endState == GlobalOptions.EndStateEnum.Loss)
            {
                setSceneChange = true;
                LocalMainCharacterController.SetLoss();
                LocalBotCharacterController.SetLoss();
                RemoteMainCharacterController.SetWin();
                RemoteBotCharacterController.SetWin();
            }

            if (forceSceneChange && setSceneChange)
            {
                LocalMainCharacterController.SetSceneChange();
                LocalBotCharacterController.SetSceneChange();
                RemoteMainCharacterController.SetSceneChange();
                RemoteBotCharacterController.SetSceneChange();
            }
        }

        /// <summary>
        /// Without force this does nothing. The main and the bot are checked for null separately,
        /// so a loaded main with no bot still gets its refill.
        /// </summary>
        public void OnLocalEnergyRefill(bool force)
        {
            if (!force)
            {
                return;
            }

            if (LocalMainCharacterController == null)
            {
                return;
            }

            LocalMainCharacterController.SetEnergyRefill();

            if (LocalBotCharacterController == null)
            {
                return;
            }

            LocalBotCharacterController.SetEnergyRefill();
        }

        /// <summary>
        /// Unlike UpdateTired, this does not skip a remote of type Bot.
        /// </summary>
        public void OnRemoteEnergyRefill()
        {
            if (RemoteMainCharacterController == null)
            {
                return;
            }

            RemoteMainCharacterController.SetEnergyRefill();
            RemoteBotCharacterController.SetEnergyRefill();
        }

        #region BattleStance
        /// <summary>
        /// When both sides use the same main character and the other side has already picked, this
        /// side takes the other index, so 1 becomes 0 and 0 becomes 1. Otherwise it picks 0 or 1 at
        /// random, because the upper bound of the int Random.Range is exclusive. Example: local
        /// picks 1 first, so a remote of the same type then gets 0.
        /// </summary>
        private void UpdateBattleStanceAnimationIndex(ref int animationIndex, int otherAnimationIndex)
        {
            if (IsLocalAndRemoteSame && otherAnimationIndex != -1)
            {
                animationIndex = otherAnimationIndex > 0 ? 0 : 1;
            }
            else
            {
                animationIndex = Random.Range(0, 2);
            }
        }
        #endregion BattleStance

        #region UpdateBackground
        public void UpdateRemoteBackgroundIndex()
        {
            // The int overload of Random.Range excludes 100, so the result is 0 to 99.
            RemoteBackgroundIndex = Random.Range(0, 100);
        }

        /// <summary>
        /// The first side to call this after OnScenePreEnter picks freely. The second side's choice
        /// depends on it through UpdateBattleStanceAnimationIndex.
        /// </summary>
        public void SetLocalBattleStance()
        {
            if (LocalMainCharacterController == null)
            {
                return;
            }

            UpdateBattleStanceAnimationIndex(ref LocalBattleStanceAnimationIndex, RemoteBattleStanceAnimationIndex);
            LocalMainCharacterController.SetAnimationIndex(LocalBattleStanceAnimationIndex);
            LocalBotCharacterController.SetAnimationIndex(LocalBattleStanceAnimationIndex);

            LocalMainCharacterController.SetBattleStance();
            LocalBotCharacterController.SetBattleStance();
        }

        public void SetRemoteBattleStance()
        {
            if (RemoteMainCharacterController == null)
            {
                return;
            }

            UpdateBattleStanceAnimationIndex(ref RemoteBattleStanceAnimationIndex, LocalBattleStanceAnimationIndex);
            RemoteMainCharacterController.SetAnimationIndex(RemoteBattleStanceAnimationIndex);
            RemoteBotCharacterController.SetAnimationIndex(RemoteBattleStanceAnimationIndex);

            RemoteMainCharacterController.SetBattleStance();
            RemoteBotCharacterController.SetBattleStance();
        }

        /// <summary>
        /// Requires the local characters to be loaded.
        /// </summary>
        public void SetLocalOpponentLeft()
        {
            LocalMainCharacterController.SetOpponentLeft();
            LocalBotCharacterController.SetOpponentLeft();
        }
        #endregion UpdateBackground
        #endregion Update character

        #region GameState
        /// <summary>
        /// Clearing the stance indices here lets each scene choose new battle stances.
        /// </summary>
        public void OnScenePreEnter(BaseGameState previousState, BaseGameState state)
        {
            LocalBattleStanceAnimationIndex = -1;
            RemoteBattleStanceAnimationIndex = -1;

            if (LocalMainCharacterController != null)
            {
                LocalMainCharacterController.OnScenePreEnter();
                LocalBotCharacterController.OnScenePreEnter();
            }

            if (RemoteMainCharacterController != null)
            {
                RemoteMainCharacterController.OnScenePreEnter();
                RemoteBotCharacterController.OnScenePreEnter();
            }
        }

        /// <summary>
        /// Order: the controllers get OnSceneEnter and tiredness is refreshed. The tired transition
        /// plays when returning from post-match with no energy. Then SetLocalState and
        /// SetRemoteState run, and they call OnSceneEnter on the controllers again.
        /// </summary>
        public void OnSceneEnter(BaseGameState previousState, BaseGameState state)
        {
            if (LocalMainCharacterController != null)
            {
                LocalMainCharacterController.OnSceneEnter();
                LocalBotCharacterController.OnSceneEnter();
            }

            if (RemoteMainCharacterController != null)
            {
                RemoteMainCharacterController.OnSceneEnter();
                RemoteBotCharacterController.OnSceneEnter();
            }

            UpdateTired();

            if ((previousState == Main.Instance.GameStateManager.PostMatchState) &&
                (Main.Instance.GlobalOptions.LocalUser.Energy == 0))
            {
                LocalMainCharacterController.SetTiredTransition();
                LocalBotCharacterController.SetTiredTransition();
            }

            SetLocalState(state);
            SetRemoteState(state);
        }
        
        public void OnScenePreExit(BaseGameState state, BaseGameState nextState)
        {
            if (LocalMainCharacterController != null)
            {
                LocalMainCharacterController.OnScenePreExit();
                LocalBotCharacterController.OnScenePreExit();
            }

            if (RemoteMainCharacterController != null)
            {
                RemoteMainCharacterController.OnScenePreExit();
                RemoteBotCharacterController.OnScenePreExit();
            }
        }
        
        public void OnSceneExit(BaseGameState state, BaseGameState nextState)
        {
            if (LocalMainCharacterController != null)
            {
                LocalMainCharacterController.OnSceneExit();
                LocalBotCharacterController.OnSceneExit();
            }

            if (RemoteMainCharacterController != null)
            {
                RemoteMainCharacterController.OnSceneExit();
                RemoteBotCharacterController.OnSceneExit();
            }
        }
        #endregion GameState

        #region Update
        /// <summary>
        /// Re-reads energy for tiredness on each call and reapplies the remote sound volume.
        /// </summary>
        public void OnSceneUpdate()
        {
            UpdateTired();

            if (RemoteMainCharacterController != null)
            {
                RemoteMainCharacterController.CharacterAnimationEvents.SetSoundVolume(RemoteSoundVolume);
            }
        }
        #endregion Update
    }
}
