namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// Provides unique interaction-IDs.
    /// </summary>
    internal interface IInteractionIdGenerator
    {
        /// <summary>
        /// Gets a new unique interaction-ID.
        /// </summary>
        uint GenerateInteractionId { get; }
    }
}
