/*
 * Records finished tutorial steps as booleans in UserPrefs, keyed "tutorial." plus the step's enum
 * name, such as tutorial.MatchTutorialDone; a step never recorded reads as not done.
 */
using Renrebex.Util;

namespace Renrebex.BubbleShooterBattle {
    /// <summary>The tutorial steps done so far, kept in UserPrefs.</summary>
    public class TutorialController {
        public enum SecondaryTutorialState {
            MatchTutorialDone
        }

        public bool IsTutorialStepDone(SecondaryTutorialState step) {
            return UserPrefs.GetBool("tutorial." + step, false);
        }

        public void CompleteMatchTutorial() {
            UserPrefs.SetBool("tutorial." + SecondaryTutorialState.MatchTutorialDone, true);
        }
    }
}
