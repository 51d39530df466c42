using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
namespace Cynorix.InteractionManagement.Utilities
{
	/// <summary>
	/// Folder lookup and 32/64-bit detection. Detection results are cached for the process
	/// lifetime.
	/// </summary>
	internal static class SystemHelper
	{
		/// <summary>
		/// Retrieves the path of a special Windows folder.
		/// </summary>
		/// <param name="specialFolder"></param>
		/// <returns>String containing the path.</returns>
		public static string GetFolderPath(SpecialFolder specialFolder)
		{
			var pathBuilder = new StringBuilder(256);
			try
			{
				// Throws "Access is denied" if user is not logged in as Admin
				if (NativeMethods.SHGetFolderPath(IntPtr.Zero, (int)specialFolder, IntPtr.Zero, 0, pathBuilder) != 0)
				{
					// A nonzero HRESULT means failure, and it is reported as an empty string, not
					// an exception. Callers must handle an empty path.
					return string.Empty;
				}
			}
			catch (SEHException)
			{
				// A native fault also yields an empty string.
				return string.Empty;
			}

			return pathBuilder.ToString();
		}

		#region 32/64 bit detection

		/// <summary>
		/// Detects if the current process is a 64 bit process.
		/// </summary>
		/// <returns>true = 64 bit process, false = 32 bit process.</returns>
		private static bool DetectIs64BitProcess()
			{
			// The internal OS type can be determined via the pointer size.
			return IntPtr.Size == 8;
			}

		/// <summary>
		/// Detects if a 32 bit app is running on a 64 bit system.
		/// </summary>
		/// <returns>true = 64 bit system.</returns>
		private static bool DetectIsWow64Process()
			{
			// Check OS version
			if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1 ||
				Environment.OSVersion.Version.Major >= 6)
				{
				// IsWow64Process is only called on OS version 5.1 or later. Earlier versions
				// report false. The Process is disposed to release its handle.
				using (Process currentProcess = Process.GetCurrentProcess())
					{
					bool wow64Process;
					// If the native call fails, the method falls through to false.
					if (NativeMethods.IsWow64Process(currentProcess.Handle, out wow64Process))
						{
						return wow64Process;
						}
					}
				}

			return false;
			}

		/// <summary>
		/// Gets a value indicating whether the current process is a 64 bit process.
		/// </summary>
		/// <value><c>true</c> if this instance is 64 bit process; otherwise, <c>false</c>.</value>
		public static bool Is64BitProcess
			{
			get
				{
				// Cache the detection result
				if (!_is64BitProcess.HasValue)
					{
					_is64BitProcess = DetectIs64BitProcess();
					}

				return _is64BitProcess.Value;
				}
			}

		/// <summary>
		/// Gets a value indicating whether this instance is a 64 bit operating system.
		/// </summary>
		/// <value><c>true</c> if this instance 64 bit operating system; otherwise, <c>false</c>.</value>
		public static bool Is64BitOs
			{
			get
				{
				// Cache the detection result
				if (!_is64BitOs.HasValue)
					{
					// A 64-bit process implies a 64-bit OS. A 32-bit process under WOW64 also
					// means one.
					_is64BitOs = Is64BitProcess || DetectIsWow64Process();
					}

				return _is64BitOs.Value;
				}
			}

		/// <summary>
		/// Null means not detected yet.
		/// </summary>
		private static bool? _is64BitProcess;
		private static bool? _is64BitOs;

		#endregion

		/// <summary>
		/// Constants for the SHGetFolderPath Windows SHELL method (see http://msdn.microsoft.com/en-us/library/windows/desktop/bb762181(v=vs.85).aspx).
		/// </summary>
		[Flags]
		public enum SpecialFolder
		{
			AdministrativeTools = 0x0030,
			CommonAdministrativeTools = 0x002f,
			ApplicationData = 0x001a,
			CommonAppData = 0x0023,
			CommonDocuments = 0x002e,
			Cookies = 0x0021,
			CreateFlag = 0x8000,
			History = 0x0022,
			InternetCache = 0x0020,
			LocalApplicationData = 0x001c,
			MyPictures = 0x0027,
			Personal = 0x0005,
			ProgramFiles = 0x0026,
			ProgramFilesX86 = 0x002a,
			CommonProgramFiles = 0x002b,
			CommonProgramFilesX86 = 0x002c,
			System = 0x0025,
			Windows = 0x0024,
			Fonts = 0x0014
		} ;
	}
}
