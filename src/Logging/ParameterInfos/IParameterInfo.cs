using System.IO;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    /// <summary>
    /// A logged parameter, return value or out parameter.
    /// </summary>
    public interface IParameterInfo
    {
        /// <summary>
        /// Gets the logged value (or its representation).
        /// </summary>
        object Parameter { get; }

        /// <summary>
        /// Gets the full name of the type of the logged value.
        /// </summary>
        string ParameterType { get; }

        /// <summary>
        /// Gets a value indicating whether the logged value was <see langword="null"/>.
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// Writes the parameter info to a stream; <see cref="ParameterInfoFactory.CreateParameterInfoFromStream"/> reads it back.
        /// </summary>
        void WriteTo(Stream stream);
    }
}
