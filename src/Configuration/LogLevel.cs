namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// The level of the logged interactions.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Nothing is logged.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Loads, calls, properties, events and callbacks are logged without their parameters.
        /// </summary>
        Calls = 1,

        /// <summary>
        /// Everything is logged, with parameters, return values and out parameters.
        /// </summary>
        Full = 2
    }
}
