/*
 * Holds, for each store screen name, which in-app purchase items to offer: a threshold plus a
 * variable and a default item list. The dictionary starts empty, and each configuration keeps the
 * lists it is given rather than copies of them.
 */
using System.Collections.Generic;

namespace Renrebex.BubbleShooterBattle.Purchase {
    public class StoreManager {
        /// <summary>The in-app purchase items that each store screen offers, by screen name.</summary>
        public readonly Dictionary<string, ScreenIapConfiguration> PurchaseConfiguration = new Dictionary<string, ScreenIapConfiguration>();

        public class ScreenIapConfiguration {
            public readonly int Threshold;
            public readonly List<string> VariableItems;
            public readonly List<string> DefaultItems;

            public ScreenIapConfiguration(int threshold, List<string> variableItems, List<string> defaultItems) {
                Threshold = threshold;
                VariableItems = variableItems;
                DefaultItems = defaultItems;
            }
        }
    }
}
