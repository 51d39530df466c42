using System.IO;

using Cynorix.InteractionManagement.Logging.ParameterInfos.Enums;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    /// <summary>
    /// Special version to indicate arguments,..., out params, or return values that are null
    /// </summary>
    internal sealed class NullParameterInfo : ParameterInfoBase
    {
        #region construction

        /// <summary>
        /// Prevents a default instance of the <see cref="NullParameterInfo"/> class from being created.
        /// </summary>
        private NullParameterInfo()
        {
            // no serialize/deserialize logic needed
            Parameter = "(null)";
            // Null has no runtime type, so the type name is empty and "(null)" is the only text a
            // reader sees.
            ParameterType = string.Empty;
        }

        #endregion

        /// <summary>
        /// Gets the value represented by this special parameter info.
        /// </summary>
        /// <value>
        /// The value represented by this special parameter info.
        /// </value>
        public override bool IsNull
        {
            // Always true, so consumers can test for null without comparing against the "(null)"
            // text.
            get { return true; }
        }

        /// <summary>
        /// Gets the type of the parameter info.
        /// </summary>
        /// <value>
        /// The type of the parameter info.
        /// </value>
        internal override ParameterInfoType ParameterInfoType
        {
            // Nothing is serialized for this type; the shared Value instance stands in for every
            // null argument, out parameter or return value.
            get { return ParameterInfoType.NullParameterInfo; }
        }

        /// <summary>
        /// Holds the single instance this class can have.
        /// </summary>
        public static readonly NullParameterInfo Value = new NullParameterInfo();

        /// <summary>
        /// Serializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for saving this parameter.</param>
        protected override void DoSerialize(Stream stream)
        {
            // no serialization needed
        }

        /// <summary>
        /// Deserializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for loading the parameter.</param>
        protected override void DoDeserialize(Stream stream)
        {
            // no deserialization needed
        }
    }
}
