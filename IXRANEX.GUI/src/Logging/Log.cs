namespace IXRANEX.Logging
{
    /// <summary>
    /// The log that a panel holds.
    /// </summary>
    public class Log
    {
    }
}
