/*
 * Stores any parameter that is neither an interactor nor a Cynorix data type as a small tagged
 * binary record. A byte array is kept as-is and every other value as its ToString text, followed
 * by the full type name. After reading back, Parameter is therefore a byte[] or a string, never
 * the original object.
 */
using System;
using System.IO;
using System.Text;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
    using Enums;

    internal class BaseTypeParameterInfo : ParameterInfoBase
    {
        /// <summary>
        /// Tag bytes prefix each value written by WriteValue; ReadValue maps any unrecognized tag,
        /// as well as NullTag, to null.
        /// </summary>
        private const byte NullTag = 0;
        private const byte ByteArrayTag = 1;
        private const byte StringTag = 2;

        #region constructor
        internal BaseTypeParameterInfo(object argument)
        {
            // Validate parameters.
            if(argument == null)
            {
                throw new ArgumentNullException("argument");
            }

            // Set class members.
            Parameter = argument;
            ParameterType = argument.GetType().FullName;

            this.Serialize();
        }

        internal BaseTypeParameterInfo(byte[] data, ParameterInfoVersion version):base(data, version)
        {
            this.Deserialize();
        }
        #endregion

        #region ParameterInfoBase implementation
        internal override ParameterInfoType ParameterInfoType
        {
            get
            {
                return ParameterInfoType.BaseTypeParameterInfo;
            }
        }

        protected override void DoSerialize(Stream stream)
        {
            // Create binary writer.
            var writer = new BinaryWriter(stream, Encoding.UTF8, true);

            // Write object to stream.
            WriteValue(writer, GetSerializableObject(Parameter));

            // Write ParameterType information.
            WriteValue(writer, this.ParameterType);

            // The writer is created with leaveOpen and never disposed; flushing it leaves the
            // MemoryStream open for Serialize to copy.
            writer.Flush();
        }

        /// <summary>
        /// Reads in the same order DoSerialize writes, value first and type name second; a
        /// type-name slot that does not hold a string leaves ParameterType null.
        /// </summary>
        protected override void DoDeserialize(Stream stream)
        {
            // Create binary reader.
            var reader = new BinaryReader(stream, Encoding.UTF8, true);

            // Deserialize object from stream.
            this.Parameter = ReadValue(reader);

            // Deserialize ParameterTypeInfo.
            this.ParameterType = ReadValue(reader) as string;
        }
        #endregion

        private static object GetSerializableObject(object parameter)
        {
            // In case of a byte[] we don't need to convert.
            if (parameter.GetType() == typeof(Byte[]))
            {
                return parameter;
            }

            // Otherwise convert it to String.
            return parameter.ToString();
        }

        /// <summary>
        /// Example: the byte array {1, 2, 3} is written as tag 1, then the Int32 length 3 as four
        /// little-endian bytes, then the three bytes; the integer 42 becomes the string "42",
        /// written as tag 2 followed by BinaryWriter's length-prefixed UTF-8 text.
        /// </summary>
        private static void WriteValue(BinaryWriter writer, object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
            {
                writer.Write(ByteArrayTag);
                writer.Write(bytes.Length);
                writer.Write(bytes);
            }
            else if (value != null)
            {
                writer.Write(StringTag);
                writer.Write(value.ToString());
            }
            else
            {
                writer.Write(NullTag);
            }
        }

        private static object ReadValue(BinaryReader reader)
        {
            switch (reader.ReadByte())
            {
                case ByteArrayTag:
                    return reader.ReadBytes(reader.ReadInt32());
                case StringTag:
                    return reader.ReadString();
                default:
                    return null;
            }
        }
    }
}
