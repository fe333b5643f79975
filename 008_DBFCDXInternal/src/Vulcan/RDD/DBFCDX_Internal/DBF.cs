/*
 * Wraps DBF in three abstract layers that expose its work-area operations under lowercase names,
 * returning ints or one-byte bools. Self turns each boolean base result into 0 for success and 1
 * for failure. WorkArea and Table hide several of those wrappers with versions that use other
 * conventions, such as 1 for success or a plain bool, so the meaning of a result depends on the
 * static type the call goes through. WorkArea adds direct access to field metadata and status
 * flags. Table adds record navigation, filter testing and record offsets computed from the header
 * length and record size.
 */
using System;
using System.Runtime.InteropServices;
using Vulcan.Runtime;
using Vulcan.RDD;

namespace Vulcan.RDD.DBFCDX_Internal
{
    /// <summary>
    /// Each int wrapper in this class returns 0 when the DBF call succeeds and 1 when it fails.
    /// </summary>
    public abstract class Self : DBF
    {
        public new void d()
        {
            Close();
        }

        public int addField(DBFFIELD infop)
        {
            int num;
            if (!this.AddField(ref infop))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int clearRel()
        {
            int num;
            if (!this.ClearRel())
                num = 1;
            else
                num = 0;
            return num;
        }

        unsafe public int compile( sbyte *expr )
        {
            int num;
            if (!this.Compile(new string(expr)))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int evalBlock(Vulcan.Runtime.ICodeblock blockp)
        {
            int num;
            if (!this.EvalBlock(blockp))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int error(Vulcan.Runtime.ErrorInfo errorp)
        {
            int num;
            if (!this.Error(errorp, false))
                num = 1;
            else
                num = 0;
            return num;
        }

        /// <summary>
        /// fNum is zero-based here, since FieldName receives fNum + 1. The name is written into the
        /// buffer using the work area's encoding and then null-terminated at its length, so the
        /// buffer needs one byte more than the name. Always returns 0.
        /// </summary>
        unsafe public int fieldName(int fNum, sbyte * name)
        {
            int num;
            string tmp = null;
            FieldName((uint)fNum + 1, ref tmp);
            num = (int)tmp.Length;
            
            Module1.jf(tmp, name, (uint)num, m_encoding);

            name[num] = (sbyte)0;
            
            return 0;
        }

        public int forceRel()
        {
            int num;
            if (!this.ForceRel())
                num = 1;
            else
                num = 0;
            return num;
        }

        public int goCold()
        {
            int num;
            if (!this.GoCold())
                num = 1;
            else
                num = 0;
            return num;
        }

        public int goHot()
        {
            int num;
            if (!this.GoHot())
                num = 1;
            else
                num = 0;
            return num;
        }

        /// <summary>
        /// The int record number is cast to uint, and the result of GoTo is dropped.
        /// </summary>
        public void goTo(int recno)
        {
            GoTo((uint)recno);
        }

        public int goTop()
        {
            int num;
            if (!this.GoTop())
                num = 1;
            else
                num = 0;
            return num;
        }

        /// <summary>
        /// Same as error, but passes true as the second argument to Error.
        /// </summary>
        public int raiseError(Vulcan.Runtime.ErrorInfo infop)
        {
            int num;
            if (!this.Error(infop, true))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int relEval(DBRELINFO el)
        {
            int num;
            if (!this.RelEval(el))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int setFieldExtent(uint fCount)
        {
            int num;
            if (!this.SetFieldExtent(fCount))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int skipFilter(int dir)
        {
            int num;
            if (!this.SkipFilter(dir))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int skipRaw(int count)
        {
            int num;
            if (!this.SkipRaw(count))
                num = 1;
            else
                num = 0;
            return num;
        }

        public int syncChildren()
        {
            int num;
            if (!this.SyncChildren())
                num = 1;
            else
                num = 0;
            return num;
        }

        public int unlock(int recno)
        {
            int num;
            if (!this.Unlock(recno))
                num = 1;
            else
                num = 0;
            return num;
        }

    }

    public abstract class WorkArea : Self
    {
        /// <summary>
        /// Does no work and reports 0.
        /// </summary>
        public int cNew()
        {
   	        return 0;
        }

        /// <summary>
        /// Returns 1 when Open succeeds.
        /// </summary>
        public int cOpen(DBOPENINFO descp)
        {
            return this.Open(descp) ? 1 : 0;
        }

        public new void d()
        {
            base.Close();
        }

        /// <summary>
        /// Hides Self.addField with the opposite result: 1 on success and 0 on failure.
        /// </summary>
        public new int addField(DBFFIELD infop)
        {
            var res = base.AddField(ref infop) ? 1 : 0;
            return (res);
        }

        /// <summary>
        /// Returns 1 on success.
        /// </summary>
        public int clearFilter()
        {
            return this.ClearFilter() ? 1 : 0;
        }

        public int fieldCount()
        {
            return (int)this.m_uiFieldCount;
        }

        /// <summary>
        /// fNum indexes m_fields directly, whereas fieldName adds 1 before calling FieldName.
        /// </summary>
        public uint fieldDec(int fNum)
        {
            return this.m_fields[fNum].fieldDecimals;
        }

        public uint fieldLen(int fNum)
        {
            return this.m_fields[fNum].fieldLength;
        }

        public object resultp()
        {
            return this.m_valResult;
        }

        /// <summary>
        /// Any nonzero argument sets the flag and 0 clears it; setBottom, setEof, setFound and
        /// setTop work the same way.
        /// </summary>
        public void setBof(int bof)
        {
            int num;
            if (bof == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fBof = (uint)num2 != 0U;
        }

        public void setBottom(int bottom)
        {
            int num;
            if (bottom == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fBottom = (uint)num2 != 0U;
        }

        public void setEof(int eof)
        {
            int num;
            if (eof == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fEof = (uint)num2 != 0U;
        }

        /// <summary>
        /// Returns 1 on success, the reverse of the Self version it hides.
        /// </summary>
        public new int setFieldExtent(uint numFields)
        {
            return this.SetFieldExtent(numFields) ? 1 : 0;
        }

        public void setFound(int found)
        {
            int num;
            if (found == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fFound = (uint)num2 != 0U;
        }

        public void setTop(int top)
        {
            int num;
            if (top == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fTop = (uint)num2 != 0U;
        }

        public int skip(int count)
        {
            return this.Skip(count) ? 1 : 0;
        }

        public new int skipFilter(int dir)
        {
            return this.SkipFilter(dir) ? 1 : 0;
        }

         public System.Text.Encoding GetEncoding()
        {
            return (m_encoding);                      
        }
        /// <summary>
        /// U1 marshals the bool as a single byte for unmanaged callers; the same attribute is used
        /// on the bool members of Table.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetAnsi()
        {
            bool res = this.m_fAnsi;
            return res;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetRT_Ansi()
        {
            bool res = RDDBase.RT_Ansi;
            return res;
        }
        static public WorkArea curp()
        {
            
            return RDDBase.CurrentWorkarea;
        }




    }

    public abstract class Table : WorkArea
    {
        public enum unnamed2 : int
        {
            AliasLenMax = 10
        }
        public enum Signature
        {
            NoMemo = 3,
            DBTMemo = 131,
            FPTMemo = 245
        }
        


        public new void d()
        {
            base.Close();
        }

        /// <summary>
        /// When the runtime AutoShare setting is 2, fShared is forced to false whatever the caller
        /// asked for. Returns 1 on failure and 0 on success, the reverse of WorkArea.cOpen.
        /// </summary>
        public new int cOpen(DBOPENINFO descp)
        {
            {
                if (this.RT_AutoShare == 2u)
                {
                    descp.fShared = false;
                }
                
            }

            return !this.Open(descp) ? 1 : 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool appended()
        {
            return this.m_fNewRecord;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool bof()
        {
            return this.m_fBof;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool changed()
        {
            return this.HotBuffer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool commit()
        {
            return this.Flush();
        }

        /// <summary>
        /// Deleted fills res through a ref parameter; res stays false if the call leaves it
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool deleted()
        {
            bool res = false; 
            this.Deleted(ref res);
            return res;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool eof()
        {
            return this.m_fEof;
        }

        public uint fieldOfs(int fNum)
        {
            return this.m_fieldOffsets[fNum];
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool forceRel()
        {
            return this.ForceRel();
        }

        /// <summary>
        /// Starts a sequential scan. It moves to record 1, then sets m_lRecno to 0 so the first
        /// getNext computes record 1 again. Always returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool getNextC()
        {
            goTo(1);
            m_lRecno = 0;
            return (true);
        }

        public void getNextD()
        {
        }

        /// <summary>
        /// Moves to the record after m_lRecno and returns its number. Returns 0 once that number
        /// exceeds m_lRecCount; for example, recno 4 with m_lRecCount 3 gives 0.
        /// </summary>
        public int getNext()
        {
            int recno = (int)m_lRecno + 1;
            goTo(recno);
            int res = recno > (int)m_lRecCount ? 0 : recno;

            return res;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool goTo(int recno)
        {
            return this.GoTo((uint)recno);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool goBottom()
        {
            var res = this.GoBottom();
            return res;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool goCold()
        {
            return this.GoCold();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool goHot()
        {
            return this.GoHot();
        }

        public int headerLen()
        {
            return (int)this.m_uiDataOffs;
        }

        /// <summary>
        /// Rejects deleted records while the runtime deleted setting is on. If a filter codeblock
        /// is set, it is evaluated and its result read from m_valResult; Convert.ToBoolean turns a
        /// null result into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool meetsFilter()
        {
            if ((RT_Deleted) && (this.deleted()))
                return (false);
            if (this.filter() != null)
            {
                this.EvalBlock(filter());
                if (!Convert.ToBoolean(this.resultp()))
                {
                    return false;
                }
            }
            return (true);
        }

        public new string name()
        {
            return this.m_fileName;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool pack()
        {
            return this.Pack();
        }

        public DBRELINFO pendingRel()
        {
            return this.m_lpdbriPending;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool readOnly()
        {
            return this.m_fReadOnly;
        }

        /// <summary>
        /// Reccount fills the count through a ref parameter, and the uint is then cast to int.
        /// </summary>
        public int recCount()
        {
            uint t = 0;
            base.Reccount(ref t);
            return ((int)t);
        }

        public uint recLen()
        {
            return (this.m_uiRecSize);
        }

        public int recno()
        {
            return ((int)this.m_lRecno);
        }

        /// <summary>
        /// Record numbers are one-based: offset = header length + record length × (recno − 1). For
        /// example, header 322, record length 50 and recno 3 give 322 + 100 = 422.
        /// </summary>
        public int recOfs(int recno)
        {
            uint ofs = this.recLen() * (uint)(recno - 1);
            return (int)(this.headerLen() + ofs);
        }

        public byte[] recp()
        {
            return this.m_lpbBuffer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool recpValid()
        {
            return this.m_fBuffValid;
        }

        public void setPendingRel(DBRELINFO rel)
        {
        	this.m_lpdbriPending= rel;
        }

        public void setStructural([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            this.m_header.ProdIndex = flag;
        }

        public void shared([MarshalAs(UnmanagedType.U1)] bool pShared)
        {
            this.m_fShared = pShared;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool shared()
        {
            return this.m_fShared;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool skip(int count)
        {
            return this.Skip(count);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public new bool skipRaw(int count)
        {
            return this.SkipRaw(count);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool structural()
        {
            return this.m_header.ProdIndex;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool zap()
        {
            return this.Zap();
        }

        /// <summary>
        /// These static methods report runtime settings as 1 or 0.
        /// </summary>
        static public int deletedFlag()
        {
            return RT_Deleted ? 1 : 0;
        }

        static public int exact()
        {
            return RT_Exact ? 1 : 0;
        }

        /// <summary>
        /// meetsFilter treats a null codeblock as no filter.
        /// </summary>
        private Vulcan.Runtime.ICodeblock filter()
        {
            return m_dbfi.itmCobExpr;
        }

        /// <summary>
        /// These protected re-declarations read and write the same fields as the public WorkArea
        /// members they hide.
        /// </summary>
        protected new object resultp()
        {
            return this.m_valResult;
        }

        protected new void setFound(int found)
        {
            int num;
            if (found == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fFound = (uint)num2 != 0U;
        }

        protected new void setBof(int bof)
        {
            int num;
            if (bof == 0)
                num = 0;
            else
                num = 1;
            int num2 = num;
            this.m_fBof = (uint)num2 != 0U;
        }
    }
}
