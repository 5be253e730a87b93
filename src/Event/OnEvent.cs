namespace Renrebex.Event
{
    /// <summary>
    /// This is a general callback function template used in event dispatching system.
    /// </summary>
    public delegate void OnEvent(object eventData);
}
