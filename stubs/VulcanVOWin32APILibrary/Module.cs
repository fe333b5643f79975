// Stand-in for the module function of the Win32 API library: LoadLibrary maps a module file into
// memory, as Windows maps a module's image, and its address is the module handle. The runtime's
// LoadStringW reads a string table from the image at that address.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VulcanVOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>
		/// The handle of the module file cFile, mapped into memory with a zero byte after its
		/// last; a null handle when there is no such file. Modules stay loaded until the end.
		/// </summary>
		public static IntPtr LoadLibrary(string cFile)
		{
			if (!File.Exists(cFile))
				return IntPtr.Zero;
			byte[] aImage = File.ReadAllBytes(cFile);
			IntPtr hModule = Marshal.AllocHGlobal(aImage.Length + 1);
			Marshal.Copy(aImage, 0, hModule, aImage.Length);
			((byte*)hModule)[aImage.Length] = 0;
			return hModule;
		}
	}
}
