/*
 * Base for the parameter snapshots used in logging. Subclasses turn their Parameter into a byte
 * payload through DoSerialize, or rebuild it from a payload through DoDeserialize. WriteTo frames
 * that payload as one type byte, one version byte, an Int32 length and the bytes. The static
 * readers let ParameterInfoFactory read the two header bytes back in that same order.
 */
using System;
using System.IO;
using Cynorix.InteractionManagement.Logging.ParameterInfos.Enums;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    internal abstract class ParameterInfoBase : IParameterInfo
    {
        #region Constructor
        /// <summary>
        /// Infos built from a live object record Version1; the data constructor keeps the version
        /// it was read with, and WriteTo writes that version back out.
        /// </summary>
        protected ParameterInfoBase()
		{
			_version = ParameterInfoVersion.Version1;
		}

		protected ParameterInfoBase(byte[] data, ParameterInfoVersion version)
		{
			// Validate parameters.
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}

		    // Save members.
			_serializedObject = data;
			_version = version;
		}
        #endregion

        #region Properties
        internal abstract ParameterInfoType ParameterInfoType
        {
            get;
        }

        public object Parameter
		{
			get;
			protected set;
		}

		public string ParameterType
		{
			get;
			protected set;
		}

		public virtual bool IsNull
		{
			get
			{
				return false;
			}
		}
        #endregion

        #region Public Methods
        public void WriteTo(Stream stream)
		{
			// Validate parameters.
			if (stream == null)
			{
				throw new System.ArgumentNullException("stream");
			}

			// Write all Informations.
			var writer = new BinaryWriter(stream);
			WriteParameterInfoType(writer, ParameterInfoType);
			WriteVersionInfo(writer, _version);

			// No payload exists when a subclass never called Serialize, and the zero length
			// written then is what the factory pairs with the NullParameterInfo type byte.
			// Example: a 10-byte payload is framed as 1 + 1 + 4 + 10 = 16 bytes.
			if (_serializedObject != null)
			{
				// Write serialized object.
				writer.Write(_serializedObject.Length);
				writer.Write(_serializedObject);
			}
			else
			{
				// Instead of serialized object, write zero.
				writer.Write((Int32)0);
			}
		}
        #endregion

        #region Protected Methods
        /// <summary>
        /// Must run after Parameter is set, or it throws MemberAccessException; the payload is
        /// captured once and is not refreshed if Parameter changes later.
        /// </summary>
        protected void Serialize()
        {
            // Check that object to serialize is set.
            if (this.Parameter == null)
            {
                throw new System.MemberAccessException(InteractionManagerResource.MemberAccessExceptionObjectNotInitialized);
            }

            // Serialize object into byte array.
            using (var buffer = new MemoryStream())
            {
                DoSerialize(buffer);
                _serializedObject = buffer.ToArray();
            }
        }

        /// <summary>
        /// Needs the payload given to the data constructor; BaseTypeParameterInfo calls it from
        /// that constructor to fill Parameter and ParameterType.
        /// </summary>
        protected void Deserialize()
        {
            // Deserialize Object.
            using (var buffer = new MemoryStream(_serializedObject))
            {
                DoDeserialize(buffer);
            }
        }

        protected abstract void DoSerialize(Stream stream);

        protected abstract void DoDeserialize(Stream stream);
        #endregion

        #region Static Methods
        /// <summary>
        /// The byte is cast without a range check, so rejecting an unsupported version or unknown
        /// type is left to the caller, as ParameterInfoFactory does.
        /// </summary>
        internal static ParameterInfoVersion ReadVersionInfo(BinaryReader reader)
		{
			// Validate parameters.
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

			// Read version and cast to enun.
			return (ParameterInfoVersion)reader.ReadByte();
		}

		internal static ParameterInfoType ReadParameterInfoType(BinaryReader reader)
		{
			// Validate parameters.
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

			// Read type and cast to enum.
			return (ParameterInfoType)reader.ReadByte();
		}

		private static void WriteParameterInfoType(BinaryWriter writer, ParameterInfoType type)
		{
			// Validate parameters.
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}

			// Write type.
			writer.Write((byte)type);
		}

		private static void WriteVersionInfo(BinaryWriter writer, ParameterInfoVersion version)
		{
			// Validate parameters.
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}

			// Write version.
			writer.Write((byte)version);
		}
        #endregion

        #region Private Fields
        private readonly ParameterInfoVersion _version;
        private byte[] _serializedObject;
        #endregion
    }
}
