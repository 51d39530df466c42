using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Logging.ParameterInfos.Enums;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    /// <summary>
    /// Container for interactors
    /// </summary>
    /// <remarks>
    /// To avoid problems with reused objects the information contained in this parameter info class should be saved as early as possible.
    /// (e.g. in the constructor) instead of saving it when the log data are finally written to the logfile.
    /// See Mantis 28792 for more reasons.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "There's nothing to dispose.")]
    internal class InteractorParameterInfo : ParameterInfoBase
    {
        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractorParameterInfo"/> class.
        /// </summary>
        /// <param name="argument">The argument, has to be an interactor.</param>
        internal InteractorParameterInfo(InteractorBase argument)
        {
            // An interactor is required; a null argument has no id or wrapped type to record.
            if (argument == null)
            {
                throw new ArgumentNullException("argument");
            }

            // just convert the interactor to a string representing it
            Parameter = argument.InteractorId;
            // Id and type name are read now, while the interactor is alive. Parameter holds the
            // uint id at this point; DoSerialize writes it as text, so id 7 is stored as
            // "Interactor #7" and comes back from DoDeserialize as that string, not as a number.
            ParameterType = argument.WrappedObjectType.FullName;

            // serialize parameter (after Interactor ID is calculated so the object may be changed or disposed)
            Serialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractorParameterInfo" /> class. This is used by the deserialization logic.
        /// </summary>
        /// <param name="data">Data of parameter.</param>
        /// <param name="version">Version of data.</param>
        internal InteractorParameterInfo(byte[] data, ParameterInfoVersion version)
            : base(data, version)
        {
            // deserialize parameter
            Deserialize();
        }

        #endregion

        /// <summary>
        /// Gets the type of the parameter info.
        /// </summary>
        /// <value>
        /// The type of the parameter info.
        /// </value>
        internal override ParameterInfoType ParameterInfoType
        {
            get { return ParameterInfoType.InteractorParameterInfo; }
        }

        /// <summary>
        /// Serializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for saving this parameter.</param>
        protected override void DoSerialize(Stream stream)
        {
            // prepare a BinaryWriter
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // the parameter is transformed in a string representation
            binaryWriter.Write(string.Format(CultureInfo.InvariantCulture, "Interactor #{0}", (uint)Parameter));

            // write the real type of the contained object to the stream
            binaryWriter.Write(ParameterType);
        }

        /// <summary>
        /// Deserializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for loading the parameter.</param>
        protected override void DoDeserialize(Stream stream)
        {
            // Disposing the reader also closes the underlying stream, so the stream cannot be used
            // after this method.
            using (BinaryReader binaryReader = new BinaryReader(stream))
            {
                // the parameter is taken from the string representation
                Parameter = binaryReader.ReadString();

                // we need the real type of the contained object...
                ParameterType = binaryReader.ReadString();
            }
        }
    }
}
