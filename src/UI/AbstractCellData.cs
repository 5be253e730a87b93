namespace Renrebex.UI {
    /// <summary>The data of one row of a ScrollViewController.</summary>
    public abstract class AbstractCellData {
    }
}
