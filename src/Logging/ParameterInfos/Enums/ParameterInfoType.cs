namespace Cynorix.InteractionManagement.Logging.ParameterInfos.Enums
{
    /// <summary>
    /// The kind of a serialized parameter info.
    /// </summary>
    internal enum ParameterInfoType : byte
    {
        /// <summary>
        /// Stored as one byte in the stream; values must not change once written.
        /// </summary>
        NullParameterInfo = 0,
        BaseTypeParameterInfo = 1,
        CynorixDatatypeParameterInfo = 2,
        InteractorParameterInfo = 3
    }
}
