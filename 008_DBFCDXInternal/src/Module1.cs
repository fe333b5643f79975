/*
 * Holds the record-stream routines of a sort, pinned static fields and native-call declarations,
 * all working on raw SORTINFO, STREAMINFO and Sort memory at fixed byte offsets. WriteStreamBuffer
 * moves a stream's in-memory records to a temporary file, which it opens through OpenTempFile when
 * needed, and notes where they landed. AdvanceStream later steps through each stream and refills
 * its window from memory or from that file. CompareStreams hands the current records of two
 * streams to it. ApplyOrder and MedianOfThree reorder records within one buffer. The byte at
 * lpSortInfo+40 and the write offset at lpSortInfo+50 are shared state between these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using System.Runtime.ConstrainedExecution;
using Vulcan;
using Vulcan.RDD.DBFCDX_Internal;

using IEnumerator = System.Collections.IEnumerator;
using DateTime = System.DateTime;
using System.Runtime.CompilerServices;
using PCall = global::System.Runtime.InteropServices.DllImportAttribute;
using System.Security.Cryptography;
using System.Dynamic;
using System.Xml.Serialization;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these static fields at one address for the life of the
	/// domain, so native code and raw pointers taken to them stay valid.
	/// </summary>
	[FixedAddressValueType]
	internal static int intValue1;
	[FixedAddressValueType]
	internal static sbyte flagValue;
	[FixedAddressValueType]
	internal static a.ab nativeState1;
	[FixedAddressValueType]
	internal static a.ac nativeState2;
	[FixedAddressValueType]
	internal static a.ac nativeState3;
	[FixedAddressValueType]
	internal static a.aj nativeState4;
	[FixedAddressValueType]
	internal static uint uintValue1;
	[FixedAddressValueType]
	internal static int intValue2;
	[FixedAddressValueType]
	internal static uint uintValue2;
	[FixedAddressValueType]
	internal static int intValue3;
	[FixedAddressValueType]
	internal static int intValue4;
	[FixedAddressValueType]
	internal static unsafe Cdx* cdx;
	[FixedAddressValueType]
	internal static NewBtreeDesc btreeDesc;
	[FixedAddressValueType]
	internal static a.ad nativeState5;
	[FixedAddressValueType]
	internal static a.au nativeState6;
	[FixedAddressValueType]
	internal static uint uintValue3;
	[FixedAddressValueType]
	internal static a.av nativeState7;
	[FixedAddressValueType]
	internal static unsafe void* nativePointer1;
	[FixedAddressValueType]
	internal static int intValue5;
	[FixedAddressValueType]
	internal static int intValue6;
	[FixedAddressValueType]
	internal static w wrapperValue1;
	[FixedAddressValueType]
	internal static a.ba nativeState8;
	[FixedAddressValueType]
	internal static int intValue7;
	[FixedAddressValueType]
	internal static int intValue8;
	[FixedAddressValueType]
	internal static a.be nativeState9;
	[FixedAddressValueType]
	internal static int intValue9;
	[FixedAddressValueType]
	internal static int intValue10;
	[FixedAddressValueType]
	internal static a.bf nativeState10;
	[FixedAddressValueType]
	internal static unsafe int* intPointer;
	[FixedAddressValueType]
	internal static a.bg nativeState11;
	[FixedAddressValueType]
	internal static a.bh nativeState12;
	[FixedAddressValueType]
	internal static a.bi nativeState13;
	[FixedAddressValueType]
	internal static a.bj nativeState14;
	[FixedAddressValueType]
	internal static a.bk nativeState15;
	[FixedAddressValueType]
	internal static a.bl nativeState16;
	[FixedAddressValueType]
	internal static a.bn nativeState17;
	[FixedAddressValueType]
	internal static a.bo nativeState18;
	[FixedAddressValueType]
	internal static int intValue11;
	[FixedAddressValueType]
	internal static YYSTYPE parserValue1;
	[FixedAddressValueType]
	internal static YYSTYPE parserValue2;
	[FixedAddressValueType]
	internal static int intValue12;
	[FixedAddressValueType]
	internal static unsafe ParseTree* parseTree;
	[FixedAddressValueType]
	internal static Heap heap;
	[FixedAddressValueType]
	internal static w wrapperValue2;
	[FixedAddressValueType]
	internal static int intValue13;
	[FixedAddressValueType]
	internal static int intValue14;
	[FixedAddressValueType]
	internal static int intValue15;
	[FixedAddressValueType]
	internal static int intValue16;
	[FixedAddressValueType]
	internal static unsafe sbyte* textPointer;
	[FixedAddressValueType]
	internal static a.bq nativeState19;
	[FixedAddressValueType]
	internal static a.br nativeState20;
	[FixedAddressValueType]
	internal static int intValue17;
	[FixedAddressValueType]
	internal static int intValue18;
	[FixedAddressValueType]
	internal static double doubleValue1;
	[FixedAddressValueType]
	internal static b.Progress.State progressState1;
	[FixedAddressValueType]
	internal static double doubleValue2;
	[FixedAddressValueType]
	internal static bool boolValue;
	[FixedAddressValueType]
	internal static b.Progress.State progressState2;
	[FixedAddressValueType]
	internal static int intValue19;
	[FixedAddressValueType]
	internal static b.Progress.State progressState3;
	[FixedAddressValueType]
	internal static b.Progress.State progressState4;
	[FixedAddressValueType]
	internal static unsafe void* nativePointer2;
	[FixedAddressValueType]
	internal static int intValue20;

	/// <summary>
	/// The Win32 file calls set SetLastError so a false or failing result can be followed by
	/// Marshal.GetLastWin32Error.
	/// </summary>
	[PCall("kernel32.dll", SetLastError=true)]
	public static extern bool UnlockFile(IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh, int nNumberOfBytesToUnlockLow, int nNumberOfBytesToUnlockHigh);

	[PCall("Kernel32.dll", SetLastError=true)]
	public unsafe static extern int SetFilePointer(IntPtr hFile, int lOfsLow, int* lpOfsHigh, int Origin);

	[PCall("Kernel32.dll", SetLastError=true)]
	public unsafe static extern bool WriteFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToWrite, int* lpNumberOfBytesWritten, int lpOverlapped);

	[PCall("kernel32.dll", SetLastError=true)]
	public static extern bool FlushFileBuffers(IntPtr hFile);

	[PCall("Kernel32.dll", SetLastError=true)]
	public unsafe static extern bool ReadFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToRead, int* lpNumberOfBytesRead, int lpOverlapped);

	[PCall("kernel32.dll", SetLastError=true)]
	public static extern bool LockFile(IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh, int nNumberOfBytesToLockLow, int nNumberOfBytesToLockHigh);

	/// <summary>
	/// EncodePointer and DecodePointer are a pair: a pointer must be decoded with DecodePointer in
	/// the same process before use.
	/// </summary>
	[PCall("KERNEL32.dll", SetLastError=false)]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[SecurityCritical]
	public unsafe static extern void* DecodePointer(void* Ptr);

	[PCall("KERNEL32.dll", SetLastError=false)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	public unsafe static extern void* EncodePointer(void* Ptr);

	/// <summary>
	/// These CRT imports bind to msvcr110.dll with the Cdecl convention, so that runtime DLL must
	/// be loadable at call time.
	/// </summary>
	[PCall("msvcr110.dll", SetLastError=false, CallingConvention=CallingConvention.Cdecl)]
	[ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern _tiddata* _getptd();

	[PCall("msvcr110.dll", SetLastError=false, CallingConvention=CallingConvention.Cdecl)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	public static extern void _unlock(int _File);

	[PCall("msvcr110.dll", SetLastError=false, CallingConvention=CallingConvention.Cdecl)]
	[ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _lock(int _File);

	/// <summary>
	/// OemToCharBuffA converts exactly cchDstLength characters from the OEM code page to the ANSI
	/// code page. It does not stop at a terminator, so both buffers must hold that many bytes.
	/// </summary>
	[PCall("USER32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	internal unsafe static extern int OemToCharBuffA(sbyte* lpszSrc, sbyte* lpszDst, uint cchDstLength);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern sbyte* strncpy(sbyte* _Dest, sbyte* _Source, uint _Count);

	[PCall("MSVCR110.dll", EntryPoint="??3@YAXPAX@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void delete(void* _Ptr);

	[PCall("MSVCR110.dll", EntryPoint="??2@YAPAXI@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void* @new(uint _Size);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern double atof(sbyte* _Str);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void* __AdjustPointer(void* _Pointer, PMD* _Pdd);

	[PCall("MSVCR110.dll", EntryPoint="?_inconsistency@@YAXXZ", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal static extern void _inconsistency();

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern int _IsExceptionObjectToBeDestroyed(void* _PObject);

	[PCall("MSVCR110.dll", EntryPoint="?terminate@@YAXXZ", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal static extern void terminate();

	[PCall("MSVCR110.dll", EntryPoint="?_ValidateRead@@YAHPBXI@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern int _ValidateRead(void* _Ptr, uint _Bytes);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern FrameInfo* _CreateFrameInfo(FrameInfo* _FrameInfo, void* _Frame);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern int strcmp(sbyte* _Str1, sbyte* _Str2);

	[PCall("MSVCR110.dll", EntryPoint="?_ValidateWrite@@YAHPAXI@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern int _ValidateWrite(void* _Ptr, uint _Bytes);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void _FindAndUnlinkFrame(FrameInfo* _PTopInfo);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void* memmove(void* _Dst, void* _Src, uint _Size);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* _PExcPtrs);

	[PCall("MSVCR110.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	internal unsafe static extern void free(void* _Memory);

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OpenTempFile(Sort* c, SORTINFO* lpSortInfo)
	{
		// The temporary-file name is kept at lpSortInfo+42 and the open stream at lpSortInfo+46.
		SORTINFO* tempFileInfo = (SORTINFO*)((IntPtr)lpSortInfo + 42);
		// Path.GetTempFileName creates an empty file with a unique name, so the FileMode.Open
		// below finds it already on disk.
		iu((g*)tempFileInfo, Path.GetTempFileName());
		try
		{
			// FileShare.None opens the file for this process only. On success, byte 40 is set to 1
			// as the open-file flag and the write offset at +50 restarts at zero.
			iw((h*)((IntPtr)lpSortInfo + 46), new FileStreamWrapper(iv((g*)tempFileInfo), FileMode.Open, FileAccess.ReadWrite, FileShare.None));
			*(sbyte*)((IntPtr)lpSortInfo + 40) = (sbyte)1;
			*(int*)((IntPtr)lpSortInfo + 50) = 0;
		}
		catch (Exception)
		{
			// Any exception leaves byte 40 unchanged, so the callers that test it keep treating
			// the data as memory-only.
			return false;
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleSortError(Sort* c, SORTINFO* lpSortInfo, uint uiCode, uint uiSubCode)
	{
		// Returns false for every code and subcode passed.
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WriteStreamBuffer(Sort* c, SORTINFO* lpSortInfo, uint uiAvailK)
	{
		// The pending stream is at lpSortInfo+66; null means nothing is waiting and the call just
		// returns true.
		STREAMINFO* lpStreamInfo = (STREAMINFO*)*(int*)((IntPtr)lpSortInfo + 66);
		if (lpStreamInfo != null)
		{
			// The count at +4 is copied into +0, so +0 keeps the stream's total while
			// AdvanceStream counts +4 down. The same count is added to the running total at
			// lpSortInfo+24.
			uint recordCount = (uint)(*(int*)((IntPtr)lpStreamInfo + 4));
			*(int*)lpStreamInfo = (int)recordCount;
			*(int*)((IntPtr)lpSortInfo + 24) = *(int*)((IntPtr)lpSortInfo + 24) + (int)recordCount;
			// The file is opened only when it is not open yet and the value from ir shifted right
			// by 11 is below the limit at c+30; if the open fails, the records stay in memory.
			if (*(byte*)((IntPtr)lpSortInfo + 40) == 0 && ir(c) >> 11 < (uint)(*(int*)((IntPtr)c + 30)))
			{
				OpenTempFile(c, lpSortInfo);
			}
			if (*(byte*)((IntPtr)lpSortInfo + 40) != 0)
			{
				byte* lpbBuffer = (byte*)*(int*)((IntPtr)lpStreamInfo + 8);
				// Rounds the byte size up to a 1024 multiple: 30-byte records times 100 gives
				// 3000, stored as 3072. The stream's file offset at +32 takes the current write
				// offset, which AdvanceStream later seeks back to.
				uint byteCount = (uint)(*(int*)lpSortInfo * *(int*)((IntPtr)lpStreamInfo + 4) + 1023 & -1024);
				*(int*)((IntPtr)lpStreamInfo + 32) = *(int*)((IntPtr)lpSortInfo + 50);
				((FileStream)ix((h*)((IntPtr)lpSortInfo + 46))).Seek((long)(uint)(*(int*)((IntPtr)lpSortInfo + 50)), SeekOrigin.Begin);
				// A size of zero, such as a record count of zero, writes a full 65536-byte block
				// and advances the offset by the same amount.
				if (byteCount == 0u)
				{
					ix((h*)((IntPtr)lpSortInfo + 46)).WriteCharPtr(lpbBuffer, 65536u);
					*(int*)((IntPtr)lpSortInfo + 50) = *(int*)((IntPtr)lpSortInfo + 50) + 65536;
				}
				else
				{
					ix((h*)((IntPtr)lpSortInfo + 46)).WriteCharPtr(lpbBuffer, byteCount);
					*(int*)((IntPtr)lpSortInfo + 50) = *(int*)((IntPtr)lpSortInfo + 50) + (int)byteCount;
				}
				// Freeing the memory buffer and zeroing +8 and +12 makes AdvanceStream read this
				// stream from the file from now on.
				Helpers.FreeNative(*(int*)((IntPtr)lpStreamInfo + 8));
				*(int*)((IntPtr)lpStreamInfo + 8) = 0;
				*(int*)((IntPtr)lpStreamInfo + 12) = 0;
			}
			*(int*)((IntPtr)lpSortInfo + 66) = 0;
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AdvanceStream(Sort* c, SORTINFO* lpSortInfo, uint n)
	{
		STREAMINFO* stream;
		if (*(byte*)((IntPtr)c + 20) != 0)
		{
			// When the Sort byte at +20 is set, the stream table is split into parts: stream n is
			// slot n % streamsPerPart of part n / streamsPerPart, each slot 36 bytes. With 8 per
			// part, n = 19 is part 2, byte 108.
			STREAMPARTS* streamParts = (STREAMPARTS*)*(int*)((IntPtr)lpSortInfo + 54);
			uint streamsPerPart = (uint)(*(int*)((IntPtr)streamParts + 4));
			stream = (STREAMINFO*)((int)(n % streamsPerPart * 36u) + *(int*)((IntPtr)streamParts + 8 + (int)(n / streamsPerPart * 4u)));
		}
		else
		{
			// Without parts, stream n is simply 36 * n bytes into one contiguous table.
			stream = (STREAMINFO*)((int)(n * 36u) + *(int*)((IntPtr)lpSortInfo + 54));
		}
		uint remaining = (uint)(*(int*)((IntPtr)stream + 4));
		// A stream with no records left reports false and is left untouched.
		if (remaining == 0)
		{
			return false;
		}
		// Moves the read position at +24 forward by one record (the size at lpSortInfo+0).
		// Reaching the end of the loaded bytes at +28 means the window is used up and must be
		// refilled.
		int position = *(int*)((IntPtr)stream + 24) + *(int*)lpSortInfo;
		*(int*)((IntPtr)stream + 24) = position;
		if (position == *(int*)((IntPtr)stream + 28))
		{
			uint total = (uint)(*(int*)stream);
			uint consumed = total - remaining;
			uint recordSize = (uint)(*(int*)lpSortInfo);
			uint consumedBytes = recordSize * consumed;
			// Refill starts at the 1024-aligned offset below the first unread record, and
			// skipBytes is how far that record lies past it. Example: size 100, total 50, 40
			// remaining gives 10 consumed, 1000 bytes, aligned 0, skip 1000.
			uint alignedOffset = consumedBytes & 4294966272u;
			uint skipBytes = consumedBytes - alignedOffset;
			// The window at +16 holds +20 times 1024 bytes. Continuing the example with 4K: (4096
			// - 1000) / 100 = 30 records, under the 40 left, so 4000 bytes load with the position
			// at 1000.
			uint recordsToLoad = (uint)(*(int*)((IntPtr)stream + 20) * 1024 - (int)skipBytes) / recordSize;
			uint recordsLeft = total - consumed;
			if (recordsToLoad > recordsLeft)
			{
				recordsToLoad = recordsLeft;
			}
			uint loadBytes = recordSize * recordsToLoad + skipBytes;
			byte* source = (byte*)*(int*)((IntPtr)stream + 8);
			// The memory copy of the stream at +8 is preferred; the temporary file is read only
			// after WriteStreamBuffer has freed that buffer.
			if (source != null)
			{
				byte* from = source + alignedOffset;
				byte* to = (byte*)*(int*)((IntPtr)stream + 16);
				for (uint i = 0u; i < loadBytes; i++)
				{
					to[i] = from[i];
				}
			}
			else if (*(byte*)((IntPtr)lpSortInfo + 40) != 0)
			{
				h* tempFile = (h*)((IntPtr)lpSortInfo + 46);
				((FileStream)ix(tempFile)).Seek((long)(uint)(*(int*)((IntPtr)stream + 32) + (int)alignedOffset), SeekOrigin.Begin);
				byte* lpbBuf = (byte*)*(int*)((IntPtr)stream + 16);
				// A short read from the file makes the step fail, and the position and end fields
				// keep their old values.
				if (ix(tempFile).ReadCharPtr(lpbBuf, loadBytes) != (int)loadBytes)
				{
					return false;
				}
			}
			*(int*)((IntPtr)stream + 24) = (int)skipBytes;
			*(int*)((IntPtr)stream + 28) = (int)loadBytes;
		}
		*(int*)((IntPtr)stream + 4) = *(int*)((IntPtr)stream + 4) + -1;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadRecordCallback(void* lpvCargo, byte* lpbBuff)
	{
		// Treats the opaque cargo as the Sort and forwards it, a zero and the buffer to hr,
		// returning hr's result unchanged.
		return hr((Sort*)lpvCargo, 0, lpbBuff);
	}

	internal unsafe static uint CalcBufferCount(Sort* c, SORTINFO* lpSortInfo, uint uiAvailK)
	{
		// The divisor is a quarter of the record size plus one, so it is at least 1. The remainder
		// term is always zero because the remainder is smaller than the divisor, so share is
		// uiAvailK / divisor.
		uint divisor = ((uint)*(int*)lpSortInfo >> 2) + 1;
		uint share = uiAvailK % divisor / divisor + uiAvailK / divisor;
		uint available = uiAvailK - share;
		uint result;
		// The result is held between 4 and 63. With 40-byte records the divisor is 11: 100K gives
		// 100 - 9 = 91, capped to 63, while 3K gives 3, raised to 4.
		if (available < 4u)
		{
			result = 4u;
		}
		else if (available <= 63u)
		{
			result = available;
		}
		else
		{
			result = 63u;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CompareStreams(Sort* c, uint uiStream1, uint uiStream2)
	{
		STREAMINFO* lpStreamInfo;
		STREAMINFO* lpStreamInfo2;
		// Reads the partition flag and stream table from the Sort (c+20, c+22), unlike
		// AdvanceStream, which takes the table from lpSortInfo+54. Both use the same 36-byte slot
		// layout.
		byte partitioned = *(byte*)((IntPtr)c + 20);
		int streams = *(int*)((IntPtr)c + 22);
		if (partitioned != 0)
		{
			STREAMPARTS* lpStreamParts = (STREAMPARTS*)streams;
			uint streamsPerPart = (uint)(*(int*)((IntPtr)lpStreamParts + 4));
			lpStreamInfo = (STREAMINFO*)((int)(uiStream1 % streamsPerPart * 36u) + *(int*)((IntPtr)lpStreamParts + 8 + (int)(uiStream1 / streamsPerPart * 4u)));
		}
		else
		{
			lpStreamInfo = (STREAMINFO*)((int)(uiStream1 * 36u) + streams);
		}
		int lpbBuffer1 = *(int*)((IntPtr)lpStreamInfo + 16);
		uint offset1 = (uint)(*(int*)((IntPtr)lpStreamInfo + 24));
		if (partitioned != 0)
		{
			STREAMPARTS* lpStreamParts2 = (STREAMPARTS*)streams;
			uint streamsPerPart2 = (uint)(*(int*)((IntPtr)lpStreamParts2 + 4));
			lpStreamInfo2 = (STREAMINFO*)((int)(uiStream2 % streamsPerPart2 * 36u) + *(int*)((IntPtr)lpStreamParts2 + 8 + (int)(uiStream2 / streamsPerPart2 * 4u)));
		}
		else
		{
			lpStreamInfo2 = (STREAMINFO*)((int)(uiStream2 * 36u) + streams);
		}
		int lpbBuffer2 = *(int*)((IntPtr)lpStreamInfo2 + 16);
		uint offset2 = (uint)(*(int*)((IntPtr)lpStreamInfo2 + 24));
		// Each current record is its window buffer plus its read offset. Both addresses are stored
		// at c+8 and c+12, overwriting the base fields that MedianOfThree reads. Addresses live in
		// 32-bit int fields throughout, which needs a 32-bit process.
		int record1 = lpbBuffer1 + (int)offset1;
		*(int*)((IntPtr)c + 8) = record1;
		int record2 = lpbBuffer2 + (int)offset2;
		*(int*)((IntPtr)c + 12) = record2;
		return it(c, record1, record2);
	}

	internal unsafe static void FreeStreamBuffers(Sort* c, STREAMINFO* lpStreamInfo)
	{
		// Each buffer field is zeroed after being freed, so a second call on the same stream frees
		// nothing twice.
		uint buffer = (uint)(*(int*)((IntPtr)lpStreamInfo + 8));
		if (buffer != 0)
		{
			Helpers.FreeNative(buffer);
			*(int*)((IntPtr)lpStreamInfo + 8) = 0;
		}
		buffer = (uint)(*(int*)((IntPtr)lpStreamInfo + 16));
		if (buffer != 0)
		{
			Helpers.FreeNative(buffer);
			*(int*)((IntPtr)lpStreamInfo + 16) = 0;
		}
	}

	internal unsafe static void ApplyOrder(Sort* c, byte* lpbBuffer, uint uiCount, uint uiSize, uint* lpuiOrder, byte* lpbTemp)
	{
		// lpuiOrder[j] names the source index for output slot j; afterwards slot j holds the
		// record that was at lpuiOrder[j], and lpuiOrder ends as the identity. lpbTemp must hold
		// uiSize bytes.
		if (uiCount >= 2)
		{
			// Inverts the permutation in place by walking each cycle and writing the previous
			// index into each visited entry. Bit 32768 marks entries already done, so indices must
			// stay below 32768. Example: [2,0,1] becomes [1,2,0].
			for (uint index = 0u; index < uiCount; index++)
			{
				uint previous = index;
				uint current = lpuiOrder[index];
				while ((current & 32768) == 0)
				{
					uint next = lpuiOrder[current];
					lpuiOrder[current] = previous | 32768;
					previous = current;
					current = next;
				}
			}
			for (uint index = 0u; index < uiCount; index++)
			{
				lpuiOrder[index] = lpuiOrder[index] & ~32768u;
			}
			// Each swap sends the record at position to its final slot, marks that slot as settled
			// and pulls the next cycle member into position. Records A,B,C with order [2,0,1]
			// become B,A,C, then C,A,B.
			uint position = 0u;
			byte* record = lpbBuffer;
			while (position < uiCount)
			{
				uint target = lpuiOrder[position];
				if (target != position)
				{
					byte* targetRecord = lpbBuffer + target * uiSize;
					for (uint i = 0u; i < uiSize; i++)
					{
						lpbTemp[i] = targetRecord[i];
					}
					uint nextTarget = lpuiOrder[target];
					for (uint i = 0u; i < uiSize; i++)
					{
						targetRecord[i] = record[i];
					}
					lpuiOrder[target] = target;
					for (uint i = 0u; i < uiSize; i++)
					{
						record[i] = lpbTemp[i];
					}
					lpuiOrder[position] = nextTarget;
				}
				else
				{
					// Only a settled entry (target equals position) moves the cursor forward, so
					// each cycle is finished before the next position is looked at.
					position++;
					record = record + uiSize;
				}
			}
		}
	}

	internal unsafe static uint MedianOfThree(Sort* c, uint uiA, uint uiB, uint uiC, uint* lpuiArray)
	{
		// The element for index k is at k times the record size at c+16, plus the base at c+8 or
		// c+12. The size is read again before each call.
		int recordSize = *(int*)((IntPtr)c + 16);
		// After up to three swaps, each made when it returns false, the entry for uiB is the one
		// returned as the pivot position. The array of indices is reordered, not the records
		// themselves.
		if (!it(c, recordSize * (int)lpuiArray[uiA] + *(int*)((IntPtr)c + 8), recordSize * (int)lpuiArray[uiB] + *(int*)((IntPtr)c + 12)))
		{
			uint swap = lpuiArray[uiA];
			lpuiArray[uiA] = lpuiArray[uiB];
			lpuiArray[uiB] = swap;
		}
		recordSize = *(int*)((IntPtr)c + 16);
		if (!it(c, recordSize * (int)lpuiArray[uiB] + *(int*)((IntPtr)c + 8), (int)lpuiArray[uiC] * recordSize + *(int*)((IntPtr)c + 12)))
		{
			uint swap = lpuiArray[uiB];
			lpuiArray[uiB] = lpuiArray[uiC];
			lpuiArray[uiC] = swap;
		}
		recordSize = *(int*)((IntPtr)c + 16);
		if (!it(c, recordSize * (int)lpuiArray[uiA] + *(int*)((IntPtr)c + 8), recordSize * (int)lpuiArray[uiB] + *(int*)((IntPtr)c + 12)))
		{
			uint swap = lpuiArray[uiA];
			lpuiArray[uiA] = lpuiArray[uiB];
			lpuiArray[uiB] = swap;
		}
		return uiB;
	}
}
