/*
 * Static helpers that work on native structures through fixed byte offsets. They allocate and
 * recycle 512-byte pages in a CDX file: the cached file size sits at offset 132 of the Cdx and the
 * head of the free-page chain at offset 140. They also cover order and order-bag lifetime,
 * GCHandle slots that hold managed objects for native structs, runtime type tests on boxed values,
 * reading record numbers from leaf pages, comparing keys, and pushing B-tree splits up to parent
 * pages. Page helpers depend on call order: nx picks an offset, ny claims it and advances the
 * chain, and nz returns a page to the chain.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

unsafe internal partial class Module1
{
    internal static int nw(Vulcan.RDD.DBFCDX_Internal.Cdx* c)
    {
        uint len;
        // A cached value of zero means not cached yet, so every call queries the file length until
        // the field is set.
        int fileSize = *(int*)((nint)c + 132);
        if (fileSize != 0)
        {
            return fileSize;
        }
        len = mc((q*)((nint)c + 4)).len();
        *(int*)((nint)c + 132) = (int)len;
        return (int)len;
    }
    /// <summary>
    /// Next page to hand out: the free-chain head if there is one, otherwise end of file (the
    /// cached size, loaded on demand as nw does).
    /// </summary>
    internal static int nx(Vulcan.RDD.DBFCDX_Internal.Cdx* c)
    {
        int tempSize;
        uint len;
        int nextWriteOfs = *(int*)((nint)c + 140);
        if (nextWriteOfs != 0)
        {
            tempSize = nextWriteOfs;
        }
        else
        {
            int fileSize = *(int*)((nint)c + 132);
            if (fileSize != 0)
            {
                tempSize = fileSize;
            }
            else
            {
                len = mc((q*)((nint)c + 4)).len();
                *(int*)((nint)c + 132) = (int)len;
                tempSize = (int)len;
            }
        }

        return tempSize;
    }
    /// <summary>
    /// Returns a writable buffer for page ofs and advances the allocation state, so it must be
    /// called with the offset nx just returned.
    /// </summary>
    internal static Vulcan.RDD.DBFCDX_Internal.CdxPage* ny(Vulcan.RDD.DBFCDX_Internal.Cdx* c, int ofs)
    {
        Vulcan.RDD.DBFCDX_Internal.CdxPageBase* result;
        // An empty free chain means the file grows at its end.
        if (*(int*)((nint)c + 140) == 0)
        {
            // Offset 512 is clear (e.g. 1024): one append is read at ofs, the following page
            // (1536) becomes the free head and the cached size jumps by two pages to 2048, so the
            // second half is handed out next.
            if ((ofs & 512) == 0)
            {
                result = (Vulcan.RDD.DBFCDX_Internal.CdxPageBase*)mc((q*)((nint)c + 4)).readpAppend(ofs);
                int nextOfs = ofs + 512;
                *(int*)((nint)c + 140) = nextOfs;
                *(int*)((nint)c + 132) = nextOfs + 512;
            }
            else
            {
                // Offset 512 is set: the page is the upper half of the 1024-byte block that starts
                // 512 lower, so that block is read for update, the pointer is moved 512 bytes into
                // it, and the size grows by one page.
                result = (Vulcan.RDD.DBFCDX_Internal.CdxPageBase*)((nint)mc((q*)((nint)c + 4)).readpUpdate(ofs - 512) + 512);
                *(int*)((nint)c + 132) = *(int*)((nint)c + 132) + 512;
            }
        }
        else
        {
            // Reusing a free page pops it: the int at offset 4 of the page holds the next free
            // offset and becomes the new head.
            result = (Vulcan.RDD.DBFCDX_Internal.CdxPageBase*)mc((q*)((nint)c + 4)).readpUpdate(ofs);
            *(int*)((nint)c + 140) = *(int*)((nint)result + 4);
        }

        return (Vulcan.RDD.DBFCDX_Internal.CdxPage*)result;
    }
    /// <summary>
    /// Pushes page onto the free chain: the old head is linked from the page first, then replaced,
    /// so no page is lost from the chain.
    /// </summary>
    internal static void nz(Vulcan.RDD.DBFCDX_Internal.Cdx* c, int page, Vulcan.RDD.DBFCDX_Internal.CdxPageBase* pagep)
    {
        *(int*)((nint)pagep + 4) = *(int*)((nint)c + 140);
        *(int*)((nint)c + 140) = page;
    }
    /// <summary>
    /// When the int at offset 12 is zero, the free-chain head is saved into the file header before
    /// the file is committed.
    /// </summary>
    internal static void oa(Vulcan.RDD.DBFCDX_Internal.Cdx* c)
    {
        if (*(int*)((nint)c + 12) == 0)
        {
            ob((Vulcan.RDD.DBFCDX_Internal.CdxTag*)((nint)c + 36), *(int*)((nint)c + 140));
        }
        mc((q*)((nint)c + 4)).commit();
    }
    /// <summary>
    /// The header page 0 keeps the free-chain head at byte 4; it is only read for update when the
    /// value changed, so an unchanged header is not marked for writing.
    /// </summary>
    internal static void ob(Vulcan.RDD.DBFCDX_Internal.CdxTag* c, int freePage)
    {
        Vulcan.RDD.DBFCDX_Internal.CdxTag* file = (Vulcan.RDD.DBFCDX_Internal.CdxTag*)((nint)c + 4);
        if (*(int*)((nint)mc((q*)file).readp(0) + 4) != freePage)
        {
            *(int*)((nint)mc((q*)file).readpUpdate(0) + 4) = freePage;
        }
    }
    /// <summary>
    /// Copies ck into cq.
    /// </summary>
    internal static void oc()
    {
        cq = ck;
    }
    /// <summary>
    /// Same header write as oa, but the bag is then released through rb instead of committed.
    /// </summary>
    internal static void oi(Vulcan.RDD.DBFCDX_Internal.Cdx* c)
    {
        if (*(int*)((nint)c + 12) == 0)
        {
            ob((Vulcan.RDD.DBFCDX_Internal.CdxTag*)((nint)c + 36), *(int*)((nint)c + 140));
        }
        rb((Vulcan.RDD.DBFCDX_Internal.OrderBagBase*)c);
    }
    /// <summary>
    /// Claims numPages pages and returns the offset of the first one.
    /// </summary>
    internal static int ol(Vulcan.RDD.DBFCDX_Internal.Cdx* c, int numPages)
    {
        int firstPage = nw(c);
        int lastPage = firstPage - 512;
        // If the free head is the page just below end of file, that page is popped and used as the
        // first page, so the run starts right before the new pages.
        if (*(int*)((nint)c + 140) == lastPage)
        {
            firstPage = lastPage;
            ny(c, firstPage);
            numPages--;
        }
        // The free head is saved and zeroed so the loop takes pages from the end of the file and
        // not from the older chain.
        int nextWriteOfs = *(int*)((nint)c + 140);
        *(int*)((nint)c + 140) = 0;
        // Pre-decrement plus the >= 0 test makes the loop run exactly numPages times (3 pages: 3
        // calls to ny).
        numPages--;
        while (numPages >= 0)
        {
            ny(c, nx(c));
            numPages--;
        }

        // Whatever is still on the temporary chain was allocated but not used; the saved head is
        // restored and that page is pushed back through nz.
        int leftOver = *(int*)((nint)c + 140);
        *(int*)((nint)c + 140) = nextWriteOfs;
        if (leftOver != 0)
        {
            nz(c, leftOver, (Vulcan.RDD.DBFCDX_Internal.CdxPageBase*)mc((q*)((nint)c + 4)).readpUpdate(leftOver));
        }

        return firstPage;
    }
    /// <summary>
    /// Moves to record recno and evaluates the codeblock held in the GCHandle slot at offset 4; the
    /// result is not inspected and 1 is always returned.
    /// </summary>
    internal static int oq(Vulcan.RDD.ResolveMaybe* thisp, uint recno)
    {
        object blockp = pb((am*)((nint)thisp + 4));
        lk((u*)thisp).GoToId((object)recno);
        lk((u*)thisp).evalBlock((Vulcan.Runtime.ICodeblock)blockp);
        return 1;
    }
    /// <summary>
    /// Reads two numbers from an array of at least two elements; returns 0 when both are numeric,
    /// otherwise 1.
    /// </summary>
    internal static int ou(object arrayp, int* lp1, int* lp2)
    {
        int result = 1;
        if (pm(arrayp) && arrayp != null && (arrayp as System.Array).Length >= 2)
        {
            // The first value is stored before the second is checked, so *lp1 can change even when
            // the result is 1.
            object value = (arrayp as System.Array).GetValue(0);
            if (pl(value))
            {
                int first = 0;
                if (value != null)
                {
                    // Convert.ToInt32 rounds fractional values to even and throws
                    // OverflowException when out of int range.
                    first = System.Convert.ToInt32(value);
                }

                *lp1 = first;
                object value2 = (arrayp as System.Array).GetValue(1);
                if (pl(value2))
                {
                    int second = 0;
                    if (value2 != null)
                    {
                        second = System.Convert.ToInt32(value2);
                    }

                    *lp2 = second;
                    result = 0;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Copies the order condition into the descriptor fields; codeblocks are stored only when
    /// supplied, so absent ones leave their slots as they were.
    /// </summary>
    internal static void ov(Vulcan.RDD.DBFCDX_Internal.NewTiOrderDesc* thisp, Vulcan.RDD.DBORDERCONDINFO condp,
        [MarshalAs(UnmanagedType.U1)] bool fOptimize)
    {
        *(int*)((nint)thisp + 60) = condp.lNextCount;
        *(int*)((nint)thisp + 56) = condp.lRecno;
        *(int*)((nint)thisp + 64) = condp.fRest ? 1 : 0;
        *(int*)((nint)thisp + 40) = condp.fAdditive ? 1 : 0;
        *(sbyte*)((nint)thisp + 14) = (sbyte)(condp.fCustom ? 1 : 0);
        int noOptimize;
        // A caller that disables optimization wins over the condition's own flag.
        if (!fOptimize)
        {
            noOptimize = 1;
        }
        else
        {
            noOptimize = (condp.fNoOptimize ? 1 : 0);
        }

        *(int*)((nint)thisp + 44) = noOptimize;
        Vulcan.Runtime.ICodeblock itmCobFor = condp.itmCobFor;
        if (itmCobFor != null)
        {
            le((Vulcan.RDD.DBFCDX_Internal.CodeBlock*)((nint)thisp + 28), itmCobFor);
        }

        *(sbyte*)((nint)thisp + 13) = (sbyte)(condp.fDescending ? 1 : 0);
        Vulcan.Runtime.ICodeblock itmCobWhile = condp.itmCobWhile;
        if (itmCobWhile != null)
        {
            le((Vulcan.RDD.DBFCDX_Internal.CodeBlock*)((nint)thisp + 48), itmCobWhile);
        }

        Vulcan.Runtime.ICodeblock itmCobEval = condp.itmCobEval;
        if (itmCobEval != null)
        {
            le((Vulcan.RDD.DBFCDX_Internal.CodeBlock*)((nint)thisp + 68), itmCobEval);
            // The step is only set together with an eval block; zero or negative steps become 1
            // (e.g. -5 gives 1).
            int lStep = condp.lStep;
            *(int*)((nint)thisp + 76) = lStep;
            if (lStep <= 0)
            {
                *(int*)((nint)thisp + 76) = 1;
            }
        }
    }
    /// <summary>
    /// Releases the while and eval codeblocks at offsets 48 and 68, then pk zeroes the scalar
    /// fields.
    /// </summary>
    internal static void ow(Vulcan.RDD.DBFCDX_Internal.NewTiOrderDesc* thisp)
    {
        lf((Vulcan.RDD.DBFCDX_Internal.CodeBlock*)((nint)thisp + 48));
        lf((Vulcan.RDD.DBFCDX_Internal.CodeBlock*)((nint)thisp + 68));
        pk(thisp);
    }
    /// <summary>
    /// Creates a GCHandle with no target and stores it as a 32-bit int in the slot; pa sets the
    /// target and oz frees it.
    /// </summary>
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static am* oy(am* c)
    {
        System.IntPtr handle = (System.IntPtr)GCHandle.Alloc((object)null);
        *(int*)c = (int)handle;
        return c;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot; after that the slot holds zero, which cannot be cast
    /// back to a GCHandle, so each slot is freed once.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static void oz(am* c)
    {
        nint value = new System.IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)c = 0;
    }
    /// <summary>
    /// Replaces the object the slot's handle refers to; the handle must already exist.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static am* pa(am* c, object t)
    {
        nint value = new System.IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return c;
    }
    [SecuritySafeCritical]
    internal static object pb(am* c)
    {
        nint value = new System.IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)value;
        return gCHandle.Target;
    }
    /// <summary>
    /// True only for a boxed bool; null and other types give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool pc(object o)
    {
        bool result;
        if (o == null)
        {
            result = false;
        }
        else
        {
            result = o.GetType() == typeof(bool);
        }

        return result;
    }
    /// <summary>
    /// Uses the bitmap at offset 16 when its first int is nonzero, otherwise the one at offset 8,
    /// and limits start to the count at offset 4 before calling yx (start 50 with count 30 becomes
    /// 30).
    /// </summary>
    internal static uint ph(Vulcan.RDD.DBFCDX_Internal.RecordList* c, uint start)
    {
        uint count;
        Vulcan.RDD.DBFCDX_Internal.RecordList* recSet = (Vulcan.RDD.DBFCDX_Internal.RecordList*)((nint)c + 16);
        Vulcan.RDD.DBFCDX_Internal.RecordList* list;
        if (*(int*)recSet != 0)
        {
            list = recSet;
        }
        else
        {
            list = (Vulcan.RDD.DBFCDX_Internal.RecordList*)((nint)c + 8);
        }

        count = (uint)(*(int*)((nint)c + 4));
        uint clamped;
        if (start <= count)
        {
            clamped = start;
        }
        else
        {
            clamped = count;
        }

        start = clamped;
        return yx((Vulcan.RDD.DBFCDX_Internal.BitMapArray*)list, start);
    }
    /// <summary>
    /// Same null-target handle allocation as oy, for a different slot type.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static v* jn(v* c)
    {
        System.IntPtr handle = (System.IntPtr)GCHandle.Alloc((object)null);
        *(int*)c = (int)handle;
        return c;
    }
    internal static void pi(void* p)
    {
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative(p);
    }
    /// <summary>
    /// True for a boxed char or string; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool pj(object o)
    {
        bool result;
        if (o == null)
        {
            result = false;
        }
        else if (!(o.GetType() == typeof(char)) && !(o.GetType() == typeof(string)))
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }
    /// <summary>
    /// Zeroes the scalar fields of the descriptor; codeblock slots are not touched here.
    /// </summary>
    internal static void pk(Vulcan.RDD.DBFCDX_Internal.NewTiOrderDesc* c)
    {
        *(int*)((nint)c + 36) = 0;
        *(int*)((nint)c + 40) = 0;
        *(int*)((nint)c + 44) = 0;
        *(int*)((nint)c + 56) = 0;
        *(int*)((nint)c + 60) = 0;
        *(int*)((nint)c + 64) = 0;
        *(int*)((nint)c + 76) = 0;
    }
    /// <summary>
    /// True for the listed numeric type codes; SByte is not among them, so a boxed sbyte gives
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool pl(object o)
    {
        bool result = false;
        if (o != null)
        {
            switch (System.Type.GetTypeCode(o.GetType()))
            {
                case System.TypeCode.Byte:
                case System.TypeCode.Decimal:
                case System.TypeCode.Double:
                case System.TypeCode.Int16:
                case System.TypeCode.Int32:
                case System.TypeCode.Int64:
                case System.TypeCode.Single:
                case System.TypeCode.UInt16:
                case System.TypeCode.UInt32:
                case System.TypeCode.UInt64:
                {
                    result = true;
                    break;
                }
                default:
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// True for any array object, whatever its element type or rank.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool pm(object o)
    {
        bool result;
        if (o != null && o.GetType().IsArray)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static u* jl(u* c)
    {
        System.IntPtr handle = (System.IntPtr)GCHandle.Alloc((object)null);
        *(int*)c = (int)handle;
        return c;
    }
    /// <summary>
    /// Copies the NUL-terminated name into fullName, terminator included; the destination must have
    /// room for the whole source.
    /// </summary>
    internal static void pq(sbyte* fullName, sbyte* name)
    {
        sbyte* ptr = name;
        sbyte b;
        // Writing through source address plus distance lets a single pointer walk both buffers.
        int distance = (int)((nint)fullName - (nint)name);
        do
        {
            b = *ptr;
            *(sbyte*)(distance + (nint)ptr) = b;
            ptr++;
        } while (b != 0);
    }
    /// <summary>
    /// Writes the record numbers of keys start to stop-1 of a leaf page into recnoArray, then a
    /// terminating 0, so the array needs stop-start+1 slots.
    /// </summary>
    internal static void px(Vulcan.RDD.DBFCDX_Internal.CdxLeaf* c, uint* recnoArray, int start, int stop)
    {
        // stop is limited to the key count at offset 2; if start is not below stop, only the 0 is
        // written.
        short keyCount = *(short*)((nint)c + 2);
        if (stop > keyCount)
        {
            stop = keyCount;
        }

        if (start < stop)
        {
            // Entries begin at byte 24 and are recnoBytes wide (byte 23); each 4-byte read is
            // ANDed with the mask at offset 14 so only the record-number bits remain.
            uint recnoMask = (uint)(*(int*)((nint)c + 14));
            int recnoBytes = *(sbyte*)((nint)c + 23);
            sbyte* ptr = (sbyte*)((nint)c + recnoBytes * start + 24);
            sbyte* lastp = (sbyte*)((nint)c + (stop - 1) * recnoBytes + 24);
            // All entries but the last are read as full ints. With recnoBytes 3, start 0 and stop
            // 2, this reads bytes 24..27 once.
            while (ptr != lastp)
            {
                *(int*)recnoArray = *(int*)ptr & (int)recnoMask;
                ptr = (sbyte*)(recnoBytes + (nint)ptr);
                recnoArray++;
            }

            // The last entry is copied byte by byte and never past the end of the 512-byte page:
            // at byte 27, room is 485, so 4 bytes are copied; near the end fewer are.
            int room = (int)((nint)c - (nint)lastp + 512);
            int copyLen;
            if (room >= 4)
            {
                copyLen = 4;
            }
            else
            {
                copyLen = room;
            }

            uint remaining = (uint)copyLen;
            byte* readp = (byte*)lastp;
            if (copyLen != 0)
            {
                int distance = (int)((nint)recnoArray - (nint)lastp);
                do
                {
                    remaining--;
                    *(byte*)(distance + (nint)readp) = *readp;
                    readp++;
                } while (remaining != 0u);
            }
            *(int*)recnoArray = *(int*)recnoArray & (int)recnoMask;
            recnoArray++;
        }
        *recnoArray = 0u;
    }
    /// <summary>
    /// When the bitmap at offset 16 is present, ka is given it, the bitmap at offset 8 and the
    /// count at offset 4.
    /// </summary>
    internal static void py(Vulcan.RDD.DBFCDX_Internal.RecordList* c)
    {
        Vulcan.RDD.DBFCDX_Internal.RecordList* recSet = (Vulcan.RDD.DBFCDX_Internal.RecordList*)((nint)c + 16);
        if (*(int*)recSet != 0)
        {
            ka((Vulcan.RDD.DBFCDX_Internal.BitMapArray*)recSet,
                (Vulcan.RDD.DBFCDX_Internal.BitMapArray*)((nint)c + 8), (uint)(*(int*)((nint)c + 4)));
        }
    }
    /// <summary>
    /// Compares len bytes of two keys; a key type of 18 at offset 40 uses the runtime's
    /// StringCompare, any other type compares unsigned bytes.
    /// </summary>
    internal static int qa(Vulcan.RDD.DBFCDX_Internal.Btree* c, void* p1, void* p2, uint len)
    {
        int result;
        if (*(int*)((nint)c + 40) == 18)
        {
            result = Vulcan.Runtime.State.StringCompare((byte*)p1, (byte*)p2, len);
        }
        else
        {
            byte* left = (byte*)p1;
            byte* right = (byte*)p2;
            // Zero-length keys are equal.
            if (len == 0u)
            {
                result = 0;
            }
            else
            {
                // The loop stops at the first difference or at the last byte, and the result is
                // the difference of those bytes: "ABC" vs "ABD" stops at C and D and gives -1.
                uint remaining = len - 1u;
                if (remaining != 0u)
                {
                    while (*left == *right)
                    {
                        left++;
                        right++;
                        remaining--;
                        if (remaining == 0u)
                        {
                            break;
                        }
                    }
                }

                result = *left - *right;
            }
        }

        return result;
    }
    /// <summary>
    /// Carries a split upward. pp walks a stack of 8-byte PagePos entries, each starting with a
    /// page offset, and each parent that splits in turn yields a new page for the next pass.
    /// </summary>
    internal static void qd(Vulcan.RDD.DBFCDX_Internal.CdxTag* c, Vulcan.RDD.DBFCDX_Internal.PagePos* pp, sbyte* keyAbove,
        int newPage)
    {
        if (newPage != 0)
        {
            do
            {
                *(int*)((nint)pp - 8) = newPage;
                int page = *(int*)pp;
                void* readp;
                // A level with no page gets a fresh one from qk, which writes its offset into the
                // entry; the entry above is zeroed first so the next pass sees no page there.
                if (page != 0)
                {
                    readp = mc((q*)((nint)c + 4)).readpUpdate(page);
                }
                else
                {
                    *(int*)((nint)pp + 8) = 0;
                    readp = (void*)qk(null, c, 0, (int*)pp);
                }
                // qg puts keyAbove into this level's page and returns a nonzero page only when
                // that page also had to split.
                newPage = qg((Vulcan.RDD.DBFCDX_Internal.CdxPage*)readp, c, keyAbove, *(int*)pp);
                pp = (Vulcan.RDD.DBFCDX_Internal.PagePos*)((nint)pp + 8);
            } while (newPage != 0);
        }
    }
    /// <summary>
    /// Builds the separator for a parent from the last key of page c: the key and the first trailer
    /// int are copied, then the following int is set to md(page).
    /// </summary>
    internal static void qf(Vulcan.RDD.DBFCDX_Internal.CdxPage* c, Vulcan.RDD.DBFCDX_Internal.CdxTag* tagp, sbyte* keyp,
        int page)
    {
        // Entries start at byte 12 and are key length plus 8 bytes long; a key length of 10 gives
        // 18, so 14 bytes are copied and md(page) is written at keyp+14.
        int entrySize = *(int*)((nint)tagp + 44) + 8;
        int keyLen = entrySize - 4;
        uint remaining = (uint)keyLen;
        byte* readp = (byte*)((nint)c + (*(short*)((nint)c + 2) - 1) * entrySize + 12);
        byte* writep = (byte*)keyp;
        if (keyLen != 0)
        {
            do
            {
                remaining--;
                *writep = *readp;
                writep++;
                readp++;
            } while (remaining != 0u);
        }

        *(int*)(keyLen + (nint)keyp) = md(page);
    }
    /// <summary>
    /// Returns how many leading bytes the two keys share, up to keyLen: "ABCX" vs "ABDY" gives 2,
    /// and keyLen 0 gives 0.
    /// </summary>
    internal static int qi(sbyte* keyp, sbyte* prevKeyp, int keyLen)
    {
        int count = 0;
        if (0 < keyLen)
        {
            sbyte* ptr = prevKeyp;
            int distance = (int)((nint)keyp - (nint)prevKeyp);
            while (*(sbyte*)(distance + (nint)ptr) == *ptr)
            {
                count++;
                ptr++;
                if (count >= keyLen)
                {
                    break;
                }
            }
        }

        return count;
    }
    /// <summary>
    /// Allocates a page from the tag's owning Cdx (offset 8) and clears its header: both shorts
    /// zero, the ints at offsets 4 and 8 set to -1.
    /// </summary>
    internal static Vulcan.RDD.DBFCDX_Internal.CdxPageBase* qk(Vulcan.RDD.DBFCDX_Internal.CdxPageBase* thisp,
        Vulcan.RDD.DBFCDX_Internal.CdxTag* tagp, int curPage, int* brotherPagep)
    {
        // The new offset goes to *brotherPagep and, when thisp is given, to the int at offset 8 of
        // thisp, linking the new page after it.
        int newPage = nx((Vulcan.RDD.DBFCDX_Internal.Cdx*)(*(int*)((nint)tagp + 8)));
        *brotherPagep = newPage;
        if (thisp != null)
        {
            *(int*)((nint)thisp + 8) = newPage;
        }

        Vulcan.RDD.DBFCDX_Internal.CdxPageBase* ptr = (Vulcan.RDD.DBFCDX_Internal.CdxPageBase*)
            ny((Vulcan.RDD.DBFCDX_Internal.Cdx*)(*(int*)((nint)tagp + 8)), newPage);
        *(short*)ptr = 0;
        *(short*)((nint)ptr + 2) = 0;
        *(int*)((nint)ptr + 8) = -1;
        *(int*)((nint)ptr + 4) = -1;
        // A nonzero curPage replaces the -1 at offset 4, linking the new page back to it.
        if (curPage != 0)
        {
            *(int*)((nint)ptr + 4) = curPage;
        }

        return ptr;
    }
    /// <summary>
    /// Copies the count of bytes given at offset 0 from the read buffer (offset 12) to the write
    /// buffer (offset 16), then points the read pointer at the write buffer.
    /// </summary>
    internal static void qn(Vulcan.RDD.DBFCDX_Internal.KeyStream* c)
    {
        uint cb = (uint)(*(int*)c);
        byte* readp = (byte*)(*(int*)((nint)c + 12));
        byte* writep = (byte*)(*(int*)((nint)c + 16));
        if (cb != 0u)
        {
            do
            {
                cb--;
                *writep = *readp;
                writep++;
                readp++;
            } while (cb != 0u);
        }

        *(int*)((nint)c + 12) = *(int*)((nint)c + 16);
    }
    /// <summary>
    /// Counts the links of a singly linked list whose next pointer is each node's first int; an
    /// empty list gives 0.
    /// </summary>
    internal static int qp(Vulcan.RDD.DBFCDX_Internal.ListBase* c)
    {
        Vulcan.RDD.DBFCDX_Internal.SLink* link = (Vulcan.RDD.DBFCDX_Internal.SLink*)(*(int*)c);
        int result = 0;
        if (link != null)
        {
            do
            {
                result++;
                link = (Vulcan.RDD.DBFCDX_Internal.SLink*)(*(int*)link);
            } while (link != null);
        }

        return result;
    }
    /// <summary>
    /// Comparers that ignore both arguments and always return -1 or 1; sn picks one so qo places a
    /// bag by a fixed result and not by comparing contents.
    /// </summary>
    internal static int qx(Vulcan.RDD.DBFCDX_Internal.SLink* left, Vulcan.RDD.DBFCDX_Internal.SLink* right)
    {
        return -1;
    }
    internal static int qy(Vulcan.RDD.DBFCDX_Internal.SLink* left, Vulcan.RDD.DBFCDX_Internal.SLink* right)
    {
        return 1;
    }
    /// <summary>
    /// Frees the two native buffers at offsets 20 and 28, flushes and closes the file only when it
    /// is valid, and then clears the file slot.
    /// </summary>
    internal static void rb(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c)
    {
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)(*(int*)((nint)c + 28)));
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)(*(int*)((nint)c + 20)));
        Vulcan.RDD.DBFCDX_Internal.BufferFile file;
        Vulcan.RDD.DBFCDX_Internal.OrderBagBase* fileRoot = (Vulcan.RDD.DBFCDX_Internal.OrderBagBase*)((nint)c + 4);
        file = mc((q*)fileRoot);
        if (file.valid() != 0)
        {
            file.flush(1);
            ((Vulcan.RDD.DBFCDX_Internal.CmxFile)file).d();
        }

        lc((q*)fileRoot, null);
    }
    /// <summary>
    /// After qt processes the order list at offset 24 with op and qw, the order is torn down with
    /// wc and rd and its 172-byte block is freed.
    /// </summary>
    internal static void rc(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c, Vulcan.RDD.DBFCDX_Internal.Order* op)
    {
        qt((Vulcan.RDD.DBFCDX_Internal.ListBase*)((nint)c + 24), (void*)op,
            (delegate*<Vulcan.RDD.DBFCDX_Internal.SLink*, void*, void*>)&qw);
        wc(op);
        if (op != null)
        {
            rd(op);
            Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)op);
        }
    }
    /// <summary>
    /// Releases the GCHandle slot at offset 4 of the tag.
    /// </summary>
    internal static void re(Vulcan.RDD.DBFCDX_Internal.CdxTag* c)
    {
        rx((q*)((nint)c + 4));
    }
    /// <summary>
    /// Returns the bag when jd gives zero for name against either the string at offset 28 or the
    /// one reached by adding the offset at offset 32; otherwise null.
    /// </summary>
    internal static Vulcan.RDD.DBFCDX_Internal.OrderBagBase* rm(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* thisp,
        sbyte* name)
    {
        Vulcan.RDD.DBFCDX_Internal.OrderBagBase* result;
        if (jd((sbyte*)(*(int*)((nint)thisp + 28)), name) != 0 &&
            jd((sbyte*)(*(int*)((nint)thisp + 32) + *(int*)((nint)thisp + 28)), name) != 0)
        {
            result = null;
        }
        else
        {
            result = thisp;
        }

        return result;
    }
    internal static Vulcan.RDD.DBFCDX_Internal.OrderBagBase* rn(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c, sbyte* name)
    {
        if (jd((sbyte*)(*(int*)((nint)c + 28)), name) != 0 &&
            jd((sbyte*)(*(int*)((nint)c + 32) + *(int*)((nint)c + 28)), name) != 0)
        {
            return null;
        }

        return c;
    }
    internal static void rp(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c)
    {
        rx((q*)((nint)c + 4));
    }
    /// <summary>
    /// The order count is the length of the list at offset 24.
    /// </summary>
    internal static int rs(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* thisp)
    {
        return qp((Vulcan.RDD.DBFCDX_Internal.ListBase*)((nint)thisp + 24));
    }
    internal static int rt(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c)
    {
        return qp((Vulcan.RDD.DBFCDX_Internal.ListBase*)((nint)c + 24));
    }
    /// <summary>
    /// Stores pShared as a 32-bit int at offset 12.
    /// </summary>
    internal static void ru(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* thisp, void* pShared)
    {
        *(int*)((nint)thisp + 12) = (int)pShared;
    }
    internal static void rv(Vulcan.RDD.DBFCDX_Internal.OrderBagBase* c, sbyte* dest, uint len)
    {
        po((sbyte*)(*(int*)((nint)c + 28)), dest, len);
    }
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static q* rw(q* c)
    {
        System.IntPtr handle = (System.IntPtr)GCHandle.Alloc((object)null);
        *(int*)c = (int)handle;
        return c;
    }
    [SecurityCritical, DebuggerStepThrough]
    internal static void rx(q* c)
    {
        nint value = new System.IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)c = 0;
    }
    internal static void ry(void* p)
    {
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative(p);
    }
    internal static void rz(void* p)
    {
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative(p);
    }
    internal static void sa(Vulcan.RDD.DBFCDX_Internal.OrderBag* thisp)
    {
        oa((Vulcan.RDD.DBFCDX_Internal.Cdx*)thisp);
    }
    internal static void* sd(Vulcan.RDD.DBFCDX_Internal.OrderBag* thisp, int recno)
    {
        return se(thisp, recno);
    }
    internal static void* sf(Vulcan.RDD.DBFCDX_Internal.OrderBag* thisp, int recno)
    {
        return sg(thisp, recno);
    }
    /// <summary>
    /// Returns the order called ordName, creating it if needed. An existing order found by rg is
    /// returned as is; a new one is added to the list only when na and wa both return 0.
    /// </summary>
    internal static Vulcan.RDD.DBFCDX_Internal.Order* sh(Vulcan.RDD.DBFCDX_Internal.OrderBag* c, sbyte* ordName,
        int header,
        delegate*<Vulcan.RDD.DBFCDX_Internal.SLink*, Vulcan.RDD.DBFCDX_Internal.SLink*, int> funp,
        int nPos)
    {
        Vulcan.RDD.DBFCDX_Internal.Order* created;
        Vulcan.RDD.DBFCDX_Internal.Order* result = rg((Vulcan.RDD.DBFCDX_Internal.OrderBagBase*)c, ordName);
        if (result != null)
        {
            return result;
        }

        Vulcan.RDD.DBFCDX_Internal.Order* memory = (Vulcan.RDD.DBFCDX_Internal.Order*)
            Vulcan.RDD.DBFCDX_Internal.Helpers.AllocNative(172u);
        // If si throws, the raw block is freed before the exception is passed on, so the
        // allocation is not lost.
        try
        {
            if (memory != null)
            {
                created = si(memory);
            }
            else
            {
                created = null;
            }
        }
        catch
        {
            rz((void*)memory);
            throw;
        }

        result = created;
        if (na((Vulcan.RDD.DBFCDX_Internal.CdxTag*)created, (Vulcan.RDD.DBFCDX_Internal.Cdx*)c, ordName, header, nPos) == 0 &&
            wa(created) == 0)
        {
            qo((Vulcan.RDD.DBFCDX_Internal.ListBase*)((nint)c + 24), (Vulcan.RDD.DBFCDX_Internal.SLink*)created, funp);
        }
        else
        {
            // On failure the order is torn down in the same order as in rc, and null is returned.
            wc(created);
            if (created != null)
            {
                rd(created);
                Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)created);
            }

            result = null;
        }

        return result;
    }
    /// <summary>
    /// Creates an order from a descriptor without looking up or linking it into the bag's list; the
    /// caller gets the order only when wa and og both return 0.
    /// </summary>
    internal static Vulcan.RDD.DBFCDX_Internal.Order* sj(Vulcan.RDD.DBFCDX_Internal.OrderBag* c,
        Vulcan.RDD.DBFCDX_Internal.NewOrderDesc* descp)
    {
        Vulcan.RDD.DBFCDX_Internal.Order* created;

        Vulcan.RDD.DBFCDX_Internal.Order* memory = (Vulcan.RDD.DBFCDX_Internal.Order*)
            Vulcan.RDD.DBFCDX_Internal.Helpers.AllocNative(172u);
        try
        {
            if (memory != null)
            {
                created = si(memory);
            }
            else
            {
                created = null;
            }
        }
        catch
        {
            rz((void*)memory);
            throw;
        }

        if (wa(created, descp) == 0 &&
            og((Vulcan.RDD.DBFCDX_Internal.Cdx*)c, (Vulcan.RDD.DBFCDX_Internal.CdxTag*)created,
                (Vulcan.RDD.DBFCDX_Internal.NewBtreeDesc*)descp) == 0)
        {
            return created;
        }

        wc(created);
        if (created != null)
        {
            rd(created);
            Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)created);
        }

        return null;
    }
    internal static void sk(Vulcan.RDD.DBFCDX_Internal.OrderBag* thisp)
    {
        ok((Vulcan.RDD.DBFCDX_Internal.Cdx*)thisp);
    }
    /// <summary>
    /// Destroys op and returns the same pointer, which then points to freed memory and must not be
    /// read.
    /// </summary>
    internal static void* sl(Vulcan.RDD.DBFCDX_Internal.Order* op, void* unused)
    {
        wc(op);
        if (op != null)
        {
            rd(op);
            Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative((void*)op);
        }

        return (void*)op;
    }
    /// <summary>
    /// A bag whose int at offset 8 is zero is inserted with qy (always 1), any other with qx
    /// (always -1).
    /// </summary>
    internal static void sn(Vulcan.RDD.DBFCDX_Internal.OrderBagList* c, Vulcan.RDD.DBFCDX_Internal.OrderBag* obp)
    {
        delegate*<Vulcan.RDD.DBFCDX_Internal.SLink*, Vulcan.RDD.DBFCDX_Internal.SLink*, int> compare;
        if (*(int*)((nint)obp + 8) == 0)
        {
            compare = &qy;
        }
        else
        {
            compare = &qx;
        }

        qo((Vulcan.RDD.DBFCDX_Internal.ListBase*)c, (Vulcan.RDD.DBFCDX_Internal.SLink*)obp, compare);
    }
    /// <summary>
    /// Returns 1 when the int at offset 8 of the bag is zero, else 0, the same test sn uses.
    /// </summary>
    internal static int td(Vulcan.RDD.DBFCDX_Internal.OrderBag* obp)
    {
        int result;
        if (*(int*)((nint)obp + 8) == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }
    internal static void tf(void* p)
    {
        Vulcan.RDD.DBFCDX_Internal.Helpers.FreeNative(p);
    }
    /// <summary>
    /// Sums xb over the tree bottom-up; children start at offset 8 and are linked through offset
    /// 12.
    /// </summary>
    internal static int tg(Vulcan.RDD.DBFCDX_Internal.ParseTree* thisp)
    {
        int allChildrenMatch = 1;
        int total = 0;
        int childCount = 0;
        Vulcan.RDD.DBFCDX_Internal.ParseTree* child =
            (Vulcan.RDD.DBFCDX_Internal.ParseTree*)(*(int*)((nint)thisp + 8));
        while (child != null)
        {
            total = tg(child) + total;
            // One child whose type (offset 4) gives zero from yu stops xb from being added for
            // this node, though the child totals are still summed.
            if (yu(*(int*)((nint)child + 4)) == 0)
            {
                allChildrenMatch = 0;
            }

            child = (Vulcan.RDD.DBFCDX_Internal.ParseTree*)(*(int*)((nint)child + 12));
            childCount++;
        }

        if (allChildrenMatch != 0)
        {
            if (yu(*(int*)((nint)thisp + 4)) == 0 && *(int*)((nint)thisp + 4) != 265)
            {
                // A node of kind 258 (offset 0) counts only when pv gives nonzero and it has
                // children; a kind-258 leaf adds nothing.
                if (*(int*)thisp != 258 || pv(thisp) != 0 && childCount != 0)
                {
                    total = xb(thisp) + total;
                }
            }
        }

        return total;
    }
    /// <summary>
    /// Swaps codes 273 with 277 and 274 with 276; 275 and other values are left as they are, so
    /// applying it twice restores the code.
    /// </summary>
    internal static void th(Vulcan.RDD.DBFCDX_Internal.ParseTree* thisp)
    {
        switch (*(int*)((nint)thisp + 4) - 273)
        {
            case 0:
            {
                *(int*)((nint)thisp + 4) = 277;
                break;
            }
            case 1:
            {
                *(int*)((nint)thisp + 4) = 276;
                break;
            }
            case 2:
            {
                break;
            }
            case 3:
            {
                *(int*)((nint)thisp + 4) = 274;
                break;
            }
            case 4:
            {
                *(int*)((nint)thisp + 4) = 273;
                break;
            }
        }
    }
}
