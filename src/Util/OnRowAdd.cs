namespace Renrebex.Util
{
    /// <summary>
    /// This is a general callback function template used when a logger row is added.
    /// </summary>
    public delegate void OnRowAdd(LoggerRow row);
}
