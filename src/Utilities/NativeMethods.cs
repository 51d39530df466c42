/*
 * P/Invoke declarations: SHGetFolderPath writes a special folder's path as UTF-16 into a
 * caller-sized StringBuilder and returns an HRESULT.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Cynorix.InteractionManagement.Utilities
{
	/// <summary>
	/// The Windows functions that <see cref="SystemHelper"/> calls.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		internal static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, StringBuilder pszPath);

		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error read the cause when the call returns false.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);
	}
}
