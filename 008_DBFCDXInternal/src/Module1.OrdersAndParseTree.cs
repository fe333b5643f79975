/*
 * Works on three kinds of native records through raw offsets: parse-tree nodes, a buffered key
 * writer for a CDX tag, and the per-order key and scope slots. Parse nodes are 20 bytes, with node
 * type at +0, token type at +4, first child at +8, next sibling at +12 and a value copy at +16.
 * The tree helpers build, relink, rewrite and walk these nodes. OrderOutput collects fixed-length
 * keys in a native buffer and hands full buffers to qe. Order slots hold an evaluated key and a
 * flag per slot, which later decide whether entries are written or removed. Small wrappers keep
 * managed objects reachable from native structs through GCHandle values stored as 32-bit ints in
 * their first field.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics;
using Vulcan.RDD.DBFCDX_Internal;
using Vulcan.Runtime;

  internal partial class Module1
  {
      /// <summary>
      /// For a node of type 278 whose first child's token passes yu, swaps its two children and
      /// mirrors the token type. Other nodes are walked recursively. A 278 node is not descended
      /// into, whether or not the swap happens.
      /// </summary>
      internal static
      unsafe
      void
      ti(ParseTree *thisp)
      {
        if (*(int *)thisp == 278)
        {
          // Both children are read before the child list is cleared, because xd overwrites each
          // appended node's sibling link.
          ParseTree *left = (ParseTree *)*(int *)((nint)thisp + 8);
          if (yu(*(int *)((nint)left + 4)) == 0) return;
          // Any third child hangs off right's sibling link, which xd(thisp, right) sets to zero.
          ParseTree *right = (ParseTree *)*(int *)((nint)left + 12);
          *(int *)((nint)thisp + 8) = 0;
          // Appending right and then left reverses the order. Example: children A,B become B,A.
          xd(thisp, right);
          xd(thisp, left);
          // After the operands are swapped, the token is mapped in pairs: 273 and 277 swap, and
          // 274 and 276 swap. Any other token, 275 included, stays as it is.
          switch (*(int *)((nint)thisp + 4))
          {
            case 273:
                    *(int *)((nint)thisp + 4) = 277;
                    break;

            case 274:
                    *(int *)((nint)thisp + 4) = 276;
                    break;

            case 276:
                    *(int *)((nint)thisp + 4) = 274;
                    break;

            case 277:
                    *(int *)((nint)thisp + 4) = 273;
                    break;

            default:
              break;
          }
          return;
        }
        // Non-278 nodes pass the rewrite down to every child in sibling order.
        ParseTree *child = (ParseTree *)*(int *)((nint)thisp + 8);
        while (child != null)
        {
          ti(child);
          child = (ParseTree *)*(int *)((nint)child + 12);
        }
      }

      /// <summary>
      /// Runs tg on the tree, passes it to tk along with the address of tj, then applies the
      /// operand swap of ti to the tree that tk returns.
      /// </summary>
      internal static
      unsafe
      ParseTree *
      tl(ParseTree *thisp)
      {
        ParseTree *result;
        tg(thisp);
        result = tk(thisp, &tj);
        ti(result);
        return result;
      }

      /// <summary>
      /// Returns a fresh 24-byte RecordList set up by yz with size dr. The tree argument is not
      /// read. This is the same allocation that the token-36 branch of ty makes.
      /// </summary>
      internal static
      unsafe
      RecordList *
      ts(ParseTree *A_0)
      {
        uint size = (uint) dr;
        RecordList *list = (RecordList *) Helpers.AllocNative(24u);
        yz(list, size);
        return list;
      }

      /// <summary>
      /// Turns a parse node into a RecordList by dispatching on its node type first and then on its
      /// token type. Unknown tokens yield null.
      /// </summary>
      internal static
      unsafe
      RecordList *
      ty(ParseTree *thisp)
      {
        int tokenType = *(int *)((nint)thisp + 4);
        // Node type 278 wins over every token check below, so such nodes always go to tq.
        if (*(int *)thisp == 278) return tq(thisp);
        if (tokenType == 268) return tw(thisp);
        if (tokenType == 269) return tx(thisp);
        if (tokenType == 270)
        {
          // Token 270 evaluates its first child recursively, then passes the resulting list to zg
          // before returning it.
          RecordList *inner = ty((ParseTree *)*(int *)((nint)thisp + 8));
          zg(inner);
          return inner;
        }
        if (tokenType == 36)
        {
          uint size = (uint) dr;
          RecordList *list = (RecordList *) Helpers.AllocNative(24u);
          yz(list, size);
          return list;
        }
        // Tokens 266, 265, 258 and 282 are all handled by tr.
        if ((tokenType == 266 || tokenType == 265 || tokenType == 258 || tokenType == 282)) return tr(thisp);
        return null;
      }

      internal static
      int
      ua()
      {
        return dq;
      }

      internal static
      unsafe
      void *
      ud(void *src, uint len)
      {
        void *copy = @new(len);
        byte *from = (byte *)src;
        byte *to = (byte *)copy;
        for (uint i = 0; i < len; i++)
        {
          to[i] = from[i];
        }
        return copy;
      }

      /// <summary>
      /// Visits orders by number, starting at 1 and stopping at the first number for which
      /// getOrderByNumber returns null. For each order it deletes the pointer at +48 and then
      /// zeroes the field, so a later pass sees zero instead of a freed address.
      /// </summary>
      internal static
      unsafe
      void
      uh(TableIndex tablep)
      {
        int number = 1;
        Order *order = tablep.getOrderByNumber(1);
        while (order != null)
        {
          delete((void *)*(int *)((nint)order + 48));
          *(int *)((nint)order + 48) = 0;
          number = number + 1;
          order = tablep.getOrderByNumber(number);
        }
      }

    /// <summary>
    /// Stores t as the target of the GCHandle whose value sits in the first int of c. That handle
    /// must already exist, as created by um.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      w *
      uj(w *c, TableIndex t)
      {
        // The handle value is kept as a 32-bit int, so it is widened back to an IntPtr before the
        // cast to GCHandle.
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        handle.Target = t;
        return c;
      }

    /// <summary>
    /// Reads the TableIndex held by the handle in c. It yields null if no target has been set since
    /// um.
    /// </summary>
    [SecuritySafeCritical]
      internal static
      unsafe
      TableIndex
      uk(w *c)
      {
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        return (TableIndex) handle.Target;
      }

    /// <summary>
    /// Frees the handle in c and zeroes the slot. uk or uj must not be called on c again until um
    /// has run.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      void
      ul(w *c)
      {
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        handle.Free();
        *(int *)c = 0;
      }

    /// <summary>
    /// Allocates a handle with a null target and stores its value in c. This must run before uj, uk
    /// or ul touch c.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      w *
      um(w *c)
      {
        IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
        *(int *)c = (int) handlePtr.ToPointer();
        return c;
      }

      /// <summary>
      /// Writes a NUL-terminated expression into the tag's page area and records its length.
      /// Returns 1 if it would not fit, 0 otherwise.
      /// </summary>
      internal static
      unsafe
      int
      un(CdxTag *c, sbyte *expr)
      {
        sbyte *end = expr;
        sbyte ch;
        do
        {
          ch = *end;
          end++;
        }  while (ch != 0);
        // The length counts the terminator. Example: "AB" advances end three bytes, giving 3.
        int length = (int)((nint) end - (nint) expr);
        // The start offset at +76 plus the length may not pass 512. Example: offset 500 with
        // length 13 gives 513, which is rejected and leaves nothing written.
        if (*(short *)((nint)c + 76) + length > 512) return 1;
        short shortLength = (short) length;
        *(short *)((nint)mc((q *)((nint)c + 4)).readpUpdate(*(int *)((nint)c + 56)) + 506) = shortLength;
        *(short *)((nint)c + 78) = shortLength;
        // The text goes into the page that follows the header page at +56, starting at offset +76
        // within it. The length is also stored in the header at 506 and in the field at +78.
        int pageOffset = *(int *)((nint)c + 56) + 512;
        sbyte *page = (sbyte *)mc((q *)((nint)c + 4)).readpUpdate(pageOffset);
        byte *to = (byte *)(*(short *)((nint)c + 76) + (nint)page);
        byte *from = (byte *)expr;
        for (int i = 0; i < length; i++)
        {
          to[i] = from[i];
        }
        return 0;
      }

      /// <summary>
      /// Stores the custom flag at +36 and mirrors it as bit value 4 of byte 14 in the on-disk
      /// header. Masking with -5 clears only that bit.
      /// </summary>
      internal static
      unsafe
      void
      up(CdxTag *c, int custom)
      {
        CdxTag.DiskHeader *header;
        *(int *)((nint)c + 36) = custom;
        int headerOffset = *(int *)((nint)c + 56);
        header = (CdxTag.DiskHeader *)mc((q *)((nint)c + 4)).readpUpdate(headerOffset);
        if (custom != 0)
        {
          *(sbyte *)((nint)header + 14) = (sbyte) (*(sbyte *)((nint)header + 14) | 4);
        }
        else
        {
          *(sbyte *)((nint)header + 14) = (sbyte) (*(sbyte *)((nint)header + 14) & -5);
        }
      }

      /// <summary>
      /// Sets up the key writer. +0 holds the tag, +4 the key length, +8 the buffer, +12 the bytes
      /// used, +16 the capacity, and +20 the offset of the last key written, where -1 means none.
      /// </summary>
      internal static
      unsafe
      void
      uq(OrderOutput *c, CdxTag *orderp, int keyLenTotal)
      {
        *(int *)c = (int) orderp;
        *(int *)((nint)c + 4) = keyLenTotal;
        *(int *)((nint)c + 12) = 0;
        // The capacity is 2048 rounded down to a whole number of keys, so appends land exactly on
        // it. Example: key length 12 gives 170 keys, which is 2040 bytes. keyLenTotal must be
        // nonzero.
        uint bufferSize = (uint) (2048 / keyLenTotal * keyLenTotal);
        *(int *)((nint)c + 16) = (int) bufferSize;
        *(int *)((nint)c + 8) = (int) Helpers.AllocNative(bufferSize);
        *(int *)((nint)c + 20) = -1;
      }

      /// <summary>
      /// Final flush: passes the bytes still buffered to qe, then frees the buffer. c must not be
      /// used for further keys afterwards.
      /// </summary>
      internal static
      unsafe
      void
      ur(OrderOutput *c)
      {
        qe((CdxTag *)*(int *)c, (void *)*(int *)((nint)c + 8), (uint) (*(int *)((nint)c + 12)));
        *(int *)((nint)c + 12) = 0;
        Helpers.FreeNative((void *)*(int *)((nint)c + 8));
      }

      /// <summary>
      /// Appends one key at the used offset. Once used reaches capacity, the whole buffer goes to
      /// qe and used drops back to 0.
      /// </summary>
      internal static
      unsafe
      void
      us(OrderOutput *c, void *keyp)
      {
        uint keyLen = (uint) (*(int *)((nint)c + 4));
        byte *to = (byte *)(*(int *)((nint)c + 12) + *(int *)((nint)c + 8));
        byte *from = (byte *)keyp;
        for (uint i = 0; i < keyLen; i++)
        {
          to[i] = from[i];
        }
        *(int *)((nint)c + 12) = *(int *)((nint)c + 12) + *(int *)((nint)c + 4);
        uint used = (uint) (*(int *)((nint)c + 12));
        // Because capacity is a multiple of the key length, the used count hits it exactly.
        // Example: with length 12 and capacity 2040, the 170th key triggers the flush.
        if (used < (uint) (*(int *)((nint)c + 16))) return;
        qe((CdxTag *)*(int *)c, (void *)*(int *)((nint)c + 8), used);
        *(int *)((nint)c + 12) = 0;
      }

      /// <summary>
      /// Appends the key unless its bytes after the first four equal those of the last key appended
      /// through this method.
      /// </summary>
      internal static
      unsafe
      void
      ut(OrderOutput *c, void *keyp)
      {
        uint lastOffset = (uint) (*(int *)((nint)c + 20));
        if (lastOffset != uint.MaxValue)
        {
          // The first four bytes of each key are left out of the comparison. Example: with key
          // length 12, only bytes 4 to 11 are compared.
          uint compareLen = (uint) (*(int *)((nint)c + 4) - 4);
          byte *current = (byte *)((nint)keyp + 4);
          byte *previous = (byte *)((nint)(int)lastOffset + *(int *)((nint)c + 8) + 4);
          bool same = true;
          for (uint i = 0; i < compareLen; i++)
          {
            if (previous[i] != current[i])
            {
              same = false;
              break;
            }
          }
          if (same) return;
        }
        *(int *)((nint)c + 20) = *(int *)((nint)c + 12);
        us(c, keyp);
      }

      /// <summary>
      /// Passes the buffered bytes to qe and resets the count but keeps the buffer, unlike ur.
      /// </summary>
      internal static
      unsafe
      void
      uu(OrderOutput *c)
      {
        qe((CdxTag *)*(int *)c, (void *)*(int *)((nint)c + 8), (uint) (*(int *)((nint)c + 12)));
        *(int *)((nint)c + 12) = 0;
      }

      /// <summary>
      /// Callback adapter that treats thisp as an OrderOutput and appends every key. Returns true
      /// in every case.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      internal static
      unsafe
      bool
      uv(void *thisp, byte *keyp)
      {
        OrderOutput *output = (OrderOutput *) thisp;
        us(output, (void *)keyp);
        return true;
      }

      /// <summary>
      /// Like uv, but goes through the duplicate-skipping append of ut.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      internal static
      unsafe
      bool
      uw(void *thisp, byte *keyp)
      {
        OrderOutput *output = (OrderOutput *) thisp;
        ut(output, (void *)keyp);
        return true;
      }

      /// <summary>
      /// Frees the handle embedded at offset 46 of the Sort record.
      /// </summary>
      internal static
      unsafe
      void
      uz(Sort *c)
      {
        vf((h *)((nint)c + 46));
      }

    [SecuritySafeCritical]
      internal static
      unsafe
      TableIndex
      va(w *c)
      {
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        return (TableIndex) handle.Target;
      }

      /// <summary>
      /// Picks a record-number source by funp. Value 0 takes the next entry from the TableIndex
      /// held in the handle at +44. Values 1 to 3 go to zo, zn and zp. Any other value returns 0.
      /// </summary>
      internal static
      unsafe
      int
      vb(RecnoGet *c, RecnoGetFunc funp)
      {
        switch ((int) funp)
        {
          case 0:
                  return va((w *)((nint)c + 44)).getNext();

          case 1:
                  return zo(c);

          case 2:
                  return zn(c);

          case 3:
                  return zp(c);

          default:
                  return 0;
        }
      }

    /// <summary>
    /// Same allocate-with-null-target pattern as um, applied to a g record.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      g *
      vc(g *c)
      {
        IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
        *(int *)c = (int) handlePtr.ToPointer();
        return c;
      }

    [SecurityCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      void
      vd(g *c)
      {
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        handle.Free();
        *(int *)c = 0;
      }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      h *
      ve(h *c)
      {
        IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
        *(int *)c = (int) handlePtr.ToPointer();
        return c;
      }

    /// <summary>
    /// Frees the handle in an h record and zeroes its slot. uz calls this for the handle inside a
    /// Sort.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
      internal static
      unsafe
      void
      vf(h *c)
      {
        IntPtr handlePtr = new IntPtr(*(int *)c);
        GCHandle handle = (GCHandle) handlePtr;
        handle.Free();
        *(int *)c = 0;
      }

      /// <summary>
      /// Evaluates key slot 0 or 1. Key buffers are at +96 and +100, and the per-slot flags are at
      /// +104 and +108. Returns 1 and fills the slot's buffer when the slot passes, else 0.
      /// </summary>
      internal static
      unsafe
      int
      vh(Order *c, int slot)
      {
        *(int *)((nint)c + 128) = 0;
        *(int *)(slot * 4 + (nint)c + 104) = 0;
        // While the field at +36 is nonzero, the slot flag stays 0 and no key is evaluated.
        if (*(int *)((nint)c + 36) == 0)
        {
          Order *condition = (Order *)((nint)c + 120);
          int passed;
          // A condition block whose codeblock handle is empty counts as passed. Otherwise the
          // result of lh decides.
          if ((object)ln((v *)((nint)condition + 4)) == null) passed = 1; else passed = lh((CodeBlock *) condition);
          *(int *)(slot * 4 + (nint)c + 104) = passed;
        }
        int result = 0;
        if (*(int *)(slot * 4 + (nint)c + 104) != 0)
        {
          // The key block at +112 writes the slot's key into its buffer, using the key length at
          // +44.
          li((CodeBlock *)((nint)c + 112), (void *)*(int *)(slot * 4 + (nint)c + 96), *(int *)((nint)c + 44));
          result = 1;
        }
        return result;
      }

      internal static
      unsafe
      int
      vi(Order *thisp)
      {
        return vh(thisp, 0);
      }

      internal static
      unsafe
      int
      vj(Order *c)
      {
        return vh(c, 0);
      }

      internal static
      unsafe
      int
      vk(Order *thisp)
      {
        return vl(thisp);
      }

      /// <summary>
      /// Evaluates slot 1 and compares it with slot 0, which was filled earlier through vh(c, 0).
      /// Returns 1 when exactly one slot passed, or when both passed with different keys.
      /// </summary>
      internal static
      unsafe
      int
      vl(Order *c)
      {
        vh(c, 1);
        int *firstSlot = (int *)((nint)c + 104);
        int *secondSlot = (int *)((nint)c + 108);
        if (*firstSlot != 0)
        {
          if (*secondSlot == 0) return 1;
          uint keyLen = (uint) (*(int *)((nint)c + 44));
          byte *firstKey = (byte *)*(int *)((nint)c + 96);
          byte *secondKey = (byte *)*(int *)((nint)c + 100);
          // A byte-wise comparison over the full key length. Example: "ABCD" against "ABCE"
          // differs at byte 3 and returns 1.
          for (uint i = 0; i < keyLen; i++)
          {
            if (firstKey[i] != secondKey[i]) return 1;
          }
        }
        else if (*secondSlot != 0)
        {
          return 1;
        }
        *secondSlot = 0;
        *firstSlot = 0;
        return 0;
      }

      internal static
      unsafe
      void *
      vm(Order *thisp, int recno)
      {
        return vn(thisp, recno);
      }

      /// <summary>
      /// If slot 0 passed, marks the order as changed at +128 and passes the slot-0 key and recno
      /// to ms. It then resets +160 and +164 to the constant that wd also uses. Returns null in
      /// every case.
      /// </summary>
      internal static
      unsafe
      void *
      vn(Order *c, int recno)
      {
        if (*(int *)((nint)c + 104) != 0)
        {
          *(int *)((nint)c + 128) = 1;
          ms((CdxTag *)c, (void *)*(int *)((nint)c + 96), recno);
          *(int *)((nint)c + 160) = -1073741824;
          *(int *)((nint)c + 164) = -1073741824;
        }
        return null;
      }

      internal static
      unsafe
      void *
      vo(Order *thisp, int recno)
      {
        return vp(thisp, recno);
      }

      /// <summary>
      /// Handles slot 0 through mx and then slot 1 through ms, both with recno. The fields at +160
      /// and +164 are reset only if either slot acted.
      /// </summary>
      internal static
      unsafe
      void *
      vp(Order *c, int recno)
      {
        if (*(int *)((nint)c + 104) != 0)
        {
          *(int *)((nint)c + 128) = 1;
          // When mx returns nonzero and both +24 and +28 are zero, lb is raised with 1201 and code
          // 32.
          if (mx((CdxTag *)c, (void *)*(int *)((nint)c + 96), recno) != 0 && *(int *)((nint)c + 24) == 0 && *(int *)((nint)c + 28) == 0)
          {
            lb((Btree *)c, 1201, (GenCodes) 32);
          }
        }
        if (*(int *)((nint)c + 108) != 0)
        {
          *(int *)((nint)c + 128) = 1;
          ms((CdxTag *)c, (void *)*(int *)((nint)c + 100), recno);
        }
        if (*(int *)((nint)c + 128) != 0)
        {
          *(int *)((nint)c + 160) = -1073741824;
          *(int *)((nint)c + 164) = -1073741824;
        }
        return null;
      }

      internal static
      unsafe
      int
      vq(Order *c)
      {
        // The work area comes from the key block at +112 and must be a Table. Otherwise the
        // as-cast yields null and the recno call throws.
        WorkArea workArea = lo((u *)((nint)c + 112));
        return vq(c, ((object)workArea as Table).recno());
      }

      /// <summary>
      /// Adds count to +160 and lets mu move by count. Stores the result at +168 and returns it.
      /// </summary>
      internal static
      unsafe
      int
      vr(Order *c, int count)
      {
        *(int *)((nint)c + 160) = *(int *)((nint)c + 160) + count;
        int moved = mu((CdxTag *)c, count);
        int result;
        // When a scope is set (+132) and vy reports nonzero, the move counts as 0 instead of what
        // mu returned.
        if (*(int *)((nint)c + 132) != 0 && vy(c) != 0) result = 0; else result = moved;
        *(int *)((nint)c + 168) = result;
        return result;
      }

      /// <summary>
      /// Scopes are 12-byte entries at +136. The index is (direction at +32 + scopeNum) &amp; 1.
      /// Example: direction 1 with scopeNum 0 selects entry 1 at +148, so a direction of 1 swaps
      /// the two entries.
      /// </summary>
      internal static
      unsafe
      Order.Scope *
      vv(Order *c, Order.ScopeSpec scopeNum)
      {
        return (Order.Scope *)((nint)c + (*(int *)((nint)c + 32) + (int) scopeNum & 1) * 12 + 136);
      }

      /// <summary>
      /// Unlike vv, this indexes scopes by scopeNum alone. Entry +0 is a pointer, +4 the kind and
      /// +8 the length.
      /// </summary>
      internal static
      unsafe
      void *
      vw(Order *c, Order.ScopeSpec scopeNum, void *buf, int *len)
      {
        Order.Scope *scope = (Order.Scope *)((nint)c + (int) scopeNum * 12 + 136);
        *len = *(int *)((nint)scope + 8);
        int kind = *(int *)((nint)scope + 4);
        // Kind 0 returns null, but *len has already been set from the entry. Kind 99998 treats +0
        // as a CodeBlock, evaluates it into buf and sets *len from the result. Any other kind
        // returns the stored pointer.
        if (kind == 0) return null;
        if (kind != 99998) return (void *)*(int *)scope;
        int keyLen = *(int *)((nint)c + 44);
        *len = li((CodeBlock *)*(int *)scope, buf, keyLen);
        return buf;
      }

      /// <summary>
      /// Copies the descriptor's key block (+20) and condition block (+28) into the order's +112
      /// and +120 handles, then passes the descriptor's +4, +8 and +16 fields to vz.
      /// </summary>
      internal static
      unsafe
      int
      wa(Order *c, NewOrderDesc *descp)
      {
        wb((CodeBlock *)((nint)c + 112), (CodeBlock *)((nint)descp + 20));
        wb((CodeBlock *)((nint)c + 120), (CodeBlock *)((nint)descp + 28));
        int result = vz(c, *(int *)((nint)descp + 4), *(int *)((nint)descp + 8), (int *)((nint)descp + 16));
        return result;
      }

      /// <summary>
      /// Sets the targets of the two handles already allocated in c, taking the work area and
      /// codeblock from A_0. No handle is created here.
      /// </summary>
      internal static
      unsafe
      CodeBlock *
      wb(CodeBlock *c, CodeBlock *A_0)
      {
        WorkArea workArea = lo((u *)A_0);
        GCHandle areaHandle = (GCHandle) new IntPtr(*(int *)c);
        areaHandle.Target = workArea;
        ICodeblock block = ln((v *)((nint)A_0 + 4));
        GCHandle blockHandle = (GCHandle) new IntPtr(*(int *)((nint)c + 4));
        blockHandle.Target = block;
        return c;
      }

      /// <summary>
      /// Releases the condition and key blocks and frees both key buffers, then clears both scopes.
      /// </summary>
      internal static
      unsafe
      void
      wc(Order *c)
      {
        lf((CodeBlock *)((nint)c + 120));
        lf((CodeBlock *)((nint)c + 112));
        int *keyBuffer = (int *)((nint)c + 96);
        uint remaining = 2u;
        do
        {
          Helpers.FreeNative((void *)*keyBuffer);
          keyBuffer = keyBuffer + 1;
          remaining--;
        }  while (remaining != 0);
        // Clearing scopeNum 0 and 1 through wd covers both entries whatever the direction, since
        // (d+0)&1 and (d+1)&1 always differ.
        wd(c, (Order.ScopeSpec) 0);
        wd(c, (Order.ScopeSpec) 1);
      }

      /// <summary>
      /// Frees a scope's data, releasing its CodeBlock first when the kind is 99998, and sets the
      /// kind to 0. The entry is chosen by direction, as in vv.
      /// </summary>
      internal static
      unsafe
      void
      wd(Order *c, Order.ScopeSpec scopeNum)
      {
        Order.Scope *scope = (Order.Scope *)((nint)c + (*(int *)((nint)c + 32) + (int) scopeNum & 1) * 12 + 136);
        int kind = *(int *)((nint)scope + 4);
        if (kind != 0)
        {
          if (kind == 99998)
          {
            lf((CodeBlock *)*(int *)scope);
          }
          Helpers.FreeNative((void *)*(int *)scope);
          *(int *)((nint)scope + 4) = 0;
        }
        *(int *)((nint)c + 132) = *(int *)((nint)c + 152) | *(int *)((nint)c + 140);
        *(int *)((nint)c + 160) = -1073741824;
        *(int *)((nint)c + 164) = -1073741824;
      }

      /// <summary>
      /// Runs we with the direction at +32 flipped (0 becomes 1, 1 becomes 0) and then restores it.
      /// Finally copies +164 into +160.
      /// </summary>
      internal static
      unsafe
      int
      wf(Order *c)
      {
        int direction = *(int *)((nint)c + 32);
        *(int *)((nint)c + 32) = 1 - direction;
        int result = we(c);
        *(int *)((nint)c + 32) = direction;
        *(int *)((nint)c + 160) = *(int *)((nint)c + 164);
        return result;
      }

      internal static
      unsafe
      void
      wh(sbyte *text)
      {
        // Saves the current fx (read through ya) into fh. The text argument is not read.
        fh = ya();
      }

      internal static
      void
      wi()
      {
        fc = 0;
      }

      internal static
      void
      wr()
      {
        eh = 0;
      }

      internal static
      void
      ws()
      {
        ef = 0;
      }

      internal static
      void
      wt()
      {
        ec = 0;
      }

      internal static
      void
      wu()
      {
        // This state resets to -1, while the other resetters above use 0.
        ea = -1;
      }

      /// <summary>
      /// Copies src to dest and replaces each single quote (39) with the seven characters '+[']+'.
      /// Returns the length written, without the terminator.
      /// </summary>
      internal static
      unsafe
      int
      ww(sbyte *src, sbyte *dest)
      {
        int c = 0;
        sbyte first = *src;
        *dest = first;
        if (first == 0) return c;
        sbyte *e = src;
        sbyte f;
        do
        {
          // The check runs on the byte just written to dest. Example: a'b becomes a'+[']+'b and
          // returns 9. dest needs room for six extra bytes per quote.
          if (*(sbyte *)((nint)dest + (nint)c) == 39)
          {
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 43;
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 91;
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 39;
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 93;
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 43;
            c = c + 1;
            *(sbyte *)((nint)dest + (nint)c) = 39;
          }
          c = c + 1;
          e = e + 1;
          f = *e;
          *(sbyte *)((nint)dest + (nint)c) = f;
        }  while (f != 0);
        return c;
      }

      /// <summary>
      /// Maps a ValType to a literal token: 3 to 266, 9 or 14 to 262, 16 to 264, 18 to 263,
      /// anything else to 260.
      /// </summary>
      internal static
      int
      wy(ValType valType)
      {
        switch ((int) valType)
        {
          case 3:
                  return 266;

          case 9:
          case 14:
                  return 262;

          case 16:
                  return 264;

          case 18:
                  return 263;

          default:
          break;
        }
        return 260;
      }

      /// <summary>
      /// Reverse mapping: 262 to 14, 264 to 16, 266 to 3, every other token to 18. So wz(wy(9))
      /// gives 14, and token 260 maps to 18.
      /// </summary>
      internal static
      ValType
      wz(int tokenType)
      {
        switch (tokenType)
        {
          case 262:
                  return (ValType) 14;

          case 264:
                  return (ValType) 16;

          default:
          break;
        }
        int c;
        if (tokenType == 266) c = 3; else c = 18;
        return (ValType) c;
      }

      /// <summary>
      /// Walks to the last sibling in thisp's chain and links nextp after it.
      /// </summary>
      internal static
      unsafe
      void
      xc(ParseTree *thisp, ParseTree *nextp)
      {
        ParseTree *next = (ParseTree *)*(int *)((nint)thisp + 12);
        while (next != null)
        {
          thisp = next;
          next = (ParseTree *)*(int *)((nint)thisp + 12);
        }
        *(int *)((nint)thisp + 12) = (int) nextp;
      }

      /// <summary>
      /// Appends childp as the last child of thisp. Its own sibling link is cleared first, so any
      /// nodes that followed it are not carried along.
      /// </summary>
      internal static
      unsafe
      void
      xd(ParseTree *thisp, ParseTree *childp)
      {
        *(int *)((nint)childp + 12) = 0;
        ParseTree *last = (ParseTree *)*(int *)((nint)thisp + 8);
        if (last == null)
        {
          *(int *)((nint)thisp + 8) = (int) childp;
          return;
        }
        ParseTree *next = (ParseTree *)*(int *)((nint)last + 12);
        while (next != null)
        {
          last = next;
          next = (ParseTree *)*(int *)((nint)last + 12);
        }
        *(int *)((nint)last + 12) = (int) childp;
      }

      /// <summary>
      /// Puts newChildp where oldChildp was among thisp's children, and newChildp takes over
      /// oldChildp's sibling link. oldChildp must be in the list, since the search stops only when
      /// it is found.
      /// </summary>
      internal static
      unsafe
      void
      xe(ParseTree *thisp, ParseTree *oldChildp, ParseTree *newChildp)
      {
        if (oldChildp == newChildp) return;
        ParseTree *first = (ParseTree *)*(int *)((nint)thisp + 8);
        if (first == oldChildp)
        {
          *(int *)((nint)thisp + 8) = (int) newChildp;
        }
        else
        {
          ParseTree *previous = first;
          ParseTree *next = (ParseTree *)*(int *)((nint)previous + 12);
          while (next != oldChildp)
          {
            previous = next;
            next = (ParseTree *)*(int *)((nint)previous + 12);
          }
          *(int *)((nint)previous + 12) = (int) newChildp;
        }
        *(int *)((nint)newChildp + 12) = *(int *)((nint)oldChildp + 12);
      }

      internal static
      unsafe
      ParseTree *
      xi()
      {
        // Nodes are 20 bytes, which covers the fields up to the value pointer at +16.
        ParseTree *node = (ParseTree *)xg(20u);
        return node;
      }

      internal static
      unsafe
      sbyte *
      xj(sbyte *str)
      {
        sbyte *end = str;
        sbyte ch;
        do
        {
          ch = *end;
          end++;
        }  while (ch != 0);
        // The size passed to xh includes the terminator, so the copy is NUL-terminated.
        sbyte *copy = (sbyte *)xh((void *)str, (uint) (int)((nint)end - (nint)str));
        return copy;
      }

      /// <summary>
      /// Copies a value, taking its size from abb for the ValType that wz gives the token.
      /// </summary>
      internal static
      unsafe
      ValU *
      xk(ValU *ptr, int tokenType)
      {
        ValType valType = wz(tokenType);
        int size = abb(ptr, valType);
        ValU *copy = (ValU *)xh((void *)ptr, (uint) size);
        return copy;
      }

      /// <summary>
      /// Builds a leaf node: the token at +4, the node type from xw at +0, and at +16 a copy of the
      /// value sized by its ValType.
      /// </summary>
      internal static
      unsafe
      ParseTree *
      xl(ValU *valp, int tokenType)
      {
        ParseTree *node = (ParseTree *)xg(20u);
        *(int *)((nint)node + 4) = tokenType;
        *(int *)node = xw(tokenType);
        ValType valType = wz(tokenType);
        int size = abb(valp, valType);
        *(int *)((nint)node + 16) = (int) xh((void *)valp, (uint) size);
        return node;
      }

      internal static
      unsafe
      ParseTree *
      xn(sbyte *str)
      {
        // Token 263 maps to ValType 18 through wz.
        ParseTree *node = xl((ValU *)str, 263);
        return node;
      }

      /// <summary>
      /// For tokens 282 and 265, runs xb when xr returns nonzero and does not descend further.
      /// Every other node is walked through its children. Returns 0 in every case.
      /// </summary>
      internal static
      unsafe
      int
      xs(ParseTree *thisp)
      {
        int tokenType = *(int *)((nint)thisp + 4);
        switch (tokenType)
        {
          case 282:
          case 265:
                  if (xr(thisp) != 0) xb(thisp);
                  return 0;

          default:
          break;
        }
        ParseTree *child = (ParseTree *)*(int *)((nint)thisp + 8);
        while (child != null)
        {
          xs(child);
          child = (ParseTree *)*(int *)((nint)child + 12);
        }
        return 0;
      }

      /// <summary>
      /// Token 267 and tokens 272 to 277 share node type 278. Every other token is its own node
      /// type. Example: 273 gives 278, and 271 gives 271.
      /// </summary>
      internal static
      int
      xw(int tokenType)
      {
        if (tokenType != 267)
        {
          if ((tokenType <= 271) || (tokenType > 277)) return tokenType;
        }
        return 278;
      }

      internal static
      unsafe
      int
      xy(sbyte *@string)
      {
        sbyte *end = @string;
        sbyte ch;
        do
        {
          ch = *end;
          end++;
        }  while (ch != 0);
        // end - @string - 1 is the string length without its terminator. Lengths of 4091 are
        // accepted and 4092 or more return 1 without changing any state.
        if ((uint) ((end - @string) - 1) > 4091u) return 1;
        // Keeps a copy of the input in fz, passes it to xx, then zeroes fy and fx. Returns 0.
        fz = xj(@string);
        xx(fz);
        fy = 0;
        fx = 0;
        return 0;
      }

      internal static
      unsafe
      int
      xz(sbyte *@string, int firstTokenType)
      {
        // fw is set before xy runs, so xx already sees the new value.
        fw = firstTokenType;
        int result = xy(@string);
        return result;
      }

      internal static
      int
      ya()
      {
        return fx;
      }

      internal static
      void
      yb(int flag)
      {
        fv = flag;
      }

      /// <summary>
      /// Returns 279 without reading any of its arguments.
      /// </summary>
      internal static
      unsafe
      int
      ye(sbyte *input, sbyte *output, int *length)
      {
        return 279;
      }
  }
