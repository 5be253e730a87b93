/// <summary>
/// This is a general callback function template used when energy has changed.
/// </summary>
namespace Renrebex.BubbleShooterBattle.Models {
    /// <summary>
    /// Receives old and new values of energy, slot count and the unlimited flag together, so a
    /// listener can compare each pair.
    /// </summary>
    public delegate void OnEnergyChangedDelegate(int oldEnergy, 
                                                 int newEnergy, 
                                                 int oldEnergySlots, 
                                                 int newEnergySlots, 
                                                 bool oldUnlimitedEnergy, 
                                                 bool newUnlimitedEnergy);
}
