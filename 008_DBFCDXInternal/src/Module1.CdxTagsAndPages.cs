/*
 * Helpers for an index's tag headers, pages and file locks work on raw structure memory at fixed
 * byte offsets: they read and check tag headers, search and edit fixed-size page entries, decode
 * leaf record numbers and evaluate codeblocks that produce keys. Managed objects (BufferFile,
 * WorkArea, ICodeblock) are reached through GCHandles whose IntPtr is stored as a 32-bit int in
 * the first four bytes of a slot, so every Get or Set needs a handle already allocated in that
 * slot. Tag and page code reads pages through the BufferFile slot at offset 4 of the tag. The lock
 * routines share a byte-range locking scheme, a change counter in a 12-byte file header that
 * refresh compares, and read and write hold counts that unlockIfNeeded decrements.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Vulcan.RDD.DBFCDX_Internal;
using Vulcan.Runtime;

internal partial class Module1
{
    /// <summary>
    /// Copies len bytes, starting 12 bytes into the Btree, into dest; no terminator is added, so
    /// dest must hold len bytes.
    /// </summary>
    internal static unsafe void Cdx_Tag_getKeyExpr(Btree* thisp, sbyte* dest, uint len)
    {
        byte* src = (byte*)thisp + 12;
        for (uint i = 0u; i < len; i++)
        {
            ((byte*)dest)[i] = src[i];
        }
    }

    /// <summary>
    /// Copies len bytes from offset 12 of the Btree into dest, one byte at a time.
    /// </summary>
    internal static unsafe void Cdx_Tag_getForExpr(Btree* thisp, sbyte* dest, uint len)
    {
        byte* src = (byte*)thisp + 12;
        for (uint i = 0u; i < len; i++)
        {
            ((byte*)dest)[i] = src[i];
        }
    }

    /// <summary>
    /// Returns whatever ku yields for this tree and name.
    /// </summary>
    internal static unsafe Btree* Cdx_Tag_prevp(Btree* thisp, sbyte* name)
    {
        return ku(thisp, name);
    }

    /// <summary>
    /// Passes the int stored at offset 8 of the Btree to rv, along with dest and len.
    /// </summary>
    internal static unsafe void Cdx_Tag_getTagExpr(Btree* thisp, sbyte* dest, uint len)
    {
        rv(*(int*)((byte*)thisp + 8), dest, len);
    }

    internal static unsafe void Cdx_Tag_getTagName(Btree* thisp, sbyte* dest, uint len)
    {
        rv(*(int*)((byte*)thisp + 8), dest, len);
    }

    /// <summary>
    /// Builds an ErrorInfo that carries both codes and takes its file name from the null-terminated
    /// bytes at offset 12 of the Btree. It raises the error and hands errCode back, so callers can
    /// return the result directly.
    /// </summary>
    internal static unsafe int Btree_raiseError(Btree* thisp, int errCode, GenCodes genCode)
    {
        ErrorInfo error = new ErrorInfo();
        error.SubCode = (uint)errCode;
        error.GenCode = (uint)genCode;
        error.FileName = new string((sbyte*)thisp + 12);
        error.raise();
        return errCode;
    }

    /// <summary>Associate a BufferFile instance with a BufferFile structure</summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe q* SetBufferFile(q* c, BufferFile t)
    {
        // The slot's first four bytes hold a GCHandle IntPtr as an int. Setting Target updates the
        // handle table entry, so the change persists even though r is a local copy.
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        r.Target = t;
        return c;
    }

    /// <summary>Get BufferFile class from BufferFile structure</summary>
    [SecuritySafeCritical]
    internal static unsafe BufferFile GetBufferFile(q* c)
    {
        // Returns null when the handle has no target; the cast throws if the target is not a
        // BufferFile.
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        return (BufferFile)r.Target;
    }

    /// <summary>
    /// A CodeBlock holds a work area handle slot at offset 0 and a codeblock slot at offset 4. This
    /// overload keeps an already bound work area and binds the current one only when the slot is
    /// empty.
    /// </summary>
    internal static unsafe void CodeBlock_set(CodeBlock* thisp, ICodeblock vcb)
    {
        if (DerefWorkArea((u*)thisp) == null)
        {
            SetWorkArea((u*)thisp, WorkArea.curp());
        }
        SetCodeblock((v*)((byte*)thisp + 4), vcb);
    }

    internal static unsafe int CodeBlock_set(CodeBlock* thisp, sbyte* str)
    {
        // Always rebinds to the current work area, because the string is compiled there.
        SetWorkArea((u*)thisp, WorkArea.curp());
        WorkArea area = WorkArea.curp();
        int result = area.compile(str);
        // A nonzero compile result leaves the codeblock slot as it was. The as cast stores null if
        // the compiled result is not an ICodeblock.
        if (result == 0)
        {
            SetCodeblock((v*)((byte*)thisp + 4), area.resultp() as ICodeblock);
        }
        return result;
    }

    internal static unsafe void CodeBlock_clear(CodeBlock* thisp)
    {
        // Clears both targets; the handles stay allocated, so a later set can reuse them.
        SetWorkArea((u*)thisp, null);
        SetCodeblock((v*)((byte*)thisp + 4), null);
    }

    /// <summary>
    /// Evaluates the block once to learn its result type and the key length that type implies.
    /// </summary>
    internal static unsafe ValType CodeBlock_evalType(CodeBlock* thisp, int* keyLenp)
    {
        int keyLen = 0;
        if (DerefWorkArea((u*)thisp) == null)
        {
            SetWorkArea((u*)thisp, WorkArea.curp());
        }
        GetWorkArea((u*)thisp).evalBlock(GetCodeblock((v*)((byte*)thisp + 4)));
        ValType type = ValTypeOf(((Vulcan.RDD.RDDBase)GetWorkArea((u*)thisp)).m_valResult);
        // Key length by type: Boolean 1 byte, Double and DateTime 8, String its character count
        // ("SMITH" gives 5). Any other type leaves 0.
        switch (type)
        {
            case ValType.Boolean:
                keyLen = 1;
                break;
            case ValType.Double:
            case ValType.DateTime:
                keyLen = 8;
                break;
            case ValType.String:
                keyLen = ((string)((Vulcan.RDD.RDDBase)GetWorkArea((u*)thisp)).m_valResult).Length;
                break;
        }
        *keyLenp = keyLen;
        return type;
    }

    internal static unsafe int CodeBlock_evalLogical(CodeBlock* thisp)
    {
        // After evaluation the result is read back through resultp.
        GetWorkArea((u*)thisp).evalBlock(GetCodeblock((v*)((byte*)thisp + 4)));
        object value = GetWorkArea((u*)thisp).resultp();
        int result = 0;
        // A null result counts as false. Otherwise Convert.ToBoolean decides, so a nonzero number
        // gives 1 and a string must parse as a Boolean or the call throws.
        if (value != null)
        {
            result = Convert.ToInt32(Convert.ToBoolean(value));
        }
        return result;
    }

    internal static unsafe int CodeBlock_evalToBuffer(CodeBlock* thisp, void* dest, int maxLen)
    {
        GetWorkArea((u*)thisp).evalBlock(GetCodeblock((v*)((byte*)thisp + 4)));
        object value = GetWorkArea((u*)thisp).resultp();
        // aaq converts the value into dest, bounded by maxLen and using the work area's encoding;
        // its return value is passed through.
        return aaq(value, dest, (uint)maxLen, GetWorkArea((u*)thisp).GetEncoding());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe u* SetWorkArea(u* c, WorkArea t)
    {
        // Uses the same slot scheme as SetBufferFile, here for the work area handle at offset 0 of
        // a CodeBlock.
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        r.Target = t;
        return c;
    }

    [SecuritySafeCritical]
    internal static unsafe WorkArea GetWorkArea(u* c)
    {
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        return (WorkArea)r.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe v* SetCodeblock(v* c, ICodeblock t)
    {
        // Uses the same slot scheme for the codeblock handle at offset 4 of a CodeBlock.
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        r.Target = t;
        return c;
    }

    /// <summary>
    /// Maps a runtime value to a key type; null and unmatched types yield the default ValType.
    /// </summary>
    internal static ValType ValTypeOf(object o)
    {
        ValType result = default(ValType);
        if (o != null)
        {
            Type type = o.GetType();
            // Every built-in integer and floating type maps to Double. Other type codes such as
            // Decimal, Char or Object fall through to the interface checks below.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return ValType.Boolean;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                    return ValType.Double;
                case TypeCode.DateTime:
                    return ValType.DateTime;
                case TypeCode.String:
                    return ValType.String;
            }
            Type dateType = typeof(IDate);
            if (typeof(IFloat).IsAssignableFrom(type))
            {
                result = ValType.Double;
            }
            // This check runs after the IFloat check, so a type implementing both interfaces ends
            // up as DateTime.
            if (dateType.IsAssignableFrom(type))
            {
                result = ValType.DateTime;
            }
        }
        return result;
    }

    [SecuritySafeCritical]
    internal static unsafe ICodeblock GetCodeblock(v* c)
    {
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        return (ICodeblock)r.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe WorkArea DerefWorkArea(u* c)
    {
        // Reads the slot exactly as GetWorkArea does; callers use it to test whether a work area
        // is bound yet.
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        return (WorkArea)r.Target;
    }

    /// <summary>
    /// Counts the bytes at the end of the key that equal trailChar. For "AB  " with keyLen 4 and a
    /// space, i stops at 1 on 'B', giving 4 - 1 - 1 = 2. A key made only of trail bytes gives
    /// keyLen, and keyLen 0 gives 0.
    /// </summary>
    internal static unsafe short cdxLeaf_getTrailCount(sbyte* keyp, int keyLen, sbyte trailChar)
    {
        int i = keyLen;
        do
        {
            i--;
        } while (i >= 0 && keyp[i] == trailChar);
        return (short)(keyLen - i - 1);
    }

    /// <summary>
    /// The mask sets the read width: any bit in the upper 16 bits means a 4-byte read, otherwise 2
    /// bytes. For example, mask 0x0FFF reads a ushort and keeps its low 12 bits.
    /// </summary>
    internal static unsafe int cdxLeaf_recnoByPtr(sbyte* recno, int recnoMask)
    {
        int value;
        if ((recnoMask & -65536) != 0)
        {
            value = *(int*)recno;
        }
        else
        {
            value = *(ushort*)recno;
        }
        return value & recnoMask;
    }

    /// <summary>
    /// Returns the length of the common prefix, up to len. When the keys differ and str1 compares
    /// lower under State.StringCompare, bit 0x8000 is added, so a 2-byte prefix becomes 32770.
    /// </summary>
    internal static unsafe int cdxLeaf_dupCount(sbyte* str1, sbyte* str2, uint len)
    {
        uint same = 0u;
        while (same < len && str1[same] == str2[same])
        {
            same++;
        }
        if (same != len && State.StringCompare((byte*)str1, (byte*)str2, len) < 0)
        {
            same |= 32768u;
        }
        return (int)same;
    }

    /// <summary>
    /// Sizes a packed leaf entry from 2 × numBitsDupCount bits plus enough bits to hold recno,
    /// rounded up to whole bytes. Any spare bits from the rounding go to the record number field.
    /// </summary>
    internal static unsafe int Cdx_Tag_initBitNums(int numBitsDupCount, uint recno, sbyte* numBitsRecnop, sbyte* keynoSizep)
    {
        int dupTrailBits = numBitsDupCount << 1;
        // Flooring recno at 4095 reserves at least 12 bits for record numbers.
        if (recno < 4095u)
        {
            recno = 4095u;
        }
        int recnoBits = 0;
        while (recno > 0u)
        {
            recnoBits++;
            recno >>= 1;
        }
        // Example: numBitsDupCount 4, and recno 1000 floored to 4095 (12 bits), give 8 + 12 = 20
        // bits. That makes keynoSize 3 bytes, numBitsRecno 24 - 8 = 16 and mask 0xFFFF.
        int keynoSize = (dupTrailBits + recnoBits + 7) / 8;
        *keynoSizep = (sbyte)keynoSize;
        int bits = (keynoSize << 3) - dupTrailBits;
        *numBitsRecnop = (sbyte)bits;
        int mask = 0;
        for (int i = 0; i < bits; i++)
        {
            mask = (mask << 1) | 1;
        }
        return mask;
    }

    internal static unsafe int Cdx_Tag_getMinKey(CdxLeaf* thisp, CdxTag* tagp, sbyte* key)
    {
        return lz(thisp, tagp, key);
    }

    internal static unsafe int Cdx_Tag_getMaxKey(CdxLeaf* thisp, CdxTag* tagp, sbyte* key)
    {
        return mb(thisp, tagp, key);
    }

    /// <summary>Dereference a BufferFile structure to get access to a BufferFile instance</summary>
    [SecuritySafeCritical]
    internal static unsafe BufferFile DerefBufferFile(q* c)
    {
        GCHandle r = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        return (BufferFile)r.Target;
    }

    /// <summary>
    /// Runs a lower-bound search over the page's fixed-size entries. The count is the short at
    /// offset 2, entries start at offset 12 and each takes keyLen + 8 bytes. Returns the byte
    /// offset, from the entry area, of the first entry whose first keyLen + 4 bytes are not below
    /// the key, clamped to the last entry.
    /// </summary>
    internal static unsafe int CdxPage_searchBinary(CdxPage* thisp, void* key, int keyLen)
    {
        uint high = (uint)(*(short*)((byte*)thisp + 2) - 1);
        uint low = 0u;
        byte* entries = (byte*)thisp + 12;
        // With one entry, high is 0 and the loop is skipped, giving offset 0.
        if (high > 0u)
        {
            int stride = keyLen + 8;
            do
            {
                uint mid = (high + low) >> 1;
                byte* entry = entries + stride * (int)mid;
                byte* probe = (byte*)key;
                bool greater = false;
                // Compares keyLen + 4 bytes as unsigned values: the loop advances up to keyLen + 3
                // steps while bytes match, and the byte where it stops decides. Equal counts as
                // not greater, so high moves down and the leftmost match wins.
                if (keyLen + 4 != 0)
                {
                    uint remaining = (uint)(keyLen + 4 - 1);
                    if (remaining != 0u)
                    {
                        while (*probe == *entry)
                        {
                            probe++;
                            entry++;
                            remaining--;
                            if (remaining == 0u)
                            {
                                break;
                            }
                        }
                    }
                    greater = *probe - *entry > 0;
                }
                if (greater)
                {
                    low = mid + 1u;
                }
                else
                {
                    high = mid;
                }
            } while (high > low);
        }
        // Example: with 3 entries and keyLen 10 (stride 18), a key above every entry leaves high
        // at 2 and returns 36.
        return (keyLen + 8) * (int)high;
    }

    /// <summary>
    /// Runs the same lower-bound search, but the keyLen key bytes compare through
    /// State.StringCompare. Only a tie falls back to a raw compare of the four bytes that follow
    /// the key.
    /// </summary>
    internal static unsafe int CdxPage_searchCollated(CdxPage* thisp, sbyte* key, int keyLen)
    {
        uint high = (uint)(*(short*)((byte*)thisp + 2) - 1);
        uint low = 0u;
        sbyte* entries = (sbyte*)thisp + 12;
        if (high > 0u)
        {
            int stride = keyLen + 8;
            do
            {
                uint mid = (high + low) >> 1;
                sbyte* entry = entries + stride * (int)mid;
                int cmp = State.StringCompare((byte*)key, (byte*)entry, (uint)keyLen);
                if (cmp == 0)
                {
                    byte* a = (byte*)key + keyLen;
                    byte* b = (byte*)entry + keyLen;
                    uint remaining = 3u;
                    while (*a == *b)
                    {
                        a++;
                        b++;
                        remaining--;
                        if (remaining == 0u)
                        {
                            break;
                        }
                    }
                    cmp = *a - *b;
                }
                // cmp <= 0 keeps mid as a candidate, so equal keys resolve to the leftmost entry.
                if (cmp <= 0)
                {
                    high = mid;
                }
                else
                {
                    low = mid + 1u;
                }
            } while (high > low);
        }
        return (keyLen + 8) * (int)high;
    }

    internal static unsafe int CdxPage_search(CdxPage* thisp, CdxTag* tagp, void* key)
    {
        // Collated search is used only when the tag's int at offset 40 is 18 and bw is 0. Both
        // paths take the key length from tag offset 44.
        if (*(int*)((byte*)tagp + 40) == 18 && bw == 0)
        {
            return CdxPage_searchCollated(thisp, (sbyte*)key, *(int*)((byte*)tagp + 44));
        }
        return CdxPage_searchBinary(thisp, key, *(int*)((byte*)tagp + 44));
    }

    internal static unsafe int CdxPage_insert(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        return mk(thisp, tagp, key);
    }

    internal static unsafe int CdxPage_delete(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        return mm(thisp, tagp, key);
    }

    /// <summary>
    /// Passes its arguments straight to CdxPage_removeAt.
    /// </summary>
    internal static unsafe int CdxPage_append(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        return CdxPage_removeAt(thisp, tagp, key);
    }

    /// <summary>
    /// Removes the entry at the tag's byte offset (tag offset 68) by sliding every later entry down
    /// one stride, then decrements the page count. key is only written here, never read.
    /// </summary>
    internal static unsafe int CdxPage_removeAt(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        int stride = *(int*)((byte*)tagp + 44) + 8;
        int used = *(short*)((byte*)thisp + 2) * stride;
        int offset = *(int*)((byte*)tagp + 68);
        // Example: stride 18 with 3 entries and offset 18 gives used 54, so 54 - 18 - 18 = 18
        // bytes (the last entry) move down. Removing the last entry moves nothing.
        int remaining = used - offset - stride;
        byte* src = (byte*)thisp + (stride + offset) + 12;
        byte* dst = (byte*)thisp + offset + 12;
        for (uint i = 0u; i < (uint)remaining; i++)
        {
            dst[i] = src[i];
        }
        short count = (short)(*(short*)((byte*)thisp + 2) - 1);
        *(short*)((byte*)thisp + 2) = count;
        // An emptied page goes to mm, returning 32, when bit 0 of its flags short is clear.
        // Otherwise it is passed to lx with the tag's byte at offset 95.
        if (count == 0)
        {
            if ((*(short*)thisp & 1) == 0)
            {
                mm(thisp, tagp, null);
                return 32;
            }
            lx((CdxLeaf*)thisp, *((sbyte*)tagp + 95), 0u);
        }
        else if (used == stride + offset)
        {
            // When the removed entry was the last one, the new last entry's first stride - 4 bytes
            // are copied into key and 64 is returned. The source is entry area + used - 2 ×
            // stride; with stride 18 and used 54 that is entry 1.
            uint len = (uint)(stride - 4);
            byte* last = (byte*)thisp + ((6 - stride) * 2 + used);
            for (uint i = 0u; i < len; i++)
            {
                ((byte*)key)[i] = last[i];
            }
            return 64;
        }
        return 0;
    }

    /// <summary>
    /// Moves keyCount entries within the current leaf (page number at tag offset 64, key index at
    /// 68) and returns that entry's record number, or 0 if no page is current. Indexes outside the
    /// leaf go to ne.
    /// </summary>
    internal static unsafe int CdxTag_skipKeys(CdxTag* thisp, int keyCount)
    {
        int page = *(int*)((byte*)thisp + 64);
        if (page == 0)
        {
            return 0;
        }
        // A nonzero int at tag offset 32, copied from the header during fetch, reverses the
        // direction of the skip.
        if (*(int*)((byte*)thisp + 32) != 0)
        {
            keyCount = -keyCount;
        }
        CdxLeaf* leaf = (CdxLeaf*)DerefBufferFile((q*)((byte*)thisp + 4)).readp(page);
        int keyNo = *(int*)((byte*)thisp + 68) + keyCount;
        // Leaf entries start at offset 24, each the size of the byte at leaf offset 23, and the
        // record-number mask is the int at offset 14. For example, entry size 3 and keyNo 5 read
        // at leaf offset 39.
        if (keyNo >= 0 && keyNo < *(short*)((byte*)leaf + 2))
        {
            *(int*)((byte*)thisp + 68) = keyNo;
            int recnoOfs = *((sbyte*)leaf + 23) * keyNo;
            return cdxLeaf_recnoByPtr((sbyte*)leaf + recnoOfs + 24, *(int*)((byte*)leaf + 14));
        }
        return ne(thisp, leaf, keyNo);
    }

    /// <summary>
    /// Passes lq the current leaf and the byte offset of the current key (index × entry size).
    /// Returns 0 when no page is current.
    /// </summary>
    internal static unsafe int CdxTag_currentKey(CdxTag* thisp, void* keyCvt)
    {
        int page = *(int*)((byte*)thisp + 64);
        if (page == 0)
        {
            return 0;
        }
        CdxLeaf* leaf = (CdxLeaf*)DerefBufferFile((q*)((byte*)thisp + 4)).readp(page);
        int entrySize = *((sbyte*)leaf + 23);
        return lq(leaf, thisp, keyCvt, *(int*)((byte*)thisp + 68) * entrySize);
    }

    /// <summary>
    /// Reads the tag header at file offset header and records that offset at tag offset 56, even if
    /// the checks fail. On success the key length, option bits and expression lengths are filled in
    /// and 0 is returned. On failure 1113 is returned and those fields are left unchanged.
    /// </summary>
    internal static unsafe int Cdx_Tag_fetchHeaderInfo(CdxTag* thisp, int header)
    {
        *(int*)((byte*)thisp + 56) = header;
        byte* disk = (byte*)DerefBufferFile((q*)((byte*)thisp + 4)).readp(header);
        sbyte options = *((sbyte*)disk + 14);
        short diskKeyLen = *(short*)(disk + 12);
        short diskKeyExprLen = *(short*)(disk + 510);
        short diskForExprLen = *(short*)(disk + 506);
        // The key length must be positive with keyLen + 8 at most 500, so at most 492. The two
        // expression lengths must be non-negative and together fit in 512 bytes.
        bool keyLenValid = diskKeyLen > 0 && diskKeyLen + 8 <= 500;
        bool exprLensValid = diskKeyExprLen >= 0 && diskForExprLen >= 0 && diskKeyExprLen + diskForExprLen <= 512;
        // The header byte at 15 must be at most 1, and options bit 0x20 must be set.
        if (*((sbyte*)disk + 15) <= 1 && (options & 32) != 0 && keyLenValid && exprLensValid)
        {
            *(int*)((byte*)thisp + 44) = *(short*)(disk + 12);
            *(int*)((byte*)thisp + 32) = *(short*)(disk + 502);
            *(int*)((byte*)thisp + 24) = options & 1;
            *(int*)((byte*)thisp + 28) = options & 2;
            *(int*)((byte*)thisp + 36) = options & 4;
            *(int*)((byte*)thisp + 60) = *(int*)disk;
            *((sbyte*)thisp + 80) = options;
            *(short*)((byte*)thisp + 76) = *(short*)(disk + 510);
            *(short*)((byte*)thisp + 78) = *(short*)(disk + 506);
            // maxKeys is how many entries of keyLen + 8 bytes fit in 500 bytes; tag offset 72 gets
            // the bytes used by half of them, rounded up. Example: keyLen 10 gives stride 18,
            // maxKeys 27 and 14 × 18 = 252.
            int keyLen = *(int*)((byte*)thisp + 44);
            int stride = keyLen + 8;
            short maxKeys = (short)(500 / stride);
            *(short*)((byte*)thisp + 74) = maxKeys;
            *(short*)((byte*)thisp + 72) = (short)((maxKeys + 1) / 2 * stride);
            *(short*)((byte*)thisp + 82) = 1;
            // Takes the bit length of keyLen, stored at offset 95. For keyLen 10 (binary 1010)
            // that is 4, so offset 92 gets 4 | 10 << 8 = 2564.
            int value = keyLen;
            int bits = 0;
            while (value != 0)
            {
                bits++;
                value >>= 1;
            }
            sbyte keyBits = (sbyte)bits;
            *((sbyte*)thisp + 95) = keyBits;
            *(short*)((byte*)thisp + 92) = (short)((8 - keyBits) | (keyLen << 8));
            return 0;
        }
        return 1113;
    }

    /// <summary>
    /// Runs kp on the Btree part before reading the header and returns the header check's result,
    /// so 1113 means the header was rejected.
    /// </summary>
    internal static unsafe int Cdx_Tag_init(CdxTag* thisp, Cdx* cdxp, sbyte* tagName, int headerOfs, int nPos)
    {
        kp((Btree*)thisp, (OrderBagBase*)cdxp, tagName, nPos);
        return Cdx_Tag_fetchHeaderInfo(thisp, headerOfs);
    }

    /// <summary>
    /// Orders tags by header file offset. It never returns 0, so equal offsets compare as 1.
    /// </summary>
    internal static unsafe int Cdx_Tag_compareByHeader(CdxTag* tagp1, CdxTag* tagp2)
    {
        int result = -1;
        if (*(int*)((byte*)tagp1 + 56) >= *(int*)((byte*)tagp2 + 56))
        {
            result = 1;
        }
        return result;
    }

    internal static unsafe void CdxTag_readKeyExpr(CdxTag* thisp, sbyte* expr, uint len)
    {
        CdxTag_getKeyExpr(thisp, expr, len);
    }

    /// <summary>
    /// Reads the key expression stored at header offset + 512, cut to len if the stored length (tag
    /// offset 76) is longer. No terminator is written.
    /// </summary>
    internal static unsafe void CdxTag_getKeyExpr(CdxTag* thisp, sbyte* expr, uint len)
    {
        short exprLen = *(short*)((byte*)thisp + 76);
        uint count = (uint)exprLen < len ? (uint)exprLen : len;
        DerefBufferFile((q*)((byte*)thisp + 4)).read(*(int*)((byte*)thisp + 56) + 512, expr, count, 0);
    }

    internal static unsafe void CdxTag_readForExpr(CdxTag* thisp, sbyte* expr)
    {
        CdxTag_getForExpr(thisp, expr);
    }

    /// <summary>
    /// Reads the FOR expression, which follows the key expression at header + 512 + key expression
    /// length. Exactly the stored length at tag offset 78 is read, so expr must hold that many
    /// bytes.
    /// </summary>
    internal static unsafe void CdxTag_getForExpr(CdxTag* thisp, sbyte* expr)
    {
        DerefBufferFile((q*)((byte*)thisp + 4)).read(*(int*)((byte*)thisp + 56) + *(short*)((byte*)thisp + 76) + 512, expr, (uint)*(short*)((byte*)thisp + 78), 0);
    }

    /// <summary>
    /// Ignores key and writes md(cf) at entry area + offset + keyLen + 4, the slot CdxPage_build
    /// fills from childPage.
    /// </summary>
    internal static unsafe int CdxPage_add(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        int keyOfs = *(int*)((byte*)tagp + 68);
        int keyLen = *(int*)((byte*)tagp + 44);
        *(int*)((byte*)thisp + (keyOfs + keyLen) + 16) = md(cf);
        return 0;
    }

    /// <summary>
    /// Makes the same write as CdxPage_add; key is unused.
    /// </summary>
    internal static unsafe int CdxPage_remove(CdxPage* thisp, CdxTag* tagp, sbyte* key)
    {
        int keyOfs = *(int*)((byte*)tagp + 68);
        int keyLen = *(int*)((byte*)tagp + 44);
        *(int*)((byte*)thisp + (keyOfs + keyLen) + 16) = md(cf);
        return 0;
    }

    /// <summary>
    /// Works only when bit 1 (mask 2) of the page flags short is clear. It overwrites the current
    /// entry with keyLen + 4 bytes from key, then md(childPage). Returns 0 unless the entry is the
    /// page's last; then, or when the flag is set, it returns 64.
    /// </summary>
    internal static unsafe int CdxPage_build(CdxPage* thisp, CdxTag* tagp, sbyte* key, int childPage)
    {
        if ((*(short*)thisp & 2) == 0)
        {
            int keyOfs = *(int*)((byte*)tagp + 68);
            int keyLen = *(int*)((byte*)tagp + 44);
            byte* dst = (byte*)thisp + keyOfs + 12;
            for (uint i = 0u; i < (uint)(keyLen + 4); i++)
            {
                dst[i] = ((byte*)key)[i];
            }
            *(int*)(dst + (keyLen + 4)) = md(childPage);
            // Example: with 3 entries of stride 18, offsets 0 and 18 return 0, and offset 36
            // returns 64.
            if (keyOfs < (*(short*)((byte*)thisp + 2) - 1) * (keyLen + 8))
            {
                return 0;
            }
        }
        return 64;
    }

    /// <summary>
    /// Zeroes the 20-byte descriptor field by field and returns the same pointer for chaining.
    /// </summary>
    internal static unsafe NewBtreeDesc* NewBtreeDesc_initIt(NewBtreeDesc* c)
    {
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(int*)((byte*)c + 8) = 0;
        *((sbyte*)c + 12) = 0;
        *((sbyte*)c + 13) = 0;
        *((sbyte*)c + 14) = 0;
        *((sbyte*)c + 15) = 0;
        *(int*)((byte*)c + 16) = 0;
        return c;
    }

    /// <summary>
    /// Spins until lockX returns below 1, so the call blocks with no timeout.
    /// </summary>
    internal static unsafe void Cdx_File_lock(Cdx* c, int ofs, int len)
    {
        q* file = (q*)((byte*)c + 4);
        while (DerefBufferFile(file).lockX((uint)ofs, (uint)len) >= 1)
        {
        }
    }

    /// <summary>
    /// Rereads the 12-byte file header at offset 0 into the Cdx at offset 136. The int at 144
    /// (header bytes 8–11) is compared with its earlier value. A change, such as the increment
    /// unlockIfNeeded writes, flushes buffers, clears the int at 132 and returns 1.
    /// </summary>
    internal static unsafe int Cdx_File_refresh(Cdx* c)
    {
        int version = *(int*)((byte*)c + 144);
        q* file = (q*)((byte*)c + 4);
        DerefBufferFile(file).read(0, (byte*)c + 136, 12u, 1);
        int changed = 0;
        if (*(int*)((byte*)c + 144) != version)
        {
            DerefBufferFile(file).flush(1);
            *(int*)((byte*)c + 132) = 0;
            changed = 1;
        }
        return changed;
    }

    /// <summary>
    /// Produces a varying lock offset. cj counts down by step ci and is reseeded from the clock
    /// when it runs out, with ci = (cj &gt;&gt; 8) + (cj &amp; 255) + 1; cj 512 gives ci 3. cg
    /// accumulates cj with wraparound.
    /// </summary>
    internal static uint Cdx_nextLockOffset()
    {
        cj = cj - ci;
        if (cj <= 0)
        {
            cj = SecondsSinceEpoch();
            ci = (cj >> 8) + (cj & 255) + 1;
        }
        cg = (uint)cj + cg;
        return cg;
    }

    /// <summary>
    /// When the int at 156 is zero, each call locks one byte at a fresh offset in the 0xFFFF0000
    /// range, saves it at offset 164 for unlockIfNeeded, and refreshes. The read count at 148 is
    /// not changed here.
    /// </summary>
    internal static unsafe int Cdx_File_rdLock(Cdx* c, int page)
    {
        int result = 0;
        q* file = (q*)((byte*)c + 4);
        if (*(int*)((byte*)c + 156) == 0)
        {
            *(int*)((byte*)c + 160) = *(int*)((byte*)c + 160) + 1;
            // Every tenth call takes and releases the byte at 4294901759 (0xFFFEFFFF), so it waits
            // while lockAll holds that byte.
            if (*(int*)((byte*)c + 160) >= 10)
            {
                *(int*)((byte*)c + 160) = 0;
                while (DerefBufferFile(file).lockX(4294901759u, 1u) >= 1)
                {
                }
                DerefBufferFile(file).unlock(4294901759u, 1u);
            }
            uint lockOfs = Cdx_nextLockOffset();
            *(int*)((byte*)c + 164) = (int)lockOfs;
            // ORing in 0xFFFF0000 places the byte inside the 65536-byte range lockAll takes, so
            // readers and the writer exclude each other.
            while (DerefBufferFile(file).lockX(lockOfs | 0xFFFF0000u, 1u) >= 1)
            {
            }
            result = Cdx_File_refresh(c);
        }
        else if (*(int*)((byte*)c + 152) == 0 && *(int*)((byte*)c + 148) == 0)
        {
            // In the other mode, one byte at 2147483646 is locked only when no read or write count
            // is held.
            while (DerefBufferFile(file).lockX(2147483646u, 1u) >= 1)
            {
            }
            result = Cdx_File_refresh(c);
        }
        return result;
    }

    /// <summary>
    /// Takes the write side. Offset 4294901759 with length 65537 spans 0xFFFEFFFF to 0xFFFFFFFF:
    /// the extra byte plus every reader offset. If that call returns 1 or more, the flag at 168 is
    /// cleared and the two parts are locked separately, waiting on each; unlockIfNeeded uses the
    /// flag to release matching ranges.
    /// </summary>
    internal static unsafe int Cdx_File_lockAll(Cdx* c)
    {
        int result;
        q* file = (q*)((byte*)c + 4);
        if (*(int*)((byte*)c + 156) == 0)
        {
            *(int*)((byte*)c + 160) = 0;
            *(int*)((byte*)c + 168) = 1;
            if (DerefBufferFile(file).lockX(4294901759u, 65537u) >= 1)
            {
                *(int*)((byte*)c + 168) = 0;
                while (DerefBufferFile(file).lockX(4294901759u, 1u) >= 1)
                {
                }
                while (DerefBufferFile(file).lockX(4294901760u, 65536u) >= 1)
                {
                }
            }
            // Refreshing after the lock makes the header counter current before any later
            // write-back.
            result = Cdx_File_refresh(c);
        }
        else
        {
            // Uses the same single byte as rdLock in this mode.
            while (DerefBufferFile(file).lockX(2147483646u, 1u) >= 1)
            {
            }
            result = Cdx_File_refresh(c);
        }
        return result;
    }

    /// <summary>
    /// Releases one level of hold. The read count at 148 is checked first; the write count at 152
    /// is touched only when no reads are counted.
    /// </summary>
    internal static unsafe void Cdx_File_unlockIfNeeded(Cdx* c)
    {
        q* file = (q*)((byte*)c + 4);
        if (*(int*)((byte*)c + 156) == 0)
        {
            int readLocks = *(int*)((byte*)c + 148);
            if (readLocks > 0)
            {
                int left = readLocks - 1;
                *(int*)((byte*)c + 148) = left;
                if (left == 0)
                {
                    // OR with -65536 rebuilds the same 0xFFFF0000-range byte that rdLock locked.
                    DerefBufferFile(file).unlock((uint)(*(int*)((byte*)c + 164) | -65536), 1u);
                }
            }
            else
            {
                int writeLocks = *(int*)((byte*)c + 152);
                if (writeLocks > 0)
                {
                    int left = writeLocks - 1;
                    *(int*)((byte*)c + 152) = left;
                    // When the last write hold goes, the counter at 144 is incremented, buffers
                    // are flushed and the 12-byte header is written back before unlocking, so a
                    // later refresh sees the change.
                    if (left == 0)
                    {
                        *(int*)((byte*)c + 144) = *(int*)((byte*)c + 144) + 1;
                        DerefBufferFile(file).flush(0);
                        DerefBufferFile(file).write(0, (byte*)c + 136, 12u, 1);
                        if (*(int*)((byte*)c + 168) != 0)
                        {
                            DerefBufferFile(file).unlock(4294901759u, 65537u);
                        }
                        else
                        {
                            DerefBufferFile(file).unlock(4294901759u, 1u);
                            DerefBufferFile(file).unlock(4294901760u, 65536u);
                        }
                    }
                }
            }
        }
        else
        {
            int readLocks = *(int*)((byte*)c + 148);
            if (readLocks > 0)
            {
                int left = readLocks - 1;
                *(int*)((byte*)c + 148) = left;
                if (left == 0)
                {
                    DerefBufferFile(file).unlock(2147483646u, 1u);
                }
            }
            else
            {
                int writeLocks = *(int*)((byte*)c + 152);
                if (writeLocks > 0)
                {
                    int left = writeLocks - 1;
                    *(int*)((byte*)c + 152) = left;
                    // Commits the same way as the first branch, then releases the single byte at
                    // 2147483646.
                    if (left == 0)
                    {
                        *(int*)((byte*)c + 144) = *(int*)((byte*)c + 144) + 1;
                        DerefBufferFile(file).flush(0);
                        DerefBufferFile(file).write(0, (byte*)c + 136, 12u, 1);
                        DerefBufferFile(file).unlock(2147483646u, 1u);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns seconds from 1970-01-01 to the local clock time, truncated to int;
    /// Cdx_nextLockOffset reseeds from it.
    /// </summary>
    internal static int SecondsSinceEpoch()
    {
        DateTime now = DateTime.Now;
        DateTime epoch = new DateTime(1970, 1, 1);
        TimeSpan elapsed = now.Subtract(epoch);
        return (int)elapsed.TotalSeconds;
    }
}
