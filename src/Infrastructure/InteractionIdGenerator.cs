namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// This class is used to generate unique interaction-IDs.
    /// </summary>
    internal class InteractionIdGenerator : IInteractionIdGenerator
    {
        /// <summary>
        /// Returns the current value, then advances: the first call gives 0, the next 1.
        /// </summary>
        private uint _nextInteractionId;

        /// <inheritdoc />
        public uint GenerateInteractionId => _nextInteractionId++;
    }
}
