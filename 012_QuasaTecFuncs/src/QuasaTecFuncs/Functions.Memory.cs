using System;
using System.Runtime.InteropServices;
using System.Text;
using Vulcan;
using QuasaTec;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Native memory and psz strings. MemAlloc puts a MemBlockStart header before each block, so
	/// MemFree can check that a pointer came from it. Text goes to and from the Windows (ANSI)
	/// code page.
	/// </summary>
	public sealed unsafe partial class Functions
	{
		private const uint MemBlockMagic = 0x4D454D42;

		/// <summary>The text encoding of psz strings: the Windows code page.</summary>
		internal static Encoding _AnsiEncoding
		{
			get { return Encoding.GetEncoding((int)Vulcan.Runtime.State.WinCodePage); }
		}

		/// <summary>A zeroed block of nSize bytes, or null.</summary>
		public static void* MemAlloc(uint nSize)
		{
			IntPtr p;
			try
			{
				p = Marshal.AllocHGlobal((int)(nSize + (uint)sizeof(MemBlockStart)));
			}
			catch (OutOfMemoryException)
			{
				return null;
			}
			MemBlockStart* m = (MemBlockStart*)p;
			m->dwMagic = MemBlockMagic;
			m->dwCargo = 0;
			m->dwGroup = 0;
			m->dwSize = nSize;
			byte* pData = (byte*)(m + 1);
			for (uint i = 0; i < nSize; i++)
				pData[i] = 0;
			memAllocatedBytes += nSize;
			return pData;
		}

		/// <summary>True when p is a block from MemAlloc; m gets its header.</summary>
		internal static bool IsMemAllocBlock(void* p, ref MemBlockStart* m)
		{
			if (p == null)
				return false;
			MemBlockStart* h = (MemBlockStart*)p - 1;
			if (h->dwMagic != MemBlockMagic)
				return false;
			m = h;
			return true;
		}

		/// <summary>The first byte b in the dwCount bytes at p, or null.</summary>
		public static void* MemChr(void* p, byte b, uint dwCount)
		{
			byte* pb = (byte*)p;
			for (uint i = 0; i < dwCount; i++)
				if (pb[i] == b)
					return pb + i;
			return null;
		}

		public static void* MemSet(void* p, byte b, uint dwCount)
		{
			byte* pb = (byte*)p;
			for (uint i = 0; i < dwCount; i++)
				pb[i] = b;
			return p;
		}

		/// <summary>Copies at most dwCount bytes of the string (in the ANSI code page) to p.</summary>
		public static void* MemCopyString(void* p, string c, uint dwCount)
		{
			byte[] bytes = _AnsiEncoding.GetBytes(c ?? "");
			int n = (int)Math.Min(dwCount, (uint)bytes.Length);
			Marshal.Copy(bytes, 0, (IntPtr)p, n);
			return p;
		}

		/// <summary>dwCount bytes at p as a string.</summary>
		public static string Mem2String(void* p, uint dwCount)
		{
			if (p == null || dwCount == 0)
				return "";
			byte[] bytes = new byte[dwCount];
			Marshal.Copy((IntPtr)p, bytes, 0, (int)dwCount);
			return _AnsiEncoding.GetString(bytes);
		}

		/// <summary>The string in a new zero-terminated block from MemAlloc.</summary>
		public static void* String2Mem(string s)
		{
			if (s == null)
				return null;
			byte[] bytes = _AnsiEncoding.GetBytes(s);
			byte* p = (byte*)MemAlloc((uint)bytes.Length + 1);
			if (p != null)
				Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
			return p;
		}

		public static __Psz StringAlloc(string s)
		{
			return new __Psz((IntPtr)String2Mem(s));
		}

		public static string Psz2String(__Psz p)
		{
			if (p.IsNull)
				return null;
			return Mem2String((void*)p.Address, p.Length);
		}

		public static uint PszLen(__Psz p)
		{
			return p.Length;
		}

		/// <summary>String2Mem without a code page: each character's low byte.</summary>
		internal static __Psz __String2MemNoEncoding(string s)
		{
			byte* p = (byte*)MemAlloc((uint)s.Length + 1);
			for (int i = 0; i < s.Length; i++)
				p[i] = (byte)(s[i] & 0xFF);
			return new __Psz((IntPtr)p);
		}

		/// <summary>Mem2String without a code page: each byte as the character of that number.</summary>
		internal static string __Mem2StringNoEncoding(__Psz p, uint dwCount)
		{
			StringBuilder sb = new StringBuilder((int)dwCount);
			byte* pb = (byte*)p.Address;
			for (uint i = 0; i < dwCount; i++)
				sb.Append((char)pb[i]);
			return sb.ToString();
		}
	}
}
