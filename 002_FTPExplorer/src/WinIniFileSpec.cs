/*
 * Reads and writes Windows profile (win.ini) entries through the Win32 GetProfileInt,
 * GetProfileString and WriteProfileString calls, taking optional Clipper-style arguments in the
 * order section, entry, value. Each method turns its strings into ANSI pointers recorded in a
 * local list and releases them all in a finally block, so they are freed even when a call throws.
 * GetSection gathers the entry names of a section and reads each value back through GetString.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Vulcan;
using Vulcan.Internal;
using static Vulcan.Internal.CompilerServices;
using FTP_Explorer;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

public class WinIniFileSpec : IniFileSpec
{
	[ClipperCallingConvention(new string[] { "sSection", "sEntry", "nDefault" })]
	public override __Usual GetInt(params __Usual[] args)
	{
		__Usual sSection = default, sEntry = default, nDefault = default;
		// Arguments are taken by position; any that are missing stay default __Usual.
		if (args != null && args.Length > 0)
		{
			sSection = args[0];
			if (args.Length > 1)
			{
				sEntry = args[1];
				if (args.Length > 2)
					nDefault = args[2];
			}
		}

		List<IntPtr> aAnsiStrings = new List<IntPtr>();
		try
		{
			// A missing default becomes 0, the value GetProfileInt returns when the entry is
			// absent.
			RT.Default(ref nDefault, 0);

			// Get the entry value
			return (int)Win32.GetProfileInt(new __Psz(String2Psz((string)sSection, aAnsiStrings)), new __Psz(String2Psz((string)sEntry, aAnsiStrings)), (int)nDefault);
		}
		finally
		{
			String2PszRelease(aAnsiStrings);
		}
	}

	[ClipperCallingConvention(new string[] { "sSection" })]
	public override unsafe __Usual GetSection(params __Usual[] args)
	{
		__Usual sSection = default;
		if (args != null && args.Length > 0)
			sSection = args[0];

		List<IntPtr> aAnsiStrings = new List<IntPtr>();
		try
		{
			string cString = "";
			string cTemp = "";
			uint nRetval;
			__Array aReturn = new __Array(new __Usual[0]);
			// Allocate buffer memory
			void* pBuffer = RT.MemAlloc(8192);

			// Get all entries in section.
			nRetval = (uint)Win32.GetProfileString(new __Psz(String2Psz((string)sSection, aAnsiStrings)), new __Psz(IntPtr.Zero), new __Psz(String2Psz("", aAnsiStrings)), (__Psz)pBuffer, 8192);

			// Convert Pointers into a String containing the entry value
			cString = RT.Mem2String(pBuffer, nRetval);

			// Release Buffer
			RT.MemFree(pBuffer);

			// A null entry name makes GetProfileString fill the buffer with all entry names, each
			// ended by a null. For "ab\0cd\0", At3 finds 3, Left keeps "ab", and SubStr2 from 4
			// leaves "cd\0"; the next pass takes "cd", and the empty rest ends the loop.
			while ((nRetval = RT.At3("\0", cString, 2)) > 0)
			{
				cTemp = RT.Left(cString, nRetval - 1);
				// Each element is a pair {name, value}.
				RT.AAdd(aReturn, new __Array(new __Usual[] { cTemp, GetString(sSection, cTemp) }));
				cString = RT.SubStr2(cString, nRetval + 1);
			}

			// An empty or missing section gives a zero-length string, so the loop never runs and
			// the array comes back empty.
			return aReturn;
		}
		finally
		{
			String2PszRelease(aAnsiStrings);
		}
	}

	[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sDefault" })]
	public override unsafe __Usual GetString(params __Usual[] args)
	{
		__Usual sSection = default, sEntry = default, sDefault = default;
		if (args != null && args.Length > 0)
		{
			sSection = args[0];
			if (args.Length > 1)
			{
				sEntry = args[1];
				if (args.Length > 2)
					sDefault = args[2];
			}
		}

		List<IntPtr> aAnsiStrings = new List<IntPtr>();
		try
		{
			string cString = "";
			// A missing default becomes a single space, so an absent entry reads as " " rather
			// than as an empty string.
			RT.Default(ref sDefault, " ");

			// Allocate buffer memory
			void* pBuffer = RT.MemAlloc(8192);

			// Get the entry value
			Win32.GetProfileString(new __Psz(String2Psz((string)sSection, aAnsiStrings)),
				new __Psz(String2Psz((string)sEntry, aAnsiStrings)), new __Psz(String2Psz((string)sDefault, aAnsiStrings)), (__Psz)pBuffer, 8192);

			// Convert Pointers into a String containing the entry value
			cString = RT.Psz2String((__Psz)pBuffer);

			// Release Buffer
			RT.MemFree(pBuffer);

			// Psz2String stops at the first null, and GetProfileString cuts values longer than the
			// 8192-byte buffer short.
			return cString;
		}
		finally
		{
			String2PszRelease(aAnsiStrings);
		}
	}

	[ClipperCallingConvention(new string[] { "sSection", "sEntry", "nInt" })]
	public override __Usual WriteInt(params __Usual[] args)
	{
		__Usual sSection = default, sEntry = default, nInt = default;
		if (args != null && args.Length > 0)
		{
			sSection = args[0];
			if (args.Length > 1)
			{
				sEntry = args[1];
				if (args.Length > 2)
					nInt = args[2];
			}
		}

		List<IntPtr> aAnsiStrings = new List<IntPtr>();
		try
		{
			// The number is stored as trimmed Str text, so 42 is written as "42".
			Win32.WriteProfileString(new __Psz(String2Psz((string)sSection, aAnsiStrings)), new __Psz(String2Psz((string)sEntry, aAnsiStrings)),
				new __Psz(String2Psz(RT.AllTrim(RT.Str(nInt)), aAnsiStrings)));

			// Returns the object itself; the WriteProfileString result is not checked.
			return this;
		}
		finally
		{
			String2PszRelease(aAnsiStrings);
		}
	}

	[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sString" })]
	public override __Usual WriteString(params __Usual[] args)
	{
		__Usual sSection = default, sEntry = default, sString = default;
		if (args != null && args.Length > 0)
		{
			sSection = args[0];
			if (args.Length > 1)
			{
				sEntry = args[1];
				if (args.Length > 2)
					sString = args[2];
			}
		}

		List<IntPtr> aAnsiStrings = new List<IntPtr>();
		try
		{
			Win32.WriteProfileString(new __Psz(String2Psz((string)sSection, aAnsiStrings)), new __Psz(String2Psz((string)sEntry, aAnsiStrings)),
				new __Psz(String2Psz((string)sString, aAnsiStrings)));

			return this;
		}
		finally
		{
			String2PszRelease(aAnsiStrings);
		}
	}
}
#pragma warning restore 1591
