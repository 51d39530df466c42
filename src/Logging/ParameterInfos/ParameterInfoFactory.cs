using System;
using System.IO;

using Cynorix.Datatypes;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Logging.ParameterInfos.Enums;
using Cynorix.InteractionManagement.Utilities;


namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
	/// <summary>
	/// Creates parameter infos from values and reads them back from streams. Every null value maps
	/// to the shared NullParameterInfo.Value.
	/// </summary>
	public static class ParameterInfoFactory
    {
        /// <summary>
        /// Create a new ParameterInfo by the given parameter.
        /// </summary>
        /// <param name="parameter">Parameter to create ParameterInfo from.</param>
        /// <returns>Created ParameterInfo.</returns>
        public static IParameterInfo Create(Object parameter)
		{
			// Local variables
			ParameterInfoBase parameterInfo = null;

			// Continue only if parameter is used.
			if (parameter != null)
			{
				// Determine type of given parameter.
				var parameterType = parameter.GetType();
				// Order matters: a value that is both an interactor and a CYNORIX data type is
				// logged as an interactor. Anything else falls back to BaseTypeParameterInfo.
				if (typeof(InteractorBase).IsAssignableFrom(parameterType))
				{
					parameterInfo = new InteractorParameterInfo((InteractorBase)parameter);
				}
				else if (IsCynorixDataType(parameterType))
				{
					parameterInfo = new CynorixDatatypeParameterInfo(parameter);
				}
				else
				{
					parameterInfo = new BaseTypeParameterInfo(parameter);
				}
			}

			// Check if parameterInfo is valid. If not return NullParameterInfo.
			return parameterInfo ?? NullParameterInfo.Value;
        }

        /// <summary>
        /// Deserialize a IParameterInfo from the given stream.
        /// </summary>
        /// <param name="stream">The stream containing the serialized IParameterInfo.</param>
        /// <returns>The Created IParameterInfo.</returns>
        public static IParameterInfo CreateParameterInfoFromStream(Stream stream)
		{
			// Validate parameters.
			if (stream == null)
			{
				throw new System.ArgumentNullException("stream");
			}

			var reader = new BinaryReader(stream);

			// Read parameter info metadata.
			ParameterInfoType dataType      = ParameterInfoBase.ReadParameterInfoType(reader);
			// Type and version bytes come first, in the order WriteTo writes them.
			ParameterInfoVersion dataVersion = ParameterInfoBase.ReadVersionInfo(reader);

			// Check version.
			if (dataVersion != ParameterInfoVersion.Version1)
			{
				// Any other version byte is rejected before the length or payload is read.
				throw new System.IO.InvalidDataException(InteractionManagerResource.InvalidDataExceptionDataInMemoryStreamHasIncompatibleFormat);
			}

			// Read serialized object length.
			var dataLength = reader.ReadInt32();

			ParameterInfoBase parameterInfo = null;

			// Check if object object contains NullParameterInfo
			if (dataLength == 0 && dataType == ParameterInfoType.NullParameterInfo)
			{
				// Null entries carry no payload, so their length is 0.
				parameterInfo = NullParameterInfo.Value;
			}
			else if (dataLength > 0)
			{
				// Read serialized data.
				byte[] data = reader.ReadBytes(dataLength);

				// Create coresponding IParameterInfo object always from version 1 format.
				switch (dataType)
				{
					// A nonzero length with the NullParameterInfo type or an unknown type leaves
					// parameterInfo null and is rejected below. So is a negative length.
					case ParameterInfoType.BaseTypeParameterInfo:
						parameterInfo = new BaseTypeParameterInfo(data, dataVersion);
						break;
					case ParameterInfoType.CynorixDatatypeParameterInfo:
						parameterInfo = new CynorixDatatypeParameterInfo(data, dataVersion);
						break;
					case ParameterInfoType.InteractorParameterInfo:
						parameterInfo = new InteractorParameterInfo(data, dataVersion);
						break;
				}
			}

			// Check if parameterInfo is valid.
			if (parameterInfo == null)
			{
				throw new System.IO.InvalidDataException(InteractionManagerResource.InvalidDataExceptionMemoryStreamContainsUnknownParameterInfo);
			}

			return parameterInfo;
		}

        /// <summary>
        /// Create a new IParameterInfo containing NullParameterInfo Object.
        /// </summary>
        /// <returns>A new IParameterInfo containing an NullParameterInfo object.</returns>
        public static IParameterInfo CreateNull()
		{
			return NullParameterInfo.Value;
		}

		/// <summary>
		/// Get flag if a type is a CYNORIX data type.
		/// </summary>
		/// <param name="type">The type to check for being a CYNORIX data type or not.</param>
		/// <returns>true, if type is a CYNORIX data type, false otherwise.</returns>
		private static bool IsCynorixDataType(Type type)
		{
			// Calculate invariates.
			Type cynorixDatatypeGenericTypeDefinition = typeof(CynorixDatatype<>).GetGenericTypeDefinition();

			// Walks base classes only, stopping at object. A type counts if any class in its chain
			// is a constructed CynorixDatatype<>; interfaces are not considered.
			for (Type baseType = type; baseType != null && baseType != typeof(Object); baseType = baseType.BaseType)
			{
				if (baseType.IsGenericType && 
					baseType.GetGenericTypeDefinition() == cynorixDatatypeGenericTypeDefinition)
				{
					return true;
				}
			}

			return false;
		}
	}
}
