/*
 * Reads and writes INI files through the Windows GetPrivateProfileString and
 * WritePrivateProfileString calls, using the file at FullPath. Each method converts its strings to
 * unmanaged null-terminated strings via ToPsz, which records each pointer in a per-call list that
 * the finally block releases. Typed getters for int, logic and upper-case text are layered on
 * GetString. The Check variants first read with an empty default and write the supplied default
 * back when nothing is stored, so a missing setting is created on first read.
 */
using System;
using System.Collections.Generic;
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace FTP_Explorer
{
	public class IniFileSpec : Vulcan.VO.FileSpec
	{
		[ClipperCallingConvention(new string[] { "cFileName" })]
		public IniFileSpec(params __Usual[] args) : base(args)
		{
		}

		/// <summary>
		/// Absent arguments become NIL, so callers may omit trailing parameters.
		/// </summary>
		private static __Usual Arg(__Usual[] args, int index)
		{
			return args != null && args.Length > index ? args[index] : default(__Usual);
		}

		/// <summary>
		/// The pointer is added to aPsz so String2PszRelease can free it after the API call; it
		/// must not be used once that list is released.
		/// </summary>
		private static __Psz ToPsz(string cValue, List<IntPtr> aPsz)
		{
			return new __Psz(CompilerServices.String2Psz(cValue, aPsz));
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual unsafe __Usual Create(params __Usual[] args)
		{
			void* hFile;

			// The file is created and its handle closed at once unless FileName, uppercased, is
			// WIN; the object is returned either way so calls can be chained.
			if (RT.Upper((string)FileName) != "WIN")
			{
				hFile = RT.FCreate2((string)FullPath, 0u);
				RT.FClose(hFile);
			}

			return new __Usual((object)this);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry" })]
		public virtual __Usual DeleteEntry(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1);
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// A null value pointer makes WritePrivateProfileString delete the entry.
				Win32.WritePrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), ToPsz(RT.AllTrim((string)sEntry), aPsz), new __Psz(IntPtr.Zero), ToPsz((string)this.FullPath, aPsz));
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}

			return new __Usual((object)this);
		}

		[ClipperCallingConvention(new string[] { "sSection" })]
		public virtual __Usual DeleteSection(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0);
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// With both key and value null, the whole section is deleted.
				Win32.WritePrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), new __Psz(IntPtr.Zero), new __Psz(IntPtr.Zero), ToPsz((string)this.FullPath, aPsz));
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}

			return new __Usual((object)this);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "nDefault" })]
		public virtual __Usual GetInt(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), nDefault = Arg(args, 2);

			// The default is passed to GetString as trimmed text, so a missing entry reads back as
			// that number through Val.
			RT.Default(ref nDefault, (__Usual)0);

			return RT.Val((string)this.GetString(sSection, sEntry, (__Usual)RT.NTrim(nDefault)));
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "nDefault" })]
		public virtual __Usual GetIntCheck(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), nDefault = Arg(args, 2);

			// An entry that is missing or stored as blanks is written with nDefault, and nDefault
			// is returned as given rather than read back.
			if (this.GetString(sSection, sEntry, (__Usual)"") == (__Usual)"")
			{
				this.WriteInt(sSection, sEntry, nDefault);

				return nDefault;
			}

			return this.GetInt(sSection, sEntry, nDefault);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "lDefault" })]
		public virtual __Usual GetLogic(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), lDefault = Arg(args, 2);

			RT.Default(ref lDefault, (__Usual)false);

			// The 1 or 0 stored by WriteLogic maps back to true or false; any text whose Val is
			// nonzero reads as true, so "yes" reads as false.
			__Usual nValue = this.GetInt(sSection, sEntry, (__Usual)((bool)lDefault ? 1 : 0));

			return (__Usual)__Usual.__InexactNotEquals(nValue, (__Usual)0);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "lDefault" })]
		public virtual __Usual GetLogicCheck(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), lDefault = Arg(args, 2);

			// Same pattern as GetIntCheck, with the flag stored as 1 or 0.
			if (this.GetString(sSection, sEntry, (__Usual)"") == (__Usual)"")
			{
				this.WriteLogic(sSection, sEntry, lDefault);

				return lDefault;
			}

			return this.GetLogic(sSection, sEntry, lDefault);
		}

		[ClipperCallingConvention(new string[] { "sSection" })]
		public virtual unsafe __Usual GetSection(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0);
			string cNames, cEntryName;
			uint nLength, nFind;
			void* pBuffer;
			__Array aTemp;
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				cNames = "";
				cEntryName = "";
				aTemp = new __Array(new __Usual[0]);
				pBuffer = RT.MemAlloc(64000u);

				// A null key asks Windows for every key name in the section, each followed by a
				// NUL, in the 64000-byte buffer; the returned count sets how much is copied before
				// the buffer is freed.
				nLength = (ushort)Win32.GetPrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), new __Psz(IntPtr.Zero), ToPsz("", aPsz), new __Psz((IntPtr)pBuffer), 64000u, ToPsz((string)this.FullPath, aPsz));

				cNames = RT.Mem2String(pBuffer, nLength);

				RT.MemFree(pBuffer);

				// Each pass cuts one name off at its NUL and pairs it with its value, so
				// "Host\0Port\0" gives {{"Host", value}, {"Port", value}}; the loop ends when no
				// NUL is left.
				while ((nFind = RT.At3("\0", cNames, 2u)) != 0)
				{
					cEntryName = RT.Left(cNames, nFind - 1);

					RT.AAdd(aTemp, (__Usual)new __Array(new __Usual[] { (__Usual)cEntryName, this.GetString(sSection, (__Usual)cEntryName) }));

					cNames = RT.SubStr2(cNames, nFind + 1);
				}

				return (__Usual)aTemp;
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual unsafe __Usual GetSectionNames(params __Usual[] args)
		{
			string cNames, cEntryName;
			uint nLength, nFind;
			void* pBuffer;
			__Array aTemp;
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				cNames = "";
				cEntryName = "";
				aTemp = new __Array(new __Usual[0]);
				pBuffer = RT.MemAlloc(64000u);

				// A null section name makes Windows list every section name, which is split by the
				// same NUL loop as in GetSection.
				nLength = (ushort)Win32.GetPrivateProfileString(new __Psz(IntPtr.Zero), new __Psz(IntPtr.Zero), ToPsz("", aPsz), new __Psz((IntPtr)pBuffer), 64000u, ToPsz((string)this.FullPath, aPsz));

				cNames = RT.Mem2String(pBuffer, nLength);

				RT.MemFree(pBuffer);

				while ((nFind = RT.At3("\0", cNames, 2u)) != 0)
				{
					cEntryName = RT.Left(cNames, nFind - 1);

					RT.AAdd(aTemp, (__Usual)cEntryName);

					cNames = RT.SubStr2(cNames, nFind + 1);
				}

				return (__Usual)aTemp;
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sDefault" })]
		public virtual unsafe __Usual GetString(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), sDefault = Arg(args, 2);
			string cValue;
			void* pBuffer;
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// Without a default, " " is used, which AllTrim reduces to empty text before the
				// call.
				RT.Default(ref sDefault, (__Usual)" ");

				cValue = "";
				pBuffer = RT.MemAlloc(8192u);
				// Windows cuts values longer than the 8192-byte buffer; the result is read up to
				// the first NUL and trimmed.
				Win32.GetPrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), ToPsz(RT.AllTrim((string)sEntry), aPsz), ToPsz(RT.AllTrim((string)sDefault), aPsz), new __Psz((IntPtr)pBuffer), 8192u, ToPsz((string)this.FullPath, aPsz));
				cValue = RT.Psz2String(new __Psz((IntPtr)pBuffer));
				RT.MemFree(pBuffer);

				return (__Usual)RT.AllTrim(cValue);
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sDefault" })]
		public virtual __Usual GetStringCheck(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), sDefault = Arg(args, 2);
			string cReturn = "";

			cReturn = (string)this.GetString(sSection, sEntry, (__Usual)"");

			// Empty text covers both a missing entry and one stored as blanks, since GetString
			// trims.
			if (cReturn == "")
			{
				this.WriteString(sSection, sEntry, sDefault);

				return sDefault;
			}
			else
			{
				return (__Usual)cReturn;
			}
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sDefault" })]
		public virtual __Usual GetStringUpper(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), sDefault = Arg(args, 2);

			return (__Usual)RT.Upper((string)this.GetString(sSection, sEntry, sDefault));
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "nInt" })]
		public virtual __Usual WriteInt(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), nInt = Arg(args, 2);
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// Str pads numbers, so the text is trimmed before writing; GetInt reads it back
				// with Val.
				Win32.WritePrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), ToPsz(RT.AllTrim((string)sEntry), aPsz), ToPsz(RT.AllTrim(RT.Str(nInt)), aPsz), ToPsz((string)this.FullPath, aPsz));
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}

			return new __Usual((object)this);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "lLogic" })]
		public virtual __Usual WriteLogic(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), lLogic = Arg(args, 2);
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// Logic values are stored as 1 or 0, the form GetLogic expects.
				Win32.WritePrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), ToPsz(RT.AllTrim((string)sEntry), aPsz), ToPsz((bool)lLogic ? "1" : "0", aPsz), ToPsz((string)this.FullPath, aPsz));
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}

			return new __Usual((object)this);
		}

		[ClipperCallingConvention(new string[] { "sSection", "sEntry", "sString" })]
		public virtual __Usual WriteString(params __Usual[] args)
		{
			__Usual sSection = Arg(args, 0), sEntry = Arg(args, 1), sString = Arg(args, 2);
			List<IntPtr> aPsz = new List<IntPtr>();

			try
			{
				// Section and entry are trimmed, but the value is written as given; GetString
				// trims it on reading.
				Win32.WritePrivateProfileString(ToPsz(RT.AllTrim((string)sSection), aPsz), ToPsz(RT.AllTrim((string)sEntry), aPsz), ToPsz((string)sString, aPsz), ToPsz((string)this.FullPath, aPsz));
			}
			finally
			{
				CompilerServices.String2PszRelease(aPsz);
			}

			return new __Usual((object)this);
		}
	}
}
