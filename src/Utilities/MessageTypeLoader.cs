using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;

using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Utilities
{
	/// <summary>
	/// Load the message types of a DTM, and register them in the MessageRegister.
	/// </summary>
	internal class MessageTypeLoader
	{
		/// <summary>
		/// Selects which message type lists of the DTM are scanned for assemblies.
		/// </summary>
		public enum LoadingCategory
		{
			/// <summary>
			/// Only load the request message types.
			/// </summary>
			MessagingInterfaceProvider = 0,
			/// <summary>
			/// Only load eventmessage types and response message types.
			/// </summary>
			DtmUi = 1,
			/// <summary>
			/// Only load the response message types.
			/// </summary>
			PrivateMessageSender = 2
		}
		
		/// <summary>
		/// Load the message types and the referenced assemblies.
		/// </summary>
		/// <param name="dtmMessageTypes">The DTM message types to load and register.</param>
		/// <param name="category">The coresponding category of this DTM message type.</param>
		/// <param name="dtmRootPath">The root path of the DTM.</param>
		public static void LoadMessageTypes(DtmMessageTypes dtmMessageTypes, LoadingCategory category, String dtmRootPath)
		{
			// A null input loads nothing and does not throw.
			if (dtmMessageTypes == null)
			{
				return;
			}

			var referencedAssemblies = new List<string>();

			// A category value outside the listed ones adds no names, but the root directory is
			// still scanned.
			switch (category)
			{
				case LoadingCategory.MessagingInterfaceProvider:
					AddReferencedAssemblies(dtmMessageTypes.RequestMessageTypes, referencedAssemblies);
					break;
				case LoadingCategory.DtmUi:
					AddReferencedAssemblies(dtmMessageTypes.EventMessageTypes, referencedAssemblies);
					AddReferencedAssemblies(dtmMessageTypes.ResponseMessageTypes, referencedAssemblies);
					break;
				case LoadingCategory.PrivateMessageSender:
					AddReferencedAssemblies(dtmMessageTypes.ResponseMessageTypes, referencedAssemblies);
					break;
			}

			LoadReferencedAssemblies(dtmRootPath, referencedAssemblies);
		}

		private static void AddReferencedAssemblies(IEnumerable<MessageType> dtmMessageTypes, List<string> referencedAssemblies)
		{
			if (dtmMessageTypes == null)
			{
				return;
			}

			foreach (var dtmMessageType in dtmMessageTypes)
			{
				// Get associated assembly name
				int pos = dtmMessageType.MsgType.IndexOf(',');
				if (pos <= 0)
				{
					continue;
				}

				// Trim strips the leading comma and spaces left after the type name.
				var assemblyName = dtmMessageType.MsgType.Substring(pos).Trim(' ',',');

				// Duplicates are detected by exact, case-sensitive string match.
				if (!referencedAssemblies.Contains(assemblyName))
				{
					referencedAssemblies.Add(assemblyName);
				}
			}
		}

		private static void LoadReferencedAssemblies(string dtmRootPath, IEnumerable<string> referencedAssemblies)
		{
			// The DLL list is gathered once for the whole tree and reused for every assembly. A
			// missing directory makes GetFiles throw.
			var dirInfo = new DirectoryInfo(dtmRootPath);

			// Search for all DLLs in dtmRootPath and subdirectories
			FileInfo[] dllFiles = dirInfo.GetFiles("*.dll", SearchOption.AllDirectories);

			foreach (var assemblyName in referencedAssemblies)
			{
				LoadReferencedAssembly(assemblyName, dtmRootPath, dllFiles);
			}
		}

		/// <summary>
		/// Only the simple name before the first comma is used. Version, culture and key token are
		/// ignored, and the first file whose name matches case-insensitively anywhere under the
		/// root is loaded.
		/// </summary>
		private static void LoadReferencedAssembly(string fullName, string dtmRootPath, IEnumerable<FileInfo> dllFiles)
		{
			// assemblyFullName := AssemblyName + ", " + Version + ", " + Culture + ", " PublicKeyToken
			// for example: "CynorixCommonDTM.MessageViewModels, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"
			// later replaced by: "CynorixCommonDTM.MessageViewModels, Version=1.1.0.0, Culture=neutral, PublicKeyToken=9f6c934f2e6f74c7"
			// (se also http://msdn.microsoft.com/en-us/library/system.reflection.assemblyname.fullname(v=vs.90).aspx
			var commaIndex = fullName.IndexOf(',');
			if (commaIndex == -1)
			{
				// ERROR: Invalid format.
				return;
			}

			// Extract key value "AssemblyName + ".dll"" for example: "CynorixCommonDTM.MessageViewModels.dll"
			var assemblyFileName = fullName.Substring(0, commaIndex) + ".dll";

			// Search for DLLs of DTM.
			var dllFile = dllFiles.FirstOrDefault(f => (String.Compare(f.Name, assemblyFileName, StringComparison.OrdinalIgnoreCase) == 0));
		
			// An assembly without a matching file is skipped silently.
			if (dllFile == null)
			{
				// ERROR: Missing file.
				return;
			}

			var dllPath = dllFile.FullName;

			// Load failures of these three kinds are swallowed, so the remaining assemblies still
			// get loaded.
			try
			{
				// The returned Assembly is discarded; only the loading matters.
				Assembly.LoadFrom(dllPath);
			}
			catch (IOException)
			{
				// IO-Error: Assemly in invalid.
			}
			catch (BadImageFormatException)
			{
				// Spcified assembly is not a valid assembly.
			}
			catch (SecurityException)
			{
				// Security-Error: Have no read permission. 
			}
		}
	}
}
