namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// The threads that callbacks and events are invoked on.
    /// </summary>
    public enum InvocationThreadConfiguration
    {
        /// <summary>
        /// One invoke thread is shared by all loaded objects.
        /// </summary>
        SharedThread = 0,

        /// <summary>
        /// Each loaded object gets an invoke thread of its own.
        /// </summary>
        OneThreadPerDtmObject = 1
    }
}
