/*
 * Sorts fixed-width records held in native buffers of 1024-byte blocks, and manages the tables and
 * buffers behind them, along with byte, string, GCHandle and bitmap helpers. Stream entries are 36
 * bytes each. They live either in one flat array or, when the byte at sort+20 is set, in a
 * segmented table: the block pointer is chosen by index / perBlock and the slot by index %
 * perBlock. ih claims the next stream entry and allocates its buffer. ig sorts the current entry
 * through an index permutation and passes the result to ia and ho. ik releases every buffer, the
 * table and the temporary file. Pointers are kept in 4-byte int fields and read back by casting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Vulcan;
using Vulcan.RDD.DBFCDX_Internal;
using static Vulcan.RDD.DBFCDX_Internal.Helpers;

internal partial class Module1
{
	/// <summary>
	/// Returns true when every adjacent pair in lpuiArray[left..right] passes `it`, so the
	/// quicksort can skip a range that is already in order. Each entry is a record number, and its
	/// address is number * width (sort+16) plus a base (sort+8 or sort+12): record 3 at width 20
	/// sits at base + 60. An empty or one-element range returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ic(Sort* sort, uint* lpuiArray, uint left, uint right)
	{
		uint index = left;
		if (left < right)
		{
			int width;
			do
			{
				width = *(int*)((nint)sort + 16);
				// The first failing pair ends the scan early.
				if (!it(sort, (int)lpuiArray[index] * width + *(int*)((nint)sort + 8), (int)lpuiArray[index + 1u] * width + *(int*)((nint)sort + 12)))
				{
					return false;
				}
				index = index + 1u;
			}
			while (index < right);
		}
		return true;
	}

	/// <summary>
	/// Insertion sort of lpuiArray[uiLeft..uiRight] inclusive, used by ie for small ranges. Each
	/// entry is lifted out, and earlier entries shift one slot right while `it` rejects the pair
	/// (earlier, lifted). The lifted entry then drops into the gap.
	/// </summary>
	internal static unsafe void id(Sort* sort, uint* lpuiArray, uint uiLeft, uint uiRight)
	{
		uint index = uiLeft + 1u;
		if (index <= uiRight)
		{
			do
			{
				uint value = lpuiArray[index];
				uint position = index;
				int width = *(int*)((nint)sort + 16);
				if (!it(sort, (int)lpuiArray[position - 1u] * width + *(int*)((nint)sort + 8), (int)value * width + *(int*)((nint)sort + 12)))
				{
					do
					{
						lpuiArray[position] = lpuiArray[position - 1u];
						position = position - 1u;
						// Stopping at uiLeft keeps position - 1 from reading left of the range;
						// the entry then lands in the first slot.
						if (position <= uiLeft)
						{
							break;
						}
						width = *(int*)((nint)sort + 16);
					}
					while (!it(sort, (int)lpuiArray[position - 1u] * width + *(int*)((nint)sort + 8), (int)value * width + *(int*)((nint)sort + 12)));
				}
				lpuiArray[position] = value;
				index = index + 1u;
			}
			while (index <= uiRight);
		}
	}

	/// <summary>
	/// Sorts lpuiArray[iLeft..iRight] of record numbers without recursion. lpStack holds pairs of
	/// 4-byte low/high bounds, 8 bytes per pair, and pair 0 is unused so that top == 0 means empty.
	/// Each popped range is partitioned around a pivot; the larger side is pushed and the loop
	/// continues on the smaller one, which keeps the stack depth near log2 of the range length.
	/// </summary>
	internal static unsafe void ie(Sort* sort, uint* lpuiArray, int iLeft, int iRight, SSTACK* lpStack)
	{
		if (iLeft < iRight)
		{
			uint top = 1u;
			*(int*)((nint)lpStack + 8) = iLeft;
			*(int*)((nint)lpStack + 8 + 4) = iRight;
			do
			{
				uint low = (uint)(*(int*)((nint)lpStack + (nint)(top * 8u)));
				uint high = (uint)(*(int*)((nint)lpStack + (nint)(top * 8u) + 4));
				top = top - 1u;
				if (low < high)
				{
					do
					{
						// Ranges of at most seven entries (high - low below 7) go to insertion
						// sort instead of being partitioned.
						if (high - low < 7u)
						{
							id(sort, lpuiArray, low, high);
							break;
						}
						// A range that is already in order needs no partitioning.
						if (ic(sort, lpuiArray, low, high))
						{
							break;
						}
						uint i = low;
						uint j = high;
						// ib is given the low, middle and high positions and returns an index into
						// lpuiArray. The record number at that index becomes the pivot, and
						// comparisons use that record's contents.
						uint pivot = lpuiArray[ib(sort, low, (high + low) >> 1, high, lpuiArray)];
						do
						{
							int width;
							// i advances while its entry passes `it` against the pivot; reaching
							// the entry equal to the pivot number also stops the scan.
							if (lpuiArray[i] != pivot)
							{
								do
								{
									width = *(int*)((nint)sort + 16);
									if (!it(sort, (int)lpuiArray[i] * width + *(int*)((nint)sort + 8), (int)pivot * width + *(int*)((nint)sort + 12)))
									{
										break;
									}
									i = i + 1u;
								}
								while (lpuiArray[i] != pivot);
							}
							// Mirror scan: j moves down while the pivot passes `it` against j's
							// entry.
							if (lpuiArray[j] != pivot)
							{
								do
								{
									width = *(int*)((nint)sort + 16);
									if (!it(sort, (int)pivot * width + *(int*)((nint)sort + 8), (int)lpuiArray[j] * width + *(int*)((nint)sort + 12)))
									{
										break;
									}
									j = j - 1u;
								}
								while (lpuiArray[j] != pivot);
							}
							// Crossed indices end the partition; otherwise the two out-of-place
							// entries swap and both scans resume one step inward.
							if (i > j)
							{
								break;
							}
							uint swap = lpuiArray[i];
							lpuiArray[i] = lpuiArray[j];
							lpuiArray[j] = swap;
							i = i + 1u;
							j = j - 1u;
						}
						while (i <= j);
						// Push the larger side if it holds two or more entries, and keep looping
						// on the smaller one. For example, with low 0, high 99, i 40 and j 38, the
						// left side spans 38 and the right 59, so [40,99] is pushed and high
						// becomes 38.
						if (j - low < high - i)
						{
							if (i < high)
							{
								top = top + 1u;
								*(int*)((nint)lpStack + (nint)(top * 8u)) = (int)i;
								*(int*)((nint)lpStack + (nint)(top * 8u) + 4) = (int)high;
							}
							high = j;
						}
						else
						{
							if (low < j)
							{
								top = top + 1u;
								*(int*)((nint)lpStack + (nint)(top * 8u)) = (int)low;
								*(int*)((nint)lpStack + (nint)(top * 8u) + 4) = (int)j;
							}
							low = i;
						}
					}
					while (low < high);
				}
			}
			while (top != 0u);
		}
	}

	/// <summary>
	/// Sorts the records in the current stream (lpSortInfo+66) and hands them on. A permutation
	/// array of 4 bytes per record (count at stream+4) starts as 0,1,2,… and is sorted by ie. It is
	/// then given to ia together with the stream buffer and the work area at lpSortInfo+36, and ho
	/// runs afterwards. Returns false only when the permutation array cannot be allocated.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ig(Sort* sort, SORTINFO* lpSortInfo)
	{
		STREAMINFO* stream;
		uint index;
		byte* order;
		bool result = true;
		stream = (STREAMINFO*)(*(int*)((nint)lpSortInfo + 66));
		order = (byte*)AllocNative((uint)(*(int*)((nint)stream + 4) << 2));
		// On success the sort header is loaded first. Width comes from lpSortInfo+0, two more
		// fields come from +12 and +16, and both compare bases point at the one stream buffer, so
		// `it` compares records within it.
		if (order == null)
		{
			result = false;
		}
		else
		{
			*(int*)((nint)sort + 16) = *(int*)lpSortInfo;
			*(int*)((nint)sort + 4) = *(int*)((nint)lpSortInfo + 12);
			*(int*)sort = *(int*)((nint)lpSortInfo + 16);
			*(int*)((nint)sort + 8) = *(int*)((nint)stream + 8);
			*(int*)((nint)sort + 12) = *(int*)((nint)stream + 8);
			index = 0u;
			if (0u < (uint)(*(int*)((nint)stream + 4)))
			{
				do
				{
					((uint*)order)[index] = index;
					index = index + 1u;
				}
				while (index < (uint)(*(int*)((nint)stream + 4)));
			}
			// With zero records iRight is -1, so ie returns at once.
			ie(sort, (uint*)order, 0, *(int*)((nint)stream + 4) - 1, (SSTACK*)(*(int*)((nint)lpSortInfo + 32)));
			ia(sort, (byte*)(*(int*)((nint)sort + 8)), (uint)(*(int*)((nint)stream + 4)), (uint)(*(int*)((nint)sort + 16)), (uint*)order, (uint*)(*(int*)((nint)lpSortInfo + 36)));
			// The permutation is freed before ho runs; only ia receives it.
			FreeNative(order);
			ho(sort, lpSortInfo, (uint)(*(int*)((nint)lpSortInfo + 8)));
		}
		return result;
	}

	/// <summary>
	/// Claims the next free stream entry and gives it a buffer sized for the records still
	/// expected. Returns false when the used count (lpSortInfo+62) has reached the capacity at +58.
	/// Otherwise the entry becomes the current stream at +66, and its block count is added to the
	/// running total at +28.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ih(Sort* sort, SORTINFO* lpSortInfo)
	{
		if (*(int*)((nint)lpSortInfo + 62) == *(int*)((nint)lpSortInfo + 58))
		{
			return false;
		}
		STREAMINFO* stream;
		uint index;
		uint recordSize = (uint)(*(int*)((nint)lpSortInfo + 8));
		// Bytes still needed round up to 1024-byte blocks: 100 records left (+4 minus +24) at
		// width 30 is 3000 bytes, so (3000 + 1023) >> 10 = 3.
		uint remainingBlocks = (uint)((*(int*)((nint)lpSortInfo + 4) - *(int*)((nint)lpSortInfo + 24)) * *(int*)lpSortInfo + 1023) >> 10;
		// The block count from ht is capped at that need.
		uint blocks = ht(sort, lpSortInfo, recordSize);
		if (blocks > remainingBlocks)
		{
			blocks = remainingBlocks;
		}
		// In the segmented table, entry 23 with 10 entries per block is slot 3 (offset 108) behind
		// block pointer 2.
		if (*(byte*)((nint)sort + 20) != 0)
		{
			index = (uint)(*(int*)((nint)lpSortInfo + 62));
			STREAMPARTS* parts = (STREAMPARTS*)(*(int*)((nint)lpSortInfo + 54));
			uint perBlock = (uint)(*(int*)((nint)parts + 4));
			stream = (STREAMINFO*)((int)(index % perBlock * 36u) + *(int*)((int)(index / perBlock * 4u) + (nint)parts + 8));
			*(int*)((nint)lpSortInfo + 62) = (int)index + 1;
		}
		else
		{
			index = (uint)(*(int*)((nint)lpSortInfo + 62));
			stream = (STREAMINFO*)((int)(index * 36u) + *(int*)((nint)lpSortInfo + 54));
			*(int*)((nint)lpSortInfo + 62) = (int)index + 1;
		}
		*(int*)stream = (int)(blocks * 1024u / (uint)(*(int*)lpSortInfo));
		*(int*)((nint)stream + 12) = (int)blocks;
		// The entry stores its record capacity as blocks * 1024 / width (3 blocks at width 30 hold
		// 102) along with the block count. The buffer itself gets at least one block, so a
		// zero-block entry still has a buffer.
		uint allocBlocks = (1u <= blocks) ? blocks : 1u;
		*(int*)((nint)stream + 8) = (int)AllocNative(allocBlocks * 1024u);
		*(int*)((nint)lpSortInfo + 28) = *(int*)((nint)lpSortInfo + 28) + (int)blocks;
		*(int*)((nint)lpSortInfo + 66) = (int)stream;
		return true;
	}

	/// <summary>
	/// Releases everything tied to a sort in a fixed order. When the flag at lpSortInfo+40 is set,
	/// the temporary file is closed and then deleted by the name held through +42. Next come each
	/// used stream entry's buffer (+8) and second allocation (+16), then the entry table, then the
	/// blocks at lpSortInfo+36, +32 and +16 and at sort+38. The method returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ik(Sort* sort, SORTINFO* lpSortInfo)
	{
		if (*(byte*)((nint)lpSortInfo + 40) != 0)
		{
			ix((h*)((nint)lpSortInfo + 46)).Close();
			File.Delete(iv((g*)((nint)lpSortInfo + 42)));
		}
		uint index = 0u;
		STREAMINFO* stream;
		if (0u < (uint)(*(int*)((nint)lpSortInfo + 62)))
		{
			int offset = 0;
			do
			{
				// Entries are freed before the table that holds them. offset steps 36 bytes and is
				// used only for the flat layout.
				if (*(byte*)((nint)sort + 20) != 0)
				{
					STREAMPARTS* parts = (STREAMPARTS*)(*(int*)((nint)lpSortInfo + 54));
					uint perBlock = (uint)(*(int*)((nint)parts + 4));
					stream = (STREAMINFO*)((int)(index % perBlock * 36u) + *(int*)((int)(index / perBlock * 4u) + (nint)parts + 8));
				}
				else
				{
					stream = (STREAMINFO*)(*(int*)((nint)lpSortInfo + 54) + offset);
				}
				uint buffer = (uint)(*(int*)((nint)stream + 8));
				// Zero fields mean nothing was allocated, so they are skipped.
				if (buffer != 0u)
				{
					FreeNative((void*)buffer);
				}
				uint extra = (uint)(*(int*)((nint)stream + 16));
				if (extra != 0u)
				{
					FreeNative((void*)extra);
				}
				index = index + 1u;
				offset = offset + 36;
			}
			while (index < (uint)(*(int*)((nint)lpSortInfo + 62)));
		}
		// The segmented table frees each of its block pointers (count at parts+0) before freeing
		// the table itself.
		if (*(byte*)((nint)sort + 20) != 0)
		{
			STREAMPARTS* parts = (STREAMPARTS*)(*(int*)((nint)lpSortInfo + 54));
			uint blockCount = (uint)(*(int*)parts);
			if (0u < blockCount)
			{
				int* block = (int*)((nint)parts + 8);
				uint remaining = blockCount;
				do
				{
					FreeNative((void*)(*block));
					block = block + 1;
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
			FreeNative(parts);
		}
		else
		{
			FreeNative((void*)(*(int*)((nint)lpSortInfo + 54)));
		}

		FreeNative((void*)(*(int*)((nint)lpSortInfo + 36)));
		FreeNative((void*)(*(int*)((nint)lpSortInfo + 32)));
		FreeNative((void*)(*(int*)((nint)lpSortInfo + 16)));
		// sort+38 is zeroed after freeing so a later read finds no buffer, and the file-stream
		// handle at sort+46 drops its target.
		FreeNative((void*)(*(int*)((nint)sort + 38)));
		*(int*)((nint)sort + 38) = 0;
		iw((h*)((nint)sort + 46), null);
		return true;
	}

	/// <summary>
	/// Allocation wrapper; sort is not used.
	/// </summary>
	internal static unsafe void* il(Sort* sort, uint uiBytes)
	{
		void* result;
		result = AllocNative(uiBytes);
		return result;
	}

	/// <summary>
	/// Finds entry uiIndex in a segmented stream table. It takes block pointer uiIndex / perBlock
	/// (perBlock at lpsi+4, pointers from lpsi+8) and adds 36 bytes per slot of uiIndex % perBlock.
	/// </summary>
	internal static unsafe STREAMINFO* im(Sort* sort, STREAMINFO* lpsi, uint uiIndex)
	{
		uint perBlock = (uint)(*(int*)((nint)lpsi + 4));
		return (STREAMINFO*)((int)(uiIndex % perBlock * 36u) + *(int*)((int)(uiIndex / perBlock * 4u) + (nint)lpsi + 8));
	}

	/// <summary>
	/// Copies uiNumber 36-byte entries of a segmented table from uiFrom onward to uiTo onward, one
	/// byte at a time, lowest index first. distance is unsigned, so a move downward still lands
	/// correctly: from 5 to 3 gives distance 2^32 - 2, and 5 + distance wraps to 3.
	/// </summary>
	internal static unsafe void io(Sort* sort, STREAMINFO* lpsiBase, uint uiTo, uint uiFrom, uint uiNumber)
	{
		if (0u < uiNumber)
		{
			uint index = uiFrom;
			uint distance = uiTo - uiFrom;
			uint remaining = uiNumber;
			do
			{
				uint perBlock = (uint)(*(int*)((nint)lpsiBase + 4));
				uint bytes = 36u;
				byte* source = (byte*)((int)(index % perBlock * 36u) + *(int*)((int)(index / perBlock * 4u) + (nint)lpsiBase + 8));
				byte* target = (byte*)((int)((index + distance) % perBlock * 36u) + *(int*)((int)((index + distance) / perBlock * 4u) + (nint)lpsiBase + 8));
				do
				{
					bytes = bytes - 1u;
					*target = *source;
					target = target + 1;
					source = source + 1;
				}
				while (bytes != 0u);
				index = index + 1u;
				remaining = remaining - 1u;
			}
			while (remaining > 0u);
		}
	}

	/// <summary>
	/// The first 4-byte field of handle holds a GCHandle; the string becomes its target, and handle
	/// is returned.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe g* iu(g* handle, string value)
	{
		IntPtr userData;
		GCHandle gCHandle;
		userData = new IntPtr(*(int*)handle);
		gCHandle = GCHandle.FromIntPtr(userData);
		gCHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Reads back the string target of the GCHandle stored in handle's first field.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string iv(g* handle)
	{
		IntPtr userData;
		GCHandle gCHandle;
		string result;
		userData = new IntPtr(*(int*)handle);
		gCHandle = GCHandle.FromIntPtr(userData);
		result = (string)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Same as iu, but for a FileStreamWrapper; ik passes null here to drop the stream.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe h* iw(h* handle, FileStreamWrapper value)
	{
		IntPtr userData;
		GCHandle gCHandle;
		userData = new IntPtr(*(int*)handle);
		gCHandle = GCHandle.FromIntPtr(userData);
		gCHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Returns the FileStreamWrapper target of the GCHandle in handle's first field.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe FileStreamWrapper ix(h* handle)
	{
		IntPtr userData;
		GCHandle gCHandle;
		FileStreamWrapper result;
		userData = new IntPtr(*(int*)handle);
		gCHandle = GCHandle.FromIntPtr(userData);
		result = (FileStreamWrapper)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Same lookup as ix.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe FileStreamWrapper iy(h* handle)
	{
		IntPtr userData;
		GCHandle gCHandle;
		FileStreamWrapper result;
		userData = new IntPtr(*(int*)handle);
		gCHandle = GCHandle.FromIntPtr(userData);
		result = (FileStreamWrapper)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Compares up to count bytes as unsigned values. Returns the difference of the first differing
	/// pair, or of the last pair compared, and 0 for a zero count. With bytes 1,2,7 against 1,2,9
	/// and count 3, the result is 7 - 9 = -2.
	/// </summary>
	internal static unsafe int iz(void* buf1, void* buf2, uint count)
	{
		if (count == 0u)
		{
			return 0;
		}
		// The decrement makes the loop stop one byte early, so the final return reads the last
		// byte without stepping past it.
		count = count - 1u;
		if (count != 0u)
		{
			while (*(byte*)buf1 == *(byte*)buf2)
			{
				buf1 = (void*)((nint)buf1 + 1);
				buf2 = (void*)((nint)buf2 + 1);
				count = count - 1u;
				if (count == 0u)
				{
					break;
				}
			}
		}
		return *(byte*)buf1 - *(byte*)buf2;
	}

	/// <summary>
	/// Byte copy that handles overlap. When dst starts inside [src, src+count), it copies from the
	/// end backward so source bytes are read before they are overwritten; otherwise it copies
	/// forward. Returns dst.
	/// </summary>
	internal static unsafe void* ja(void* dst, void* src, uint count)
	{
		void* result = dst;
		byte* target = (byte*)dst;
		byte* source = (byte*)src;
		if (target > source && target < source + count)
		{
			target = target + count - 1;
			source = source + count - 1;
			while (count != 0u)
			{
				count = count - 1u;
				*target = *source;
				target = target - 1;
				source = source - 1;
			}
			return result;
		}
		while (count != 0u)
		{
			count = count - 1u;
			*target = *source;
			target = target + 1;
			source = source + 1;
		}
		return result;
	}

	/// <summary>
	/// Zeroes all nine 4-byte fields, the 36 bytes that the stream tables step by.
	/// </summary>
	internal static unsafe void jb(STREAMINFO* si)
	{
		*(int*)((void*)si) = 0;
		*(int*)((void*)((nint)si + 4)) = 0;
		*(int*)((void*)((nint)si + 8)) = 0;
		*(int*)((void*)((nint)si + 12)) = 0;
		*(int*)((void*)((nint)si + 16)) = 0;
		*(int*)((void*)((nint)si + 20)) = 0;
		*(int*)((void*)((nint)si + 24)) = 0;
		*(int*)((void*)((nint)si + 28)) = 0;
		*(int*)((void*)((nint)si + 32)) = 0;
	}

	/// <summary>
	/// Forward byte copy of count bytes with no overlap check; returns dst.
	/// </summary>
	internal static unsafe void* jc(void* dst, void* src, uint count)
	{
		if (count != 0u)
		{
			byte* target = (byte*)dst;
			byte* source = (byte*)src;
			do
			{
				count = count - 1u;
				*target = *source;
				target = target + 1;
				source = source + 1;
			}
			while (count != 0u);
		}
		return dst;
	}

	/// <summary>
	/// Compares two zero-terminated byte strings as unsigned bytes and returns -1, 0 or 1 for src
	/// against dst. offset lets a single pointer walk both strings. The loop ends at dst's
	/// terminator, and a shorter src shows up as its zero byte against a nonzero dst byte.
	/// </summary>
	internal static unsafe int jd(sbyte* src, sbyte* dst)
	{
		int result;
		byte current = *(byte*)dst;
		result = *(byte*)src - current;
		if (result == 0)
		{
			int offset = (int)((nint)src - (nint)dst);
			while (current != 0)
			{
				dst = dst + 1;
				current = *(byte*)dst;
				result = *(byte*)((nint)dst + offset) - current;
				if (result != 0)
				{
					break;
				}
			}
		}
		if (result < 0)
		{
			result = -1;
		}
		else if (result > 0)
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Encodes s with e into a new array that has one trailing zero byte; null gives a one-byte
	/// array holding only that zero.
	/// </summary>
	internal static byte[] je(string s, Encoding e)
	{
		byte[] result;
		if (s == null)
		{
			result = new byte[1];
			return result;
		}
		int byteCount;
		byteCount = e.GetByteCount(s);
		result = new byte[byteCount + 1];
		e.GetBytes(s, 0, s.Length, result, 0);
		result[byteCount] = 0;
		return result;
	}

	/// <summary>
	/// Copies at most maxLen encoded bytes of s to dest, without a terminator, and returns the
	/// count copied. For example, four single-byte characters with maxLen 2 copy 2. A null s copies
	/// nothing and returns maxLen unchanged.
	/// </summary>
	internal static unsafe uint jf(string s, sbyte* dest, uint maxLen, Encoding e)
	{
		if (s != null)
		{
			byte[] bytes;
			int num;
			bytes = je(s, e);
			num = bytes.Length - 1;
			uint result;
			result = (maxLen <= (uint)num) ? maxLen : (uint)num;
			maxLen = result;
			IntPtr destination;
			destination = (IntPtr)(void*)dest;
			Marshal.Copy(bytes, 0, destination, (int)maxLen);
		}
		return maxLen;
	}

	/// <summary>
	/// Frees the native buffer in the first field when it is nonzero; the field itself is left as
	/// is.
	/// </summary>
	internal static unsafe void jg(AutoPSZ* psz)
	{
		uint buffer;
		buffer = (uint)(*(int*)psz);
		if (buffer != 0u)
		{
			FreeNative((void*)buffer);
		}
	}

	/// <summary>
	/// Only a string converts, using Encoding.Default; anything else, null included, yields null.
	/// </summary>
	internal static unsafe sbyte* jh(object o)
	{
		sbyte* result;
		result = null;
		if (o != null && o.GetType() == typeof(string))
		{
			result = jh((string)o, Encoding.Default);
		}
		return result;
	}

	/// <summary>
	/// Returns a new native zero-terminated copy of s encoded with e; null gives a one-byte empty
	/// string. The buffer comes from AllocNative and is released through FreeNative, as jj and jg
	/// do.
	/// </summary>
	internal static unsafe sbyte* jh(string s, Encoding e)
	{
		sbyte* result;
		if (s == null)
		{
			result = (sbyte*)AllocNative(1u);
			*result = 0;
		}
		else
		{
			int num;
			byte[] bytes;
			bytes = je(s, e);
			num = bytes.Length;
			result = (sbyte*)AllocNative((uint)num);
			IntPtr destination2;
			destination2 = (IntPtr)(void*)result;
			Marshal.Copy(bytes, 0, destination2, num);
		}
		return result;
	}

	internal static unsafe void jj(void* p)
	{
		FreeNative(p);
	}

	/// <summary>
	/// Raises the counter at bag+148 only when bag+12 is nonzero and bag+152 is zero. ns is called
	/// with the tag's position (tag+64) only on the step from 0 to 1. Later calls just count up and
	/// return 0, as do calls that skip the increment.
	/// </summary>
	internal static unsafe int jk(CdxTag* tag)
	{
		OrderBagBase* bag = (OrderBagBase*)(*(int*)((nint)tag + 8));
		int position = *(int*)((nint)tag + 64);
		if (*(int*)((nint)bag + 12) != 0 && *(int*)((nint)bag + 152) == 0)
		{
			*(int*)((nint)bag + 148) = *(int*)((nint)bag + 148) + 1;
			if (*(int*)((nint)bag + 148) == 1)
			{
				return ns((Cdx*)bag, position);
			}
		}
		return 0;
	}

	/// <summary>
	/// Allocates a second GCHandle to the same target as the one in userData and stores it in
	/// result, so each copy can be freed on its own with jm.
	/// </summary>
	[SpecialName]
	internal static unsafe u* jl(u* result, u* userData)
	{
		IntPtr userData2;
		GCHandle gCHandle;
		IntPtr value;
		userData2 = new IntPtr(*(int*)userData);
		gCHandle = GCHandle.FromIntPtr(userData2);
		value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(int*)result = (int)value.ToPointer();
		return result;
	}

	/// <summary>
	/// Frees the GCHandle in userData and zeroes the field.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void jm(u* userData)
	{
		IntPtr userData2;
		GCHandle gCHandle;
		userData2 = new IntPtr(*(int*)userData);
		gCHandle = GCHandle.FromIntPtr(userData2);
		gCHandle.Free();
		*(int*)userData = 0;
	}

	/// <summary>
	/// Same handle copy as jl; pair it with jo.
	/// </summary>
	[SpecialName]
	internal static unsafe v* jn(v* result, v* userData)
	{
		IntPtr userData2;
		GCHandle gCHandle;
		IntPtr value;
		userData2 = new IntPtr(*(int*)userData);
		gCHandle = GCHandle.FromIntPtr(userData2);
		value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(int*)result = (int)value.ToPointer();
		return result;
	}

	/// <summary>
	/// Counterpart of jm for handles copied by jn.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void jo(v* userData)
	{
		IntPtr userData2;
		GCHandle gCHandle;
		userData2 = new IntPtr(*(int*)userData);
		gCHandle = GCHandle.FromIntPtr(userData2);
		gCHandle.Free();
		*(int*)userData = 0;
	}

	/// <summary>
	/// Clears the low ten bits, giving the start of the 1024-byte block that holds ofs: 5000 gives
	/// 4096.
	/// </summary>
	internal static int jp(int ofs)
	{
		int result;
		result = ofs & -1024;
		return result;
	}

	/// <summary>
	/// Offset of ofs inside its 1024-byte block: 5000 gives 904, so jp(x) + jq(x) == x.
	/// </summary>
	internal static int jq(int ofs)
	{
		int result;
		result = ofs & 1023;
		return result;
	}

	/// <summary>
	/// Each of these routines passes ju a per-bitmap callback. Here ki inverts every bitmap of
	/// _this, and the second array is null.
	/// </summary>
	internal static unsafe void jv(BitMapArray* _this, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &ki;
		ju(_this, null, bits, fp);
	}

	/// <summary>
	/// ju pairs _this with mp and applies kh.
	/// </summary>
	internal static unsafe void jw(BitMapArray* _this, BitMapArray* mp, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &kh;
		ju(_this, mp, bits, fp);
	}

	/// <summary>
	/// jx and jy both use kg, jz and ka both use kf, and kb uses ke.
	/// </summary>
	internal static unsafe void jx(BitMapArray* bma1, BitMapArray* bma2, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &kg;
		ju(bma1, bma2, bits, fp);
	}

	internal static unsafe void jy(BitMapArray* _this, BitMapArray* bma, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &kg;
		ju(_this, bma, bits, fp);
	}

	internal static unsafe void jz(BitMapArray* bma1, BitMapArray* bma2, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &kf;
		ju(bma1, bma2, bits, fp);
	}

	internal static unsafe void ka(BitMapArray* _this, BitMapArray* bma, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &kf;
		ju(_this, bma, bits, fp);
	}

	internal static unsafe void kb(BitMapArray* _this, BitMapArray* bma, uint bits)
	{
		delegate*<VBitMap*, VBitMap*, uint, void> fp;
		fp = &ke;
		ju(_this, bma, bits, fp);
	}

	/// <summary>
	/// Each pair callback takes the bitmap pointer from the first field of both VBitMaps and hands
	/// them, with bytes, to kl, kk, kj or kn.
	/// </summary>
	internal static unsafe void ke(VBitMap* bma1, VBitMap* bma2, uint bytes)
	{
		void* bm;
		void* bm2;
		bm = (void*)(*(int*)bma1);
		bm2 = (void*)(*(int*)bma2);
		kl(bm, bm2, bytes);
	}

	internal static unsafe void kf(VBitMap* bma1, VBitMap* bma2, uint bytes)
	{
		void* bm;
		void* bm2;
		bm = (void*)(*(int*)bma1);
		bm2 = (void*)(*(int*)bma2);
		kk(bm, bm2, bytes);
	}

	internal static unsafe void kg(VBitMap* bma1, VBitMap* bma2, uint bytes)
	{
		void* bm;
		void* bm2;
		bm = (void*)(*(int*)bma1);
		bm2 = (void*)(*(int*)bma2);
		kj(bm, bm2, bytes);
	}

	internal static unsafe void kh(VBitMap* ynp, VBitMap* mp, uint bytes)
	{
		void* bm;
		void* bm2;
		bm = (void*)(*(int*)ynp);
		bm2 = (void*)(*(int*)mp);
		kn(bm, bm2, bytes);
	}

	/// <summary>
	/// The second bitmap is ignored; only ynp is inverted.
	/// </summary>
	internal static unsafe void ki(VBitMap* ynp, VBitMap* __unnamed001, uint bytes)
	{
		void* bm;
		bm = (void*)(*(int*)ynp);
		km(bm, bytes);
	}

	/// <summary>
	/// Inverts the given number of bytes in place, four at a time, then the tail. With 10 bytes,
	/// two words cover bytes 0 to 7, and index &lt;&lt; 2 resumes at byte 8.
	/// </summary>
	internal static unsafe void km(void* bm1, uint bytes)
	{
		uint index;
		uint words = bytes >> 2;
		index = 0u;
		if (0u < words)
		{
			do
			{
				((int*)bm1)[index] = ~((int*)bm1)[index];
				index = index + 1u;
			}
			while (index < words);
		}
		index <<= 2;
		if (index < bytes)
		{
			do
			{
				((byte*)bm1)[index] = (byte)~((byte*)bm1)[index];
				index = index + 1u;
			}
			while (index < bytes);
		}
	}

	/// <summary>
	/// Counts set bits among the first bits bits, taking the most significant bit of each byte
	/// first.
	/// </summary>
	internal static unsafe uint ko(void* bm, uint bits)
	{
		byte value;
		uint count;
		uint result = 0u;
		uint fullBytes = bits >> 3;
		uint index = 0u;
		if (0u < fullBytes)
		{
			do
			{
				value = ((byte*)bm)[index];
				count = 0u;
				if (value != 0)
				{
					do
					{
						if ((value & 128) != 0)
						{
							count = count + 1u;
						}
						// Shifting left within a byte drops bits off the top, so the loop ends
						// once no set bits remain.
						value = (byte)((uint)value << 1);
					}
					while (value != 0);
				}
				result = count + result;
				index = index + 1u;
			}
			while (index < fullBytes);
		}
		// Leftover bits come from the high end of the next byte. For bits 13 there is one full
		// byte, then the mask 255 << 3 = 0xF8 keeps the top five bits of byte 1.
		uint restBits = bits & 7u;
		if (restBits > 0u)
		{
			value = (byte)((255u << (8 - (int)restBits)) & ((byte*)bm)[fullBytes]);
			count = 0u;
			if (value != 0)
			{
				do
				{
					if ((value & 128) != 0)
					{
						count = count + 1u;
					}
					value = (byte)((uint)value << 1);
				}
				while (value != 0);
			}
			result = count + result;
		}
		return result;
	}

	/// <summary>
	/// Initializes a Btree. The bag pointer goes to tree+8, and tree+4 is filled by lc from ld of
	/// the bag's field at +4. The name is copied into tree+12 by kq, and nPos is kept at tree+52.
	/// </summary>
	internal static unsafe void kp(Btree* tree, OrderBagBase* bagp, sbyte* name, int nPos)
	{
		*(int*)((nint)tree + 8) = (int)bagp;
		lc((q*)((nint)tree + 4), ld((q*)((nint)bagp + 4)));
		kq((sbyte*)((nint)tree + 12), name);
		*(int*)((nint)tree + 52) = nPos;
	}
}
