namespace Cynorix.InteractionManagement.Logging.ParameterInfos.Enums
{
    /// <summary>
    /// The format version of a serialized parameter info.
    /// </summary>
    internal enum ParameterInfoVersion : byte
    {
        /// <summary>
        /// Written as a byte after the type byte; the factory reads only this value.
        /// </summary>
        Version1 = 1
    }
}
