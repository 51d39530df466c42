using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Cynorix.InteractionManagement.Logging.ParameterInfos.Enums;
using OEMFDTContainer.Runtime.Utilities;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    /// <summary>
    /// Container for CYNORIX datatypes
    /// </summary>
    /// <remarks>
    /// To avoid problems with reused objects the information contained in this parameter info class should be saved as early as possible.
    /// (e.g. in the constructor) instead of saving it when the log data are finally written to the logfile.
    /// See Mantis 28792 for more reasons.
    /// </remarks>
    internal class CynorixDatatypeParameterInfo : ParameterInfoBase
    {
        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CynorixDatatypeParameterInfo"/> class.
        /// </summary>
        /// <param name="argument">The CYNORIX datatype that has to be saved.</param>
        internal CynorixDatatypeParameterInfo(object argument)
        {
            // The factory maps null to NullParameterInfo and never passes it here.
            if (argument == null)
            {
                throw new ArgumentNullException("argument");
            }

            // The clone, not the caller's object, is stored and serialized, so later changes to
            // the source do not alter what is logged.
            Parameter = CloneCynorixObject(argument);
            ParameterType = Parameter.GetType().FullName;

            // serialize parameter (after CYNORIX data type is cloned so that source may be changed while this class is deserializing)
            Serialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CynorixDatatypeParameterInfo"/> class. This is used by the deserialization logic.
        /// </summary>
        /// <param name="data">Data of parameter.</param>
        /// <param name="version">Version of data.</param>
        internal CynorixDatatypeParameterInfo(byte[] data, ParameterInfoVersion version)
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
        internal override Enums.ParameterInfoType ParameterInfoType
        {
            get { return Enums.ParameterInfoType.CynorixDatatypeParameterInfo; }
        }

        /// <summary>
        /// Serializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for saving this parameter.</param>
        protected override void DoSerialize(Stream stream)
        {
            // prepare a BinaryWriter
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // write the real type also of the contained object to the stream first
            // (because DataContractSerializer loses static type reference)
            string assemblyQualifiedTypeName = Parameter.GetType().AssemblyQualifiedName;
            // Without an assembly-qualified name the type could not be resolved again when
            // reading.
            if (assemblyQualifiedTypeName == null)
            {
                throw new System.NotImplementedException("The parameter may be a dynamic created type.");
            }

            // Layout: type name string, Int32 payload length, payload bytes, then zero or more
            // known-type names up to the end of the stream. DoDeserialize reads in this order.
            binaryWriter.Write(assemblyQualifiedTypeName);

            // calc known types
            IEnumerable<Type> knownTypes = OEMFDTContainer.Runtime.Utilities.UtilitiesFactory.CreateKnownTypesAnalyzer(false).GetKnownTypes(Parameter);

            // create a DataContractSerializer for the type of param...
            DataContractSerializer serializer
                = knownTypes == null
                      ? new DataContractSerializer(Parameter.GetType())
                      : new DataContractSerializer(Parameter.GetType(), knownTypes);

            // ...and write serialized param to stream
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // A null known-types result means the serializer was built from the runtime type
                // alone.
                serializer.WriteObject(memoryStream, Parameter);

                // read arr
                byte[] paramData = memoryStream.ToArray();
                // The length prefix marks where the payload ends and the known-type names begin,
                // e.g. a 120-byte payload is written as Int32 120 followed by the 120 bytes.
                binaryWriter.Write(paramData.Length);
                binaryWriter.Write(paramData);
            }

            // ...followed by the known types, which the deserializer needs as well
            if (knownTypes != null)
            {
                foreach (Type knownType in knownTypes)
                {
                    // No count is written; the reader takes names until the stream ends, so
                    // nothing may follow them.
                    binaryWriter.Write(knownType.AssemblyQualifiedName);
                }
            }
        }

        /// <summary>
        /// Deserializes the parameter.
        /// </summary>
        /// <param name="stream">The stream that has to be used for loading the parameter.</param>
        protected override void DoDeserialize(Stream stream)
        {
            // Disposing the reader also disposes the stream, which Deserialize owns.
            using (BinaryReader binaryReader = new BinaryReader(stream))
            {
                // we need the real type of the contained object for deserializing...
                string assemblyQualifiedTypeName = binaryReader.ReadString();

                // discover serialized data
                int paramPayloadLength = binaryReader.ReadInt32();
                // ReadBytes returns fewer bytes without throwing if the stream ends early.
                byte[] paramPayload = binaryReader.ReadBytes(paramPayloadLength);

                // the known types follow the payload up to the end of the stream
                List<Type> knownTypes = new List<Type>();
                // Requires a seekable stream holding exactly this record; Deserialize passes a
                // MemoryStream over the stored bytes.
                while (stream.Position < stream.Length)
                {
                    // With throwOnError true, an unresolvable known type fails the whole read
                    // instead of yielding null.
                    knownTypes.Add(Type.GetType(binaryReader.ReadString(), true));
                }

                // ...and create a DataContractSerializer for the type and its known types...
                DataContractSerializer serializer = new DataContractSerializer(Type.GetType(assemblyQualifiedTypeName, true), knownTypes);

                // ...and read serialized payload
                using (MemoryStream memoryStream = new MemoryStream(paramPayload))
                {
                    // Parameter is a newly deserialized object, not the instance that was logged.
                    Parameter = serializer.ReadObject(memoryStream);
                }

                // (just assign  for better performance instead of serialization and deservation in constructor)
                ParameterType = Parameter.GetType().FullName;
            }
        }

        /// <summary>
        /// clones the cynorix object
        /// </summary>
        /// <param name="cynorixObject">The CYNORIX object.</param>
        /// <returns>the clone</returns>
        private static object CloneCynorixObject(object cynorixObject)
        {
            // calc known types
            IEnumerable<Type> knownTypes = OEMFDTContainer.Runtime.Utilities.UtilitiesFactory.CreateKnownTypesAnalyzer(false).GetKnownTypes(cynorixObject);

            // create a DataContractSerializer for the type of the firstParam which has to be cloned...
            DataContractSerializer serializer
                = knownTypes == null
                      ? new DataContractSerializer(cynorixObject.GetType())
                      : new DataContractSerializer(cynorixObject.GetType(), knownTypes);

            // ...and clone it
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Cloning is a serializer round trip: the result shares no references with the
                // source, and only what the serializer writes survives.
                serializer.WriteObject(memoryStream, cynorixObject);
                // Rewinds so ReadObject starts at the first written byte instead of the end.
                memoryStream.Seek(0, SeekOrigin.Begin);
                return serializer.ReadObject(memoryStream);
            }
        }
    }
}
