/*
 * Checks the order of calls in a state change and the static flags StateManager keeps. It uses a
 * probe state that logs each OnEnter and OnPreExit call with the other state, the data and the
 * StateChanging value at the time of the call.
 */
using System.Collections.Generic;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.StateManagement;
using UnityEngine;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class StateMachineTests {
        private class ProbeState : BaseGameState {
            public readonly List<string> Calls;

            public ProbeState(List<string> calls) {
                Calls = calls;
            }

            public override void OnEnter(BaseGameState previousState, object data) {
                Calls.Add("enter " + Name(previousState) + " " + data + " " + StateManager.StateChanging);
            }

            public override void OnPreExit(BaseGameState nextState, object data) {
                Calls.Add("pre-exit " + Name(nextState) + " " + data + " " + StateManager.StateChanging);
            }

            private string Name(BaseGameState state) {
                // Names the other state relative to this one: self, null or other.
                return state == this ? "self" : state == null ? "null" : "other";
            }
        }

        [Fact]
        public void ChangeRunsPreExitThenEnterAndIsFlaggedWhileItRuns() {
            Game.Start();
            BsbGameStateManager states = Main.Instance.GameStateManager;
            List<string> calls = new List<string>();
            ProbeState first = new ProbeState(calls);
            ProbeState second = new ProbeState(calls);

            states.ChangeState(first);
            states.ChangeState(second, "data");

            // Entering first from the start state has null data, hence the two spaces. The second
            // change calls first's pre-exit before second's enter, both with the data and with
            // StateChanging true. The flag is false again once ChangeState returns.
            Assert.Equal(new[] { "enter other  True", "pre-exit other data True", "enter other data True" }, calls);
            Assert.False(StateManager.StateChanging);
            Assert.Same(second, states.CurrentState);
        }

        [Fact]
        public void ActionIsFlaggedForTheFrameAndClearedAfterIt() {
            Game.Start();

            // Dialog actions and game actions both set ActionTriggeredInUpdate, which stays set
            // until the next EngineHost.Frame.
            Main.Instance.DialogStateManager.OnAction(DialogAction.Close, null);
            Assert.True(StateManager.ActionTriggeredInUpdate);
            EngineHost.Frame();
            Assert.False(StateManager.ActionTriggeredInUpdate);

            Main.Instance.GameStateManager.OnAction(GameAction.Close, null);
            Assert.True(StateManager.ActionTriggeredInUpdate);
            EngineHost.Frame();
            Assert.False(StateManager.ActionTriggeredInUpdate);
        }
    }
}
