using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using Vulcan.Runtime;


namespace Vulcan.RDD
{
	public abstract class RDDBase : IDisposable
	{
        //Constants
		protected const UInt32 CREATE_ALWAYS			= 2;
		protected const UInt32 FILE_ATTRIBUTE_NORMAL		= 128;
		protected const UInt32 FILE_FLAG_RANDOM_ACCESS		= 0x10000000;
		protected const UInt32 FILE_SHARE_READ			= 1;
		protected const UInt32 FILE_SHARE_WRITE			= 2;
		protected const UInt32 FO_COMPAT			= 0x00000000;
		protected const UInt32 FO_DENYNONE			= 0x00000040;
		protected const UInt32 FO_DENYREAD			= 0x00000030;
		protected const UInt32 FO_DENYWRITE			= 0x00000020;
		protected const UInt32 FO_EXCLUSIVE			= 0x00000010;
		protected const UInt32 FXO_WILD				= 0x00010000;
		protected const UInt32 GENERIC_READ			= 0x80000000;
		protected const UInt32 GENERIC_WRITE			= 0x40000000;
		protected const UInt32 MAX_PATH				= 256;
		protected const UInt32 OF_CREATE			= 0x00001000;
		protected const UInt32 OF_READWRITE			= 0x00000002;
		protected const UInt32 OF_SHARE_COMPAT			= 0x00000000;
		protected const UInt32 OF_SHARE_DENY_NONE		= 0x00000040;
		protected const UInt32 OF_SHARE_DENY_READ		= 0x00000030;
		protected const UInt32 OF_SHARE_DENY_WRITE		= 0x00000020;
		protected const UInt32 OF_SHARE_EXCLUSIVE		= 0x00000010;
		protected const UInt32 OF_WRITE				= 0x00000001;
		protected const UInt32 OPEN_EXISTING			= 3;

		protected const Int32 DBFFIELD_SIZE			= 32;
		protected const Int32 DBFFIELD_NAMEOFFSET		= 0;
		protected const Int32 DBFFIELD_NAMELEN			= 10;
		protected const Int32 DBFFIELD_TYPEOFFSET		= 11;
		protected const Int32 DBFFIELD_SIZEOFFSET		= 16;
		protected const Int32 DBFFIELD_DECOFFSET		= 17;

		protected const Int32 DBTF_MATCH			= 0x00000001;
		protected const Int32 DBTF_PUTREC			= 0x00000002;
		protected const Int32 RDD_VERSION			=1;

        //Fields
		static RDDBase[]		workareas;
		static string[]			aliases;
		/// <summary>
		/// The static constructor sizes the workarea and alias arrays from this value once. Every
		/// loop over those arrays is bounded by it, so it must not be raised after the type is
		/// initialised.
		/// </summary>
		public static UInt32	MaxWorkareas = 4096;

		private Boolean			m_voCompatibleMacroSyntax;

		protected Boolean		m_fTop				= false;	// At lower bound
		protected Boolean		m_fBottom			= false;	// At upper bound
		protected Boolean		m_fBof				= false;	// Beginning of file indicator
		protected Boolean		m_fEof				= false;	// End of file indicator
		protected Boolean		m_fFound			= false;	// Search was successful indicator
		protected Boolean		m_fDbt				= false;	// Associated MEMO file is open
		protected Boolean		m_fShared			= false;	// Shared file indicator
		protected Boolean		m_fReadOnly			= false;	// Read only file
		protected Boolean		m_fValid			= false;	// Header or record buffer valid
		protected Boolean		m_fEmpty			= false;	// BOF and EOF are both true
		protected Boolean		m_fDeleted			= false;	// Record is marked for deletion
		protected Boolean		m_fFlock			= false;	// File Is Locked
		protected Boolean		m_fHeaderLock			= false;	// Header movement is locked
		protected Boolean		m_fNewRecord			= false;	// Appended Record, but not yet flushed
		protected Boolean		m_fBuffValid			= false;	// The buffer is loaded with the current record.
		protected Boolean		m_fAnsi				= false;

		protected UInt32		m_uiFieldExtent			= 0;
		protected UInt32		m_uiFieldProps			= 0;
		protected UInt32		m_uiFieldCount			= 0;
		protected DBFFIELD[]		m_fields = null;
		protected UInt32[]		m_fieldOffsets = null;

		/// <summary>
		/// Holds the 1-based area number. EvalBlock and RelEval store it in State.CurrentWorkarea,
		/// and CurrentWorkarea reads that back through AdjustArea, which treats 0 as no area.
		/// </summary>
		protected UInt32		m_uiArea= 0;		// Workarea number this workarea info is from
		protected DBSCOPEINFO	        m_dbsi				= null;
		/// <summary>
		/// One result slot is shared by Compile, EvalBlock and RelEval, so each call overwrites
		/// what the previous one left here.
		/// </summary>
		public    Object		m_valResult			= null;
		protected DBFILTERINFO	        m_dbfi;
		protected DBORDERCONDINFO       m_lpdbOrdCondInfo		= null;
		protected List<DBRELINFO>	m_lpdbRelations = null;

		protected UInt32		m_uiParents			= 0;
		protected UInt32		m_uiDataOffs		 	= 0;
		protected UInt32		m_uiRecSize			= 0;		// Length of a record
		protected UInt32		m_lRecCount			= 0;		// Count of records
		protected UInt32		m_lRecno			= 0;		// Current record number
		
		protected String		m_fileName			= null;
		protected String		m_dbfName			= null;		// Name of DBF file
		protected String		m_memoName			= null;	// Name of DBT file
		protected String		m_alias				= null;

        /// <summary>C++-Dll : Adjusts the number of the work area. Note that 1 is the first workarea.
        ///  Adjust the workarea number down by 1 because Sytarix++ sets this Id starting from 1.</summary>
		public static Boolean AdjustArea(ref UInt32 nArea)
		{
			// Converts the 1-based area to an array index. For example, area 1 becomes index 0 and
			// area 4096 becomes 4095. An area of 0 or above MaxWorkareas leaves nArea unchanged
			// and returns false.
			if (nArea > 0 && nArea <= MaxWorkareas)
			{
				nArea--;
				return true;
			}
			return false;
		}

        /// <summary>C++-Dll : Returns the active RddBase.</summary>
		public static RDDBase CurrentWorkarea
		{
			get
			{
				UInt32	nArea = State.CurrentWorkarea;

				if (AdjustArea(ref nArea))
					return workareas[nArea];
				return null;
			}
		}

        ///<summary>C++-Dll : Place the Rdd/Table into the Workarea list.</summary>
        public static Boolean SetArea(UInt32 uiArea, String Alias, RDDBase db)
        {
            if (AdjustArea(ref uiArea))
            {
                workareas[uiArea] = db;
                if (!String.IsNullOrEmpty(Alias))
                    Alias = Alias.ToUpperInvariant();
                aliases[uiArea] = Alias;
				return true;
            }
            return false;
        }
        ///<summary>C++-Dll : Close all open workareas/tables.</summary>
        public static Boolean CloseAll()
        {
            Boolean fResult = true;
            // Runs under the same lock that CloseArea, FindEmptyArea and GetArea take, so those
            // calls never observe a slot that is half cleared.
            lock (workareas)
            {
                for (UInt32 i = 0; i < MaxWorkareas; i++)
                {
                    if (workareas[i] != null)
                    {
                        fResult = workareas[i].Close() && fResult;
                        workareas[i] = null;
                        aliases[i] = null;
                    }
                }
            }
            return fResult;
        }
        ///<summary>C++-Dll : Closes a open workarea/table.</summary>
        public static Boolean CloseArea(UInt32 nArea)
        {
            Boolean fResult = false;
            if (AdjustArea(ref nArea))
            {
                lock (workareas)
                {
                    if (workareas[nArea] != null)
                    {
                        fResult = workareas[nArea].Close();
                        workareas[nArea] = null;
                        aliases[nArea] = null;
                    }
                }
            }
            return fResult;
        }

		public static UInt32 FindEmptyArea(Boolean bFromStart)
		{
			UInt32 iEmpty;
			Boolean fFoundEmpty = false;

			if (bFromStart == true)
			{
				// Search from start
				lock (workareas)
				{
					for (iEmpty = 0; iEmpty < MaxWorkareas; iEmpty++)
					{
						if (workareas[iEmpty] == null)
						{
							fFoundEmpty = true;
							break;
						}
					}
				}
			}
			else
			{
				// Search from end
				lock (workareas)
				{
					// The index is unsigned, so this downward loop ends when decrementing 0 wraps
					// to UInt32.MaxValue and fails the < MaxWorkareas test. A >= 0 test would
					// never end.
					for (iEmpty = MaxWorkareas -1 ; iEmpty < MaxWorkareas; iEmpty--)
					{
						if (workareas[iEmpty] == null)
						{
							fFoundEmpty = true;
							break;
						}
					}
				}
			}
			// Example with MaxWorkareas at 4096: a free slot at index 0 returns 1, and no free
			// slot returns 4097. AdjustArea rejects 4097, so SetArea or GetArea with it return
			// false or null.
			if (! fFoundEmpty)
				iEmpty = MaxWorkareas+1;			// RT Error will be generated by UndBlank()
			else
				iEmpty++;							// Signature of C fns expect 1-base
			return iEmpty;
		}

        public static UInt32 FindAlias(String alias)
        {
            alias = alias.ToUpperInvariant();
            for (UInt32 i = 0; i < MaxWorkareas; i++)
            {
                // Empty slots hold null, and String.Compare ranks null below every string, so they
                // never match. Both sides are uppercased, so the lookup ignores case. The result
                // is the 1-based area, or 0 if no area has this alias. A null alias throws before
                // the loop is reached.
                if (String.Compare(aliases[i], alias) == 0)
                    return i+1;
            }
            return 0;
        }


        public static String GetAlias(UInt32 uiArea)
        {
            if (AdjustArea(ref uiArea))
                return aliases[uiArea];
            return null;
        }

        ///<summary>C++-Dll : Returns the RddBase object from a specific position in the workarea list.</summary>
        public static RDDBase GetArea(UInt32 nArea)
        {
            RDDBase ret = null;
            if (AdjustArea(ref nArea))
            {
                lock (workareas)
                {
                    ret = workareas[nArea];
                }
            }
            return ret;
        }

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static RDDBase()
		{
			workareas = new RDDBase[MaxWorkareas];
			aliases = new String[MaxWorkareas];
		}
        ///<summary>Constructor</summary>
		public RDDBase()
		{
			this.m_lpdbRelations = new List<DBRELINFO>();
			this.m_lpdbOrdCondInfo = new DBORDERCONDINFO();
			this.m_dbfi.abFilterText = "";
			// Takes SET ANSI as it is when the object is created. Later changes to the setting do
			// not reach this area.
			this.m_fAnsi = RT_Ansi;
			this.m_voCompatibleMacroSyntax = true;
		}
        ~RDDBase()
        {
            Dispose(false);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            // Only a flag is set. Close() calls Dispose(), so a closed area is also disposed and
            // its finalizer is suppressed.
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private Boolean m_disposed;


        ///<summary>C++-DLL : Returns the bof information. Called when the "Bof()" function is started.</summary>
		public virtual Boolean Bof(ref Boolean lpfStatus)
		{
			lpfStatus = m_fBof;
			return true;
		}
        ///<summary>C++-DLL : Returns the EOF information. Called when the Eof() function is started.</summary>
		public virtual Boolean Eof(ref Boolean lpfStatus)
		{
			lpfStatus = m_fEof;
			return true;
		}
        ///<summary>C++-DLL : Returns if "found" by a seek function.</summary>
		public virtual Boolean Found(ref Boolean lpfStatus)
		{
			lpfStatus = m_fFound;
			return true;
		}

        public virtual Boolean SetFound(Boolean lpfStatus)
        {
            //Sets the m_fFound variable
            m_fFound = lpfStatus;
            return true;
        }
        public virtual Boolean GoBottom()
        {
            return Unsupported();
        }
        public virtual Boolean GoTo(UInt32 lRec)
        {
            return Unsupported();
        }
        public virtual Boolean GoToId(Object lpitm)
        {
            return Unsupported();
        }
        public virtual Boolean GoTop()
        {
            return Unsupported();
        }
        public virtual Boolean Seek(DBSEEKINFO lpdbsi)
        {
            return Unsupported();
        }
        /// <summary>C++-DLL : move n number of records up or down.</summary>
        /// <remarks>
        /// Skipping 0 records refreshes the current record unless the workarea is at EOF.
        /// This is required for VO compatibility, where the following sequence is common,
        /// 
        ///	USE Customers
        ///	nRecord := RecNo()
        ///	DO WHILE !Eof()
        ///	    DoSomething()
        ///	    Skip()
        ///	ENDDO
        ///	GOTO nRecord
        /// </remarks>
        public virtual Boolean Skip(Int32 lCount)
        {
            Boolean fResult;

            //Reset boundaries for this Skip operation.
            if (lCount != 0)
            {
                m_fTop = false;
                m_fBottom = false;
                Int32 step;
                if (lCount < 0)
                    step = -1;
                else
                    step = 1;
                do
                {
                    // One unit of lCount is one raw step plus whatever SkipFilter passes over. So
                    // Skip(2) lands on the second record that passes the filter, not the second
                    // physical record.
                    if ((fResult = SkipRaw(step)) == true)
                        fResult = SkipFilter(step);
                    lCount -= step;
                } while (!m_fBof && !m_fEof && lCount != 0 && fResult);

                // Skipping backwards clears EOF, skipping forwards clears BOF.
                if (step < 0)
                    this.m_fEof = false;
                else if (step > 0)
                    this.m_fBof = false;
            }
            //Skipped 0 records, we want to see if the buffer changed since the last call to skip()
            else
            {
                // At EOF there is no record to refresh, so Skip(0) reports success without calling
                // SkipRaw.
                if (this.m_fEof)
                    fResult = true;
                else
                    fResult = SkipRaw(0);
            }
            return fResult;
        } // xSkip()


        /// <summary>C++-DLL : Skip over non-matching records taking all filters into account.</summary>
        /// <remarks>SkipFilter() is used by the base Skip() function and is not guaranteed to succeed if
        ///	called by itself. Notes on lCount semantics are in the header for the
        ///	Skip() function.
        ///
        ///	When SET DELETED is on, records marked for deletion are skipped as well.
        /// </remarks>
        public virtual Boolean SkipFilter(Int32 lCount)
        {
            Boolean fResult = true;
            Boolean fFiltered = true;
            // Skip() clears m_fTop and m_fBottom before it calls this method, so on that path both
            // captures are false. They only matter when a caller enters here with one of them set.
            Boolean fGoneTop = m_fTop;
            Boolean fGoneBottom = m_fBottom;

            Boolean fCheckDeleted = false;

            while (fFiltered && !m_fEof && !m_fBof && fResult)
            {
                if (m_dbfi.fFilter)
                {
                    // A filter block must return a logical value, because the cast throws on
                    // anything else, including null.
                    fFiltered = !(Boolean)(m_dbfi.itmCobExpr.EvalBlock());
                } //if
                else
                {
                    fFiltered = false;
                }

                fCheckDeleted = RT_Deleted;
                // The deleted test is run only on records that passed the filter. A failing
                // Deleted(), as in this base class, ends the loop and the skip.
                if (fResult && fCheckDeleted && !fFiltered)
                    fResult = Deleted(ref fFiltered);
                if (fFiltered && (!m_fBof && !m_fEof) && fResult)
                    fResult = this.SkipRaw(lCount);
            } //while

            if (fResult)
            {
                // These fix-ups run only when the skip succeeded. If the skip started at the top
                // and ran into EOF, or started at the bottom and ran into BOF, no record passed
                // the filter, so BOF and EOF are both set. Running off the top while skipping
                // backwards goes to the first record and leaves BOF true and EOF false on it.
                if (fGoneTop && m_fEof)
                    m_fBof = true;
                else if (fGoneBottom && m_fBof)
                    m_fEof = true;
                else if ((m_fBof) && (lCount < 0))
                {
                    fResult = this.GoTop();
                    m_fBof = true;
                    m_fEof = false;
                }
            }
            return fResult;
        }

        /// <summary>C++-DLL : Low-level underlying Skip function exported for overriding.</summary>
        public virtual Boolean SkipRaw(Int32 lCount)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Adds a column to the Database structure.
        ///	The field type must be one of dbc(haracter), dbd(ate), dbl(ogical), dbm(emo), dbn(umeric). Other
        ///	field types are not allowed in DBF files.
        /// This function is usually called to build the DBF structure then
        ///	the dbCreateDatabase() function executes, creating the DBF file.
        /// The RDD keeps track of where each field will start and end within the record so that later calls
        ///	to dbPutField() and dbGetField() will be fast. The fields are layed out contiguously within the
        ///	record.
        /// +----------+----------+----------+
        /// | Fld 1    | Fld 2    | Fld 3    | etc.
        /// +----------+----------+----------+
        /// </summary>
        public virtual Boolean AddField(ref DBFFIELD lpfi)
        {
            Boolean fResult = _CheckFieldName(ref lpfi.fieldName);
            if (!fResult)
            {
                PostArgumentError(SubCodes.EDB_WRONGFIELDNAME, lpfi.fieldName);
                return fResult;
            }
            // Fields go into the array sized by SetFieldExtent. Adding more fields than the extent
            // throws IndexOutOfRangeException. A duplicate name posts an argument error and adds
            // nothing.
            m_fields[m_uiFieldCount++] = lpfi;
            return fResult;
        } // AddField()


        /// <summary> C++-DLL : Allocates space in the open workarea to receive the next record.</summary>
        /// <remarks>Append() should do any tasks that need to be complete before the "new" record is put
        /// to disk (i.e. an advance of GO BOTTOM prior to the addition of the new record).
        /// </remarks>
        public virtual Boolean Append(Boolean fReleaseLocks)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Creates fields based on the given array.</summary>
        /// <remarks>For each element in the given array, call AddField(). 
        /// Returns true if the field is successfully added, false otherwise.</remarks>
        public virtual Boolean CreateFields(DBFFIELD[] fields)
        {
            Boolean bResult = true;
            Int32 nCount = fields.Length;
            SetFieldExtent((UInt32)nCount);
            // AddField runs in the increment clause, after the empty body, so the condition sees
            // each result before the next field. For three fields, AddField runs for 0, 1 and 2
            // and then i = 3 ends the loop. The first duplicate name stops the rest. An empty
            // array adds nothing and returns true.
            for (Int32 i = 0; i < nCount && bResult; bResult = AddField(ref fields[i]), i++)
                ;
            return bResult;
        } // CreateFields()

        ///<summary>C++-DLL : Marks the current record for deletion. To enable delete Set(SET_DELETED)</summary>
        public virtual Boolean DeleteRecord()
        {
            return Unsupported();
        }
        ///<summary> C++-DLL : Returns the deleted status.</summary>
        public virtual Boolean Deleted(ref Boolean lpfStatus)
        {
            return Unsupported();
        }
        ///<summary>C++-DLL : Returns the number of fields in the current database.</summary>
        public virtual Boolean FieldCount(ref UInt32 lpuiFields)
        {
            // Reports the allocated extent from SetFieldExtent, while DBI_FCOUNT reports
            // m_uiFieldCount. The two agree only once AddField has filled every slot.
            lpuiFields = (UInt32)(m_fields==null ? 0 : m_fields.Length);
            return true;
        }
        ///<summary>C++-DLL : Returns information about a field.</summary>
        /// <remarks> 
        /// Used to gain access to the internal field structure.
        /// Here you can get certain information about the field on position "uiPos" like it's 
        /// length, name and so on.
        /// "uiOrdinal" tells you which information you want to receive from this structure. 
        /// </remarks>
        /// <param name="uiPos">Zero-based position of the field about which to get information.</param>
        /// <param name="uiOrdinal">Which kind of information about the field you want to get. 
		///
		///  DBS_NAME   - Name of the field.
		///  DBS_LEN    - Length of the field in bytes.
		///  DBS_DEC    - Decimal places of the field in bytes.
		///  DBS_TYPE   - Type of field.
		///  DBS_STRUCT - The field structure. See AddField()
		///  DBS_ALIAS  - Field alias
		///  DBS_PROPERTIES
        /// </param>
        /// <param name="lpitm">Information requested with the "uiOrdinal" identifier.</param>
        public virtual Boolean FieldInfo(UInt32 uiPos, DBFieldInfo uiOrdinal, ref Object lpitm)
        {
            Boolean fResult = true;
            // uiPos is zero-based and unsigned, so only the upper bound can fail. An out-of-range
            // position returns true and leaves lpitm unchanged. m_fields must already be
            // allocated.
            if (uiPos >= 0 && uiPos < m_fields.Length)
            {
                switch (uiOrdinal)
                {
                    case DBFieldInfo.DBS_NAME:
                        lpitm = m_fields[uiPos].fieldName;
                        break;
                    case DBFieldInfo.DBS_LEN:
                        lpitm = m_fields[uiPos].fieldLength;
                        break;
                    case DBFieldInfo.DBS_DEC:
                        lpitm = m_fields[uiPos].fieldDecimals;
                        break;
                    case DBFieldInfo.DBS_TYPE:
                        // The stored type code is returned as a one-character string. For example,
                        // the code 67 gives "C".
                        lpitm = ((Char)(Int32)m_fields[uiPos].fieldType).ToString();
                        break;
                    case DBFieldInfo.DBS_STRUCT:
                    case DBFieldInfo.DBS_DBSTRUCT:
                        lpitm = m_fields[uiPos];
                        break;
                    case DBFieldInfo.DBS_ALIAS:
                        // Passing a string sets the alias in upper case. In every case the value
                        // returned is the alias, or the field name when no alias is set.
                        if (lpitm != null && lpitm.GetType() == typeof(String))
                        {
                            m_fields[uiPos].fieldAlias = ((String)lpitm).ToUpperInvariant();
                        }
                        lpitm = String.IsNullOrEmpty(m_fields[uiPos].fieldAlias) ? m_fields[uiPos].fieldName : m_fields[uiPos].fieldAlias;
                        break;
                    case DBFieldInfo.DBS_PROPERTIES:
                        lpitm = 5; // 1: shadowed, 4: writable
                        break;
                    default:
                        lpitm = null;
						fResult = Unsupported();
                        break;
                } // switch
            } // if
			return fResult;
        } // xFieldInfo()


        ///<summary>C++-DLL : Returns the name of the field with sequence number "uiFldnr".</summary>
        public virtual Boolean FieldName(UInt32 uiFldnr, ref String name)
        {
            // uiFldnr is 1-based. An out-of-range number gives an empty name and still returns
            // true.
            if (uiFldnr > 0 && uiFldnr <= m_fields.Length)
                name = m_fields[uiFldnr - 1].fieldName;
            else
                name = "";
            return true;
        }

        /// <summary>C++-DLL : Returns the number of the field with the given name or alias.</summary>
        public virtual Boolean FieldIndex(String fieldName, ref UInt32 uiFldnumber)
        {
            for (UInt32 i = 0; i < m_uiFieldCount; i++)
            {
                String name;
                // A field that has an alias is found only by its alias, not by its name. The match
                // ignores case. The result is 1-based, or 0 with false when nothing matches.
                if (String.IsNullOrEmpty(m_fields[i].fieldAlias))
                    name = this.m_fields[i].fieldName;
                else
                    name = this.m_fields[i].fieldAlias;

                if (String.Compare(name, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    uiFldnumber = i+1;
                    return true;
                }

            }
            uiFldnumber = 0;

            return false;
        }

        ///<summary>C++-DLL : Force buffered information such as header and record updates to disk.</summary>
        public virtual Boolean Flush()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Returns the entire current record buffer.</summary>
        public virtual Boolean GetRec(ref Byte[] record)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Unloads the current record and returns a Value Item.</summary>
        /// <remarks>
        /// This function takes a uiIndex and returns the value completely converted to an object.
        /// </remarks>
        public virtual Boolean GetValue(UInt32 uiIndex, ref Object lpitm)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Returns the Length of a Memo (or BLOB).</summary>
        /// <remarks>Result is the number of bytes of a variable length data field.
        /// </remarks>
        public virtual Boolean GetVarLen(UInt32 uiIndex, ref UInt32 lpdwLen)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Updates DBF header with any changes made to it since last GoCold() or GoHot().</summary>
        public virtual Boolean GoCold()
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Before updating the values in the DBF header, lock the DBF file,
        /// and refresh our copy of the header.
        /// </summary>
        public virtual Boolean GoHot()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Updates the data record buffer with new data.</summary>
        public virtual Boolean PutRec(Byte[] record)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Writes a value into a field of the current record.</summary>
        /// <param name="index">the field of the current record to put the data to</param>
        /// <param name="lpitm">data to be put to the record</param>
		/// <returns>True if all goes well.</returns>
        public virtual Boolean PutValue(UInt32 index, Object lpitm)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Undelete a record marked as deleted.</summary>
        public virtual Boolean Recall()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Returns the number of records in the currently selected DBF.</summary>
        public virtual Boolean Reccount(ref UInt32 lpdwCount)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Gets information about a record.</summary>
        /// <remarks>
        /// Switch (uiOrdinal)
        /// {
        ///   DBRI_DELETED		- TRUE if the record has been marked for deletion, otherwise FALSE.
        ///   DBRI_LOCKED		- TRUE if the record is locked, otherwise FALSE.
        ///   DBRI_RECNO		- Returns the value of iRecID.
        ///   DBRI_UPDATED  	- TRUE if the record has been updated.
        /// }
        /// </remarks>
        public virtual Boolean RecInfo(Object iRecID, DBRecordInfo uiOrdinal, ref Object lptmResult)
        {
            Boolean fResult = true;
            switch (uiOrdinal)
            {
                case DBRecordInfo.DBRI_DELETED:
                    lptmResult = false;
                    break;
                case DBRecordInfo.DBRI_LOCKED:
                    lptmResult = false;
                    break;
                case DBRecordInfo.DBRI_RECNO:
                    lptmResult = iRecID;
                    break;
                case DBRecordInfo.DBRI_UPDATED:
                    lptmResult = false;
                    break;
                default:
                    lptmResult = null;
					fResult = Unsupported();
                    break;
            } // switch
            return fResult;
        } // RecInfo()


        ///<summary>C++-DLL : Returns the current record number.</summary>
        public virtual Boolean Recno(ref Object recno)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Sets the maximum number of fields that this RDD supports.</summary>
        public virtual Boolean SetFieldExtent(UInt32 uiCount)
        {
            // Set number of fields that RDD will support.
            this.m_uiFieldExtent = uiCount;
            // Right now, we want to indicate that fields can be added and existing
            // db files can be opened.
            this.m_uiFieldProps = 0x0004;
            // Fresh arrays replace any fields added before, so the count starts again at 0.
            this.m_uiFieldCount = 0;
            this.m_fields = new DBFFIELD[uiCount];
            this.m_fieldOffsets = new UInt32[uiCount];
            return true;
        } // SetFieldExtent()


        /// <summary>C++-DLL : Returns the alias name of the current workarea.</summary>
        public virtual Boolean Alias(ref String alias)
        {
            alias = this.m_alias;
            return alias != null;

        }


        ///<summary>C++-DLL : close the database.</summary>
        public virtual Boolean Close()
        {
            ClearFilter();
            ClearRel();
            ClearScope(IntPtr.Zero);

            // ClearRel has already ended this area's own child relations. When this area is itself
            // a child, every other open area drops its relations that point here, compared by
            // reference. ChildEnd is not called for those removed relations.
            if (m_uiParents > 0)
            {
                foreach (RDDBase rdd in workareas)
                    if (rdd!=null && rdd != this)
                        rdd.m_lpdbRelations.RemoveAll(_DeadChildPredicate);
            }
            this.m_alias = null;

            this.Dispose();
            return true;
        } // xClose()

        private Boolean _DeadChildPredicate(DBRELINFO dbri)
        {
            return dbri.lpaChild == this;
        }


        ///<summary>C++-DLL : Builds a database according to the parameters supplied with DBOPENINFO.</summary>
        public virtual Boolean Create(DBOPENINFO lpdboi)
        {
            // default create function.
            // Derived classes can use this function in their Create()
            // method or else they have to override Create()
            // in order to build their own file structure
            return __Open(lpdboi);
        }

        ///<summary>C++-DLL : Called by commands to collect or set information.</summary>
		public virtual Boolean Info(DBInfo uiOrdinal, ref Object lpitm)
        {
            Boolean fResult = true;
            switch (uiOrdinal)
            {
                case DBInfo.DBI_CANPUTREC:
                    lpitm = false;
                    break;
                case DBInfo.DBI_ISANSI:
                    lpitm = this.m_fAnsi;
                    break;
                case DBInfo.DBI_LOCKCOUNT:
                    lpitm = 0;
                    break;
                //This rdd supports drivers child count
                case DBInfo.DBI_CHILDCOUNT:
                    lpitm = this.m_lpdbRelations.Count;
                    break;
                case DBInfo.DBI_BOF:
                    lpitm = this.m_fBof;
                    break;
                case DBInfo.DBI_EOF:
                    lpitm = this.m_fEof;
                    break;
                case DBInfo.DBI_DBFILTER:
                    lpitm = (this.m_dbfi.abFilterText == null) ? "" : this.m_dbfi.abFilterText;
                    break;
                case DBInfo.DBI_FOUND:
                    Boolean fOldFound = m_fFound;
                    // This is a get-and-set: a Boolean argument replaces the flag, and the old
                    // value is always returned. DBI_ALIAS and DBI_VO_MACRO_SYNTAX follow the same
                    // pattern.
                    if (lpitm != null && lpitm.GetType() == typeof(Boolean))
                    {
                        this.m_fFound = (Boolean)lpitm;
                    }
                    lpitm = fOldFound;
                    break;
                case DBInfo.DBI_FCOUNT:
                    lpitm = this.m_uiFieldCount;
                    break;
                case DBInfo.DBI_ALIAS:
                    // Save old alias
                    String sOldAlias = this.m_alias;
                    if (lpitm != null && lpitm.GetType() == typeof(String))
                    {
                        // Only m_alias changes here. The static alias table used by FindAlias and
                        // GetAlias keeps the old entry, and this value is not uppercased.
                        this.m_alias = (String)lpitm;
                    }
                    lpitm = sOldAlias;
                    break;
                case DBInfo.DBI_READONLY:
                    lpitm = this.m_fReadOnly;
                    break;
                case DBInfo.DBI_SHARED:
                    lpitm = this.m_fShared;
                    break;
                case DBInfo.DBI_GETSCOPE:
                    // A codeblock argument replaces the FOR block. m_dbsi must be set by SetScope
                    // first.
                    if (lpitm != null && typeof(ICodeblock).IsInstanceOfType(lpitm))
                    {
                        this.m_dbsi.itmCobFor = (ICodeblock)lpitm;
                    }
                    lpitm = this.m_dbsi.itmCobFor;
                    break;
                case DBInfo.DBI_DB_VERSION:
                    lpitm = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    break;
                case DBInfo.DBI_VO_MACRO_SYNTAX:
                    Boolean fOldMacroSyntax = m_voCompatibleMacroSyntax;
                    if (lpitm != null && lpitm.GetType() == typeof(Boolean))
                    {
                        this.m_voCompatibleMacroSyntax = (Boolean)lpitm;
                    }
                    lpitm = fOldMacroSyntax;
                    break;
                case DBInfo.DBI_RDD_OBJECT:
                    // Return the source RDD object
                    lpitm = this;
                    break;
                case DBInfo.DBI_GETLOCKARRAY:
                    // lpitm comes back unchanged, and the call reports success.
                    break;
                default:
                    lpitm = null;
					fResult = Unsupported();
                    break;
            } // switch uiOrdinal
            return fResult;
        } //Info()

        private Boolean __Open(DBOPENINFO lpdboi)
        {
            Boolean fResult = true;
            if (this.m_uiFieldCount == 0)
            {
                this.PostError(GenCodes.EG_OPEN, SubCodes.EDB_NOFIELDS, "RDDBase.Open");
                fResult = false;
            }
            return fResult;
        } // xOpen()


        /// <summary>C++-DLL : Opens an already existing DBF of a specified format, creates workarea, and sets the record buffer.</summary>
        /// <remarks>This Open doesn't check AddField, CreateFields or GoCold conditions</remarks>
        public virtual Boolean Open(DBOPENINFO lpdboi)
        {
            return __Open(lpdboi);
        }

        ///<summary> C++-DLL : return the name of this RDD driver.</summary>
        public virtual Boolean SysName(ref String name)
        {
            // Every PostError overload calls SysName, so it must not post an error itself: the
            // name of the driver class is the name of the driver.
            name = this.GetType().Name;
            return true;
        }

        /// <summary>C++-DLL : With this method, the evaluation of a Codeblock is done in the RDD instead of in the runtime.</summary>
        /// <remarks>The default implementation of this method calls the standard evaluation of the Codeblock for each record in scope.</remarks>
        public virtual Boolean DbEval(DBEVALINFO dbevInfo)
        {
            Int32 lCount = 0;
            Boolean fWhile = true,			//Result of While condition
                fFor = true,				//Result of For condition
                fCount = true,				//Count down the records
                fMove = true, 				    //Result of dbSkip(()
                fIsWhile = dbevInfo.dbsci.itmCobWhile != null,
                fIsFor = dbevInfo.dbsci.itmCobFor != null,
                fIsBlock = dbevInfo.itmBlock != null;

            // A record ID processes exactly that one record. NEXT n processes up to n records, and
            // n below 1 processes none. Otherwise the whole scope is processed.
            if (dbevInfo.dbsci.itmRecID != null)
            {
                lCount = Convert.ToInt32(dbevInfo.dbsci.itmRecID);
                fMove = GoTo((UInt32)lCount);
                fWhile = true;
                fCount = true;
                lCount = 1;
            }

            else if (dbevInfo.dbsci.lNext != 0)
            {
                fCount = true;
                lCount = dbevInfo.dbsci.lNext;
                if (lCount < 1)
                {
                    fWhile = false;
                }
            }
            else
            {
                fWhile = true;
                fCount = false;
                // An ALL scope starts from the top. With a WHILE condition or REST, processing
                // starts from the current record.
                if ((dbevInfo.dbsci.itmCobWhile == null) && (!dbevInfo.dbsci.fRest))
                    fMove = GoTop();
            }

            while (fMove && !m_fEof && fWhile)
            {
                if (fIsWhile)
                    fWhile = (Boolean)dbevInfo.dbsci.itmCobWhile.EvalBlock();

                if (fWhile && fIsFor)
                    fFor = (Boolean)dbevInfo.dbsci.itmCobFor.EvalBlock();
                else
                    fFor = fWhile;

                if (fFor && fIsBlock)
                    fMove = EvalBlock(dbevInfo.itmBlock);

                // The count limits the records visited, not the records that match FOR. With NEXT
                // 3, lCount goes 3, 2, 1, 0, so at most three records are seen. After the last one
                // the loop ends without a further Skip(1), and the pointer stays on that record.
                if (fWhile && fCount)
                    fWhile = --lCount != 0;      //Skipped all wanted
                if (fMove && fWhile)
                    fMove = Skip(1);               // Check what we skipped
            } // while
            return fMove;
        } // xDbEval()


        /// <summary>C++-DLL : Removes logically deleted records in a database. </summary>
        public virtual Boolean Pack()
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Perform the actual packing of one record.</summary>
        public virtual Boolean PackRec(UInt32 lRecno, ref Boolean lpfWritten)
        {
            return Unsupported();
        } // xPackRec()



        ///<summary>C++-DLL : Sorts all selected fields and selected records into a new file.</summary>
		public virtual Boolean Sort(DBSORTINFO lpdbsi)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Transfer data from this RDD to an RDD-object whose pointer is stored in the lpdbtrInfo structure.</summary>
        /// <param name="lpdbtrInfo">pointer structure that points to a destination RDD</param>
        /// <remarks>
        /// Before transferring the data, the necessary workareas must be opened and stored in the
        /// structure, the scoping options must be set. This method uses GoTo, GoTop, Skip and TransRec.
        /// All of them can be overwritten for a special purpose.
        /// </remarks>
        public virtual Boolean Trans(DBTRANSINFO lpdbtrInfo)
        {
            Int64 lCount = 0;
            Boolean fWhile = true,
                fFor = true,
                fCount = true,
                fMove = true,
                fIsWhile = lpdbtrInfo.dbsci.itmCobWhile != null,
                fIsFor = lpdbtrInfo.dbsci.itmCobFor != null;

            // The return value of ForceRel is not checked. In this base class it posts an
            // unsupported error, and the transfer goes on.
            if (m_lpdbRelations.Count > 0)
            {
                ForceRel();
            }

            if (lpdbtrInfo.dbsci.itmRecID != null)
            {
                lCount = Convert.ToInt32(lpdbtrInfo.dbsci.itmRecID);
                fMove = GoTo((UInt32)lCount);
                fWhile = true;
                fCount = true;
                lCount = 1;
            }
            else if (lpdbtrInfo.dbsci.lNext != 0)
            {
                fCount = true;
                lCount = lpdbtrInfo.dbsci.lNext;
                if (lCount < 1)
                {
                    fWhile = false;
                }
            }
            else
            {
                fWhile = true;
                fCount = false;
                if ((lpdbtrInfo.dbsci.itmCobWhile == null) && (!lpdbtrInfo.dbsci.fRest))
                    fMove = GoTop();
            }

            while (fMove && !m_fEof && fWhile)
            {
                if (fIsWhile)
                    fWhile = (Boolean)lpdbtrInfo.dbsci.itmCobWhile.EvalBlock();

                if (fWhile && fIsFor)
                    fFor = (Boolean)lpdbtrInfo.dbsci.itmCobFor.EvalBlock();
                else
                    fFor = fWhile;

                if (fMove && fFor)
                    fMove = TransRec(lpdbtrInfo);

                if (fWhile && fCount)
                    fWhile = --lCount != 0;      //Skipped all wanted
                if (fMove && fWhile)
                    fMove = Skip(1);               // Check what we skipped
            } // while
            return fMove;
        } // xTrans()


        /// <summary>C++-DLL : This is an implementation of Trans at the record-level.</summary>
        /// <param name="lpdbtrInfo">pointer structure that points to a destination RDD.</param>
        /// <remarks>
        /// With DBTF_PUTREC set the whole record buffer is copied, otherwise the listed fields are copied one by one.
        /// </remarks>
        public virtual Boolean TransRec(DBTRANSINFO lpdbtrInfo)
        {
            Boolean fWasDeleted = false, fSuccess;
            UInt32 u;
            Object itmVal = null;
            RDDBase dbDest = null;

            // The destination gets its new record first. In the field-by-field branch, a failed
            // Append stops the copy before any field is read.
            fSuccess = (dbDest = lpdbtrInfo.lpaDest).Append(true);
            // With DBTF_PUTREC the raw record buffer, m_uiRecSize bytes, is copied. Otherwise each
            // item copies field uiSource of this table into field uiDest of the destination, and
            // the first failure stops the copy.
            if ((lpdbtrInfo.uiFlags & DBTF_PUTREC) != 0)
            {
                Byte[] buf = new Byte[m_uiRecSize];
                if ((fSuccess = this.GetRec(ref buf)))
                {
                    fSuccess = dbDest.PutRec(buf);
                }
            }
            else
            {
                for (u = 0; fSuccess && u < lpdbtrInfo.uiItemCount; u++)
                {
                    if ((fSuccess = this.GetValue(lpdbtrInfo.lpTransItems[u].uiSource, ref itmVal)))
                    {
                        fSuccess = dbDest.PutValue(lpdbtrInfo.lpTransItems[u].uiDest, itmVal);
                    }
                }
            }
            if (fSuccess)
            {
                fSuccess = Deleted(ref fWasDeleted);
            }
            // The deleted mark of the source record is carried over to the appended record. The
            // result of DeleteRecord is not checked.
            if (fSuccess && fWasDeleted)
            {
                dbDest.DeleteRecord();
            }
            return fSuccess;
        } // xTransRec()


        ///<summary>C++-DLL : Do physical deletion of all the records in the selected Database.</summary>
        public virtual Boolean Zap()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for child dbf tables.</summary>
		///<returns>True</returns>
		///<remarks>Override this method in derived classes that need a more sophistacted behavior</remarks>
        public virtual Boolean ChildEnd(DBRELINFO lpdbri)
        {
            // m_uiParents is unsigned and Close tests it for > 0, so every ChildEnd has to pair
            // with an earlier ChildStart.
            m_uiParents--;
            return true;
        }

        ///<summary>C++-DLL : Overload for dbf tables that are child of other dbf tables.</summary>
		///<returns>True</returns>
		///<remarks>Override this method in derived classes that need a more sophistacted behavior</remarks>
        public virtual Boolean ChildStart(DBRELINFO lpdbri)
        {
            m_uiParents++;
            return true;
        }

        ///<summary> C++-DLL : Overload for dbf tables that are child of other dbf tables.</summary>
        public virtual Boolean ChildSync(DBRELINFO lpdbri)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean SyncChildren()
        {
            Boolean fRet = true;

            // Stops at the first child whose ChildSync fails. The base ChildSync always fails with
            // an unsupported error.
            foreach (DBRELINFO lpdbri in m_lpdbRelations)
            {
                if (!(fRet = lpdbri.lpaChild.ChildSync(lpdbri)))
                    break;
            }
            return fRet;
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean ClearRel()
        {
            Boolean fRet = true;
            RDDBase lpaChild;

            // Each child gets ChildEnd, but only the last child's result is returned. With no
            // relations the result is true.
            foreach (DBRELINFO lpdbri in m_lpdbRelations)
            {
                lpaChild = lpdbri.lpaChild;
                fRet = lpaChild.ChildEnd(lpdbri);
            }
            m_lpdbRelations.Clear();

            return fRet;
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean ForceRel()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean RelArea(UInt32 uiRelNum, ref UInt32 lpui)
        {
            // uiRelNum is zero-based. An out-of-range number leaves lpui unchanged and still
            // returns true. RelText below follows the same rule.
            if (uiRelNum < m_lpdbRelations.Count)
                lpui = m_lpdbRelations[(Int32)uiRelNum].lpaChild.m_uiArea;
            return true;
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean RelEval(DBRELINFO lpdbri)
        {
            UInt32 saveArea = State.CurrentWorkarea;
            try
            {
                // The relation expression is evaluated with the parent selected. The previous area
                // is restored even if the block throws, and the exception is not caught here. A
                // null result makes this return false.
                State.CurrentWorkarea = lpdbri.lpaParent.m_uiArea;
                this.m_valResult = lpdbri.itmCobExpr.EvalBlock();
            }
            finally
            {
                State.CurrentWorkarea = saveArea;
            }
            return (this.m_valResult != null);
        }

        ///<summary>C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean RelText(UInt32 uiRelNum, ref String lplpbExpr)
        {
            if (uiRelNum < m_lpdbRelations.Count)
                lplpbExpr = m_lpdbRelations[(Int32)uiRelNum].abKey;
            return true;
        }

        ///<summary> C++-DLL : Overload for Workareas that contain a parent tables.</summary>
        public virtual Boolean SetRel(DBRELINFO lpdbri)
        {
            this.m_lpdbRelations.Add(lpdbri);
            return lpdbri.lpaChild.ChildStart(lpdbri);
        }

        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderListAdd(DBORDERINFO lpdbordInfo, String lpstrFullPath)
        {
            return Unsupported();
        }
        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderListDelete(DBORDERINFO lpdbordInfo)
        {
            return Unsupported();
        }
        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderListFocus(DBORDERINFO lpdbordInfo)
        {
            return Unsupported();
        }
        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderListRebuild()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderCondition(DBORDERCONDINFO lpdbOrdCondInfo)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderCreate(DBORDERCREATEINFO lpdbocreateInfo)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderDestroy(DBORDERINFO lpdbordInfo)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : Overload for workareas that have an order management.</summary>
        public virtual Boolean OrderInfo(DBOrderInfo uiMsg, DBORDERINFO lpdbordInfo)
        {
            lpdbordInfo.itmResult = null;
            return Unsupported();
        }

        //C++-DLL : No help available.
        public virtual Boolean ClearFilter()
        {
            m_dbfi.fFilter = false;
            m_dbfi.abFilterText = "";
            m_dbfi.itmCobExpr = null;
            return true;
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean ClearScope(IntPtr lpvOpt)
        {
            // blocks are automatically released by the GC
            this.m_dbsi = null;
            return true;
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean CountScope(IntPtr lpvOpt, ref Int32 lplCount)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean FilterText(ref String expr)
        {
            expr = m_dbfi.abFilterText;
            return true;
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean ScopeInfo(UInt32 uiOrdinal, ref Object lpitm)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean SetFilter(DBFILTERINFO lpdbfi)
        {
            this.ClearFilter();
            // A filter with no codeblock just leaves the cleared state, so its text is dropped as
            // well.
            if (lpdbfi.itmCobExpr != null)
            {
                this.m_dbfi = lpdbfi;
                this.m_dbfi.fFilter = true;
            }

            return true;
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean GetScope(DBSCOPEINFO lpdbsci)
        {
            // Needs a scope from SetScope, because m_dbsi is dereferenced without a null check.
            lpdbsci.fIgnoreDuplicates = m_dbsi.fIgnoreDuplicates;
            lpdbsci.fIgnoreFilter = m_dbsi.fIgnoreFilter;
            lpdbsci.fLast = m_dbsi.fLast;
            lpdbsci.fRest = m_dbsi.fRest;
            lpdbsci.itmCobFor = m_dbsi.itmCobFor;
            lpdbsci.itmCobWhile = m_dbsi.itmCobWhile;
            lpdbsci.itmRecID = m_dbsi.itmRecID;
            lpdbsci.lNext = m_dbsi.lNext;
            lpdbsci.lpstrFor = m_dbsi.lpstrFor;
            lpdbsci.lpstrWhile = m_dbsi.lpstrWhile;
            return true;
        }

        ///<summary> C++-DLL : No help available.</summary>
        public virtual Boolean SetScope(DBSCOPEINFO lpdbsci, ref IntPtr lplpvOpt)
        {
            this.ClearScope(lplpvOpt);
            // The caller's object is kept, not copied. m_dbsi is null after ClearScope until the
            // next SetScope.
            this.m_dbsi = lpdbsci;
            return true;
        }

        ///<summary> C++-DLL : No help available.</summary>
        public virtual Boolean SkipScope(IntPtr lpvOpt, Int32 lCount)
        {
            Boolean fFound = false, fWhile, fRCode = true;
            Int32 next = this.m_dbsi.lNext;

            // Both itmCobWhile and itmCobFor must be set, because they are evaluated without a
            // null check. The NEXT branch below needs them too.
            if (this.m_dbsi.itmRecID != null)
            {
                fRCode = this.GoToId(this.m_dbsi.itmRecID);
                fWhile = !this.m_fEof;
                if (fWhile)
                {
                    fWhile = (Boolean)this.m_dbsi.itmCobWhile.EvalBlock();
                    if (fWhile)
                        fFound = (Boolean)this.m_dbsi.itmCobFor.EvalBlock();
                } //if
            } //if
            else if (next > 0)
            {
                fWhile = true;
                while (fWhile && !this.m_fEof && lCount != 0)
                {
                    fRCode = this.Skip(1);
                    fWhile = (Boolean)this.m_dbsi.itmCobWhile.EvalBlock();
                    if (!fWhile)
                    {
                        fRCode = this.Skip(-1);
                        break;
                    }
                    else
                    {
                        fFound = (Boolean)this.m_dbsi.itmCobFor.EvalBlock();
                        if (fFound)
                            lCount--;
                    } //else
                    // Counts the records examined. With lNext 3, at most three records are looked
                    // at, however many match FOR.
                    fWhile = (next = next - 1) > 0;
                } //while
            } //elseif
            else if (this.m_dbsi.fRest)
            {
                // REST searches forward from the current record. When WHILE turns false, Skip(-1)
                // steps back onto the last record that passed WHILE, and the search stops there.
                // Both itmCobWhile and itmCobFor must be set, because they are evaluated
                // unconditionally.
                while (!this.m_fEof && lCount != 0)
                {
                    fRCode = this.Skip(1);
                    fWhile = (Boolean)this.m_dbsi.itmCobWhile.EvalBlock();
                    if (!fWhile)
                    {
                        fRCode = this.Skip(-1);
                        break;
                    }
                    else
                    {
                        fFound = (Boolean)this.m_dbsi.itmCobFor.EvalBlock();
                        if (fFound)
                            lCount--;
                    } //else
                } //while
            } //elseif
            else
            {
                // Only this branch starts at the top and tests FOR on the record it stands on
                // before moving. The other branches skip first, so the current record is never
                // counted as a match.
                fRCode = this.GoTop();
                while (!this.m_fEof && lCount != 0)
                {
                    fFound = (Boolean)this.m_dbsi.itmCobFor.EvalBlock();
                    if (fFound)
                        lCount--;
                    if (lCount != 0)
                        this.Skip(1);
                } //while
            } //else
            // m_fFound tells whether a match was found, while the return value only tells whether
            // the last movement succeeded.
            this.m_fFound = fFound;
            return fRCode;
        } //xSkipScope()

        ///<summary>C++-DLL : This function should do a DBF.Next() with the current scopes (which is the behaviour in CA Visual Objects)</summary>
        public virtual Boolean Continue()
        {
            Boolean rc = false;
            // Without a FOR condition nothing moves, false is returned and m_fFound keeps its old
            // value.
            if (this.m_dbsi.itmCobFor != null)
            {
                // The scope is rewritten in place to REST with no record ID and no NEXT count.
                // SkipScope(…, 1) then moves to the next FOR match after the current record.
                // SetScope keeps the caller's DBSCOPEINFO object, so the caller sees these changes
                // too.
                this.m_dbsi.lNext = 0;
                this.m_dbsi.fRest = true;       // For loops need to be reset to common eval.
                this.m_dbsi.itmRecID = null;
                rc = this.SkipScope(IntPtr.Zero, 1);
            }
            return rc;
        }

        /// <summary>C++-DLL : Overload for workareas that are capable to work with codeblocks than macro-expressions.</summary>
        public virtual Boolean Compile(String lpbExpr)
        {
            //NOTE: this code is based upon the assumption that the expression is an "macro" expression
            Boolean fRetCode = false;
            // A null or empty expression posts a syntax error and returns false, and m_valResult
            // is not touched.
            if (String.IsNullOrEmpty(lpbExpr))
            {
                this.PostError(GenCodes.EG_SYNTAX, SubCodes.EDB_EXPRESSION, "RDDBase.Compile");
            }
            else
            {
                // The macro compiler is given a codeblock with no parameters. For example, NAME =
                // 'X' becomes {||NAME = 'X'}. On success the compiled block is left in
                // m_valResult, and on any failure m_valResult is null and an error is posted
                // rather than thrown.
                lpbExpr = "{||" + lpbExpr + "}";
                try
                {
                    if (State.MacroCompiler != null)
                    {
                        Boolean lateBinding = false;
                        m_valResult = State.MacroCompiler.Compile(lpbExpr, this.m_voCompatibleMacroSyntax, null, ref lateBinding);
                        fRetCode = true;
                    }
                    else
                    {
                        m_valResult = null;
                        this.PostError(GenCodes.EG_CORRUPTION, SubCodes.EDB_DRIVERLOAD, "RddBase.Compile");
                    }
                }
                catch (Exception ex)
                {
                    m_valResult = null;
                    this.PostError(GenCodes.EG_SYNTAX, SubCodes.EDB_EXPRESSION, ex);
                }

            }
            return fRetCode;
        } //xCompile()

        ///<summary> C++-DLL : Post a throwable error.</summary>
        public virtual Boolean Error(ErrorInfo lpErrInfo, Boolean fExec)
        {
            return Unsupported();
        }

        /// <summary>C++-DLL : Evaluate a dynamic codeblock.</summary>
		/// <returns>True of everything goes well.</returns>
        /// <remarks>
        /// This external function is just a wrapper, which ensures the current workarea is being used
        /// while executing the block, and stores the value returned in m_valResult.</remarks>
        public virtual Boolean EvalBlock(ICodeblock lpitmBlock)
        {
            Boolean lRetCode = false;
            UInt32 uiCurrWA = State.CurrentWorkarea;
            // Field references inside the block resolve against the current workarea, so this area
            // is selected for the call. The finally restores the previous area even when the block
            // throws. A thrown exception, including a null block, is posted as an error and
            // returns false with m_valResult null.
            State.CurrentWorkarea = this.m_uiArea;
            this.m_valResult = null;
            try
            {
                this.m_valResult = lpitmBlock.EvalBlock();
                lRetCode = true;
            }
            catch (Exception ex)
            {
                this.PostError(GenCodes.EG_UNKNOWN, SubCodes.EDB_EXPRESSION, ex);
            }
            finally
            {
                State.CurrentWorkarea = uiCurrWA;
            }
            return lRetCode;
        }

        /// <summary>C++-DLL : Locks the record.</summary>
        /// <remarks>
        /// Does a lock of a record. A lock can be applied to a 
        /// specific record or to the whole workarea. Allowed operations are:
        /// DBLM_PESSIMISTIC	- Locks a record pessimistically (exclusive).
        /// DBLM_EXCLUSIVE		- This is the same as DBLM_PESSIMISTIC.
        /// DBLM_MULTIPLE		- Lock multiple records pessimistically, by default it works on the current record.
        /// DBLM_FILE			- Lock the entire workarea.
        /// </remarks>
        public virtual Boolean AppendLock(LockMode uiMode)
        {
            return Unsupported();
        }

        /// <summary> C++-DLL : Locks the record.</summary>
        /// <remarks> 
        /// Does a lock of a record. A lock is always a Pessimistic file lock, so the user must make
        /// sure he unlocks the file when he's done with his changes. Allowed operations are:
        /// DBLM_PESSIMISTIC	- Locks a record pessimistically (exclusive).
        /// DBLM_EXCLUSIVE		- This is the same as DBLM_PESSIMISTIC.
        /// DBLM_MULTIPLE		- Lock multiple records pessimistically, by default it works on the current record.
        /// DBLM_FILE			- Lock the entire workarea.
        ///  </remarks>
        public virtual Boolean HeaderLock(LockMode uiMode)
        {
            return Unsupported();
        }

        //C++-DLL : No help available.
        public virtual Boolean Lock(ref DBLOCKINFO lpdblockInfo)
        {
            return Unsupported();
        }

        //C++-DLL : No help available.
        public virtual Boolean Unlock(Object recordID)
        {
            return Unsupported();
        }

        // ++++++++++ BLOB ++++++++++++++++

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean BlobInfo(UInt32 uiPos, UInt32 uiOrdinal, ref Object lpitm)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean CloseMemFile()
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean CreateMemFile(DBOPENINFO lpdboi)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean GetValueFile(UInt32 uiIndex, String lpbFile)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean OpenMemFile(String fileName)
        {
            return Unsupported();
        }

        ///<summary>C++-DLL : No help available.</summary>
        public virtual Boolean PutValueFile(UInt32 index, String lpbFile)
        {
            return Unsupported();
        }


        ///<summary>Runtime error (FunctionSym)</summary>
        protected bool Unsupported()
        {
            // Every base stub ends here, so callers get false and a posted error, never an
            // exception.
            this.PostError(GenCodes.EG_UNSUPPORTED, SubCodes.ERDD_UNSUPPORTED);
            return false;
        }

        private Boolean _CheckFieldName(ref String fieldname)
        {
            // The interned instance is written back through ref, so the stored field name is that
            // instance. The duplicate check ignores case and looks only at fields added so far. A
            // null name throws here.
            fieldname = String.Intern(fieldname);
            // this gets done after CreateFields()
            for (UInt32 i = 0; i < this.m_uiFieldCount; i++)
            {
                if (String.Compare(fieldname, this.m_fields[i].fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Field of this name already exists
                    return false;
                } //if
            } //for
            return true;
        }

        protected void PostError(GenCodes gencode, SubCodes subcode)
        {
            ErrorInfo errInfo = State.ErrInfo;
            // All overloads clear and refill the one shared State.ErrInfo, so only the most recent
            // error is kept.
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = (UInt32)gencode;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
        }

        protected void PostError(GenCodes gencode, SubCodes subcode, String methodname)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = (UInt32)gencode;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FuncSym = methodname;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
        }

        protected void PostError(GenCodes gencode, SubCodes subcode, Exception ex)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.CanDefault = true;
            errInfo.GenCode = (UInt32)gencode;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
            errInfo.InnerExcept = ex;
            if (ex is IOException)
                errInfo.OsCode=(UInt32)((Marshal.GetHRForException(ex) & 0xFFFF));
        }

        protected void PostArgumentError(SubCodes subcode)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = 1;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
        }

        protected void PostArgumentError(SubCodes subcode, Object arg)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = 1;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
            errInfo.Args = new Object[1] { arg };
        }

        protected void PostArgumentError(SubCodes subcode, Exception ex)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = 1;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
            errInfo.InnerExcept = ex;
            if (ex is IOException)
                errInfo.OsCode=(UInt32)((Marshal.GetHRForException(ex) & 0xFFFF));
        }

        protected void PostDatatypeError(SubCodes subcode, System.Type argType, System.Type requiredType)
        {
            ErrorInfo errInfo = State.ErrInfo;
            errInfo.Clear();
            this.SysName(ref errInfo.SubSystem);
            errInfo.Severity = 2;
            errInfo.GenCode = 33;
            errInfo.SubCode = (UInt32)subcode;
            errInfo.FileName = this.m_dbfName;      //NOTE: not yet relative to the default path!
            errInfo.ArgTypeType = argType;
            errInfo.ArgTypeReqType = requiredType;
        }


        /// <summary>C++-DLL : Open a file in the following order:</summary>
        /// <remarks>	1) As passed in (already have directory, etc.).
        ///	2) Prefix with the default directory.
        ///	(3) Cycle through the path, prefixing each.
        ///	Returns in filename the expanded path used to open the file.</remarks>
        protected FileStream _OpenFile(ref String filename)
        {
            return _OpenFile(ref filename, true);
        }


		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		protected FileStream _OpenFile(ref String filename, Boolean forceFileStream )
        {
            List<String> paths = new List<String>();
            FileStream fs = null;
            Exception ex = null;
            try
            {
                // A rooted name is tried as given, and neither the default directory nor the path
                // list is searched.
                if (Path.IsPathRooted(filename))
                {
                    paths.Add(filename);
                }
                else
                {
                    if (String.IsNullOrEmpty(State.Default))
                        paths.Add(Path.GetFullPath(filename));
                    else
                        paths.Add(Path.Combine(State.Default, filename));

                    foreach (String s in State.PathArray)
                    {
                        paths.Add(Path.Combine(s, filename));
                    }
                }
            }
            catch (Exception e)
            {
                // If building the candidate list throws, for example on an invalid path or a null
                // path array, no open is tried and that exception is rethrown below.
                paths.Clear();
                ex = e;
            }

            // Candidates are tried in order, and only "file not found" and "directory not found"
            // move on to the next one. The first of those is kept for the final throw. Any other
            // exception, such as a sharing or access failure, leaves this method at once.
            foreach (var path in paths)
            {
                try
                {
                    if (forceFileStream)
                    {
                        fs = new System.IO.FileStream(
                            path,
                            System.IO.FileMode.Open,    //cMode: System.IO.FileMode.Open, System.IO.FileMode.Create
                            (m_fReadOnly ? System.IO.FileAccess.Read : System.IO.FileAccess.ReadWrite),    //cAccess: System.IO.FileAccess.Read, System.IO.FileAccess.ReadWrite
                            (m_fShared ? System.IO.FileShare.ReadWrite : System.IO.FileShare.None), 4096,
                            System.IO.FileOptions.RandomAccess);
                    }
                    else
                    {
                        fs = CreateFileStream(
                            path,
                            System.IO.FileMode.Open,    //cMode: System.IO.FileMode.Open, System.IO.FileMode.Create
                            (m_fReadOnly ? System.IO.FileAccess.Read : System.IO.FileAccess.ReadWrite),    //cAccess: System.IO.FileAccess.Read, System.IO.FileAccess.ReadWrite
                            (m_fShared ? System.IO.FileShare.ReadWrite : System.IO.FileShare.None), 4096,
                            System.IO.FileOptions.RandomAccess);
                    }
                    if (fs != null)
                    {
                        // The caller's name is replaced by the full path of the file that was
                        // opened.
                        filename = System.IO.Path.GetFullPath(path);
                        break;
                    }
                }
                catch (System.IO.FileNotFoundException fnfe)
                {
                    if (ex == null)
                        ex = fnfe;
                }
                catch (System.IO.DirectoryNotFoundException e2)
                {
                    if (ex == null)
                        ex = e2;
                }
            }
            // ex holds the first "not found" exception from the loop, or the error from building
            // the candidate list.
            if (fs == null)
                throw ex;
            return fs;
        }


        #region Runtime settings

        /// <summary>SET ANSI setting of the runtime.</summary>
        public static Boolean RT_Ansi
        {
            get { return State.Ansi; }
            set { State.Ansi = value; }
        }

        /// <summary>BLOB circular reference setting of the runtime.</summary>
        public static Boolean RT_BlobCircularRef
        {
            get { return State.BlobCircularRef; }
        }

        /// <summary>SET AUTOOPEN setting of the runtime.</summary>
        public static Boolean RT_AutoOpen
        {
            get { return State.AutoOpen; }
        }

        /// <summary>SET AUTOSHARE setting of the runtime.</summary>
        public UInt32 RT_AutoShare
        {
            get { return State.AutoShare; }
        }

        /// <summary>SET AUTOORDER setting of the runtime.</summary>
        public static Boolean RT_AutoOrder
        {
            get { return State.AutoOrder; }
        }

        /// <summary>SET DELETED setting of the runtime.</summary>
        public static Boolean RT_Deleted
        {
            get { return State.Deleted; }
        }

        /// <summary>SET DEFAULT setting of the runtime.</summary>
        public static String RT_Default
        {
            get { return State.Default; }
        }

        /// <summary>Default RDD of the runtime.</summary>
        public static String RT_DefaultRDD
        {
            get { return State.DefaultRDD; }
        }

        /// <summary>DOS codepage of the runtime.</summary>
        public static UInt32 RT_DosCodePage
        {
            get { return State.DosCodePage; }
        }

        /// <summary>Error information of the runtime.</summary>
        public static ErrorInfo RT_ErrInfo
        {
            get { return State.ErrInfo; }
            set { State.ErrInfo = value; }
        }

        /// <summary>SET EXACT setting of the runtime.</summary>
        public static Boolean RT_Exact
        {
            get { return State.Exact; }
        }

        /// <summary>SET EXCLUSIVE setting of the runtime.</summary>
        public static Boolean RT_Exclusive
        {
            get { return State.Exclusive; }
        }

        /// <summary>FoxPro-style locking setting of the runtime.</summary>
        public static Boolean RT_FoxLock
        {
            get { return State.FoxLock; }
        }

        /// <summary>Last error of the runtime.</summary>
        public static Exception RT_LastError
        {
            get { return State.LastError; }
            set { State.LastError = value; }
        }

        /// <summary>Number of lock retries of the runtime.</summary>
        public static UInt32 RT_LockRetries
        {
            get { return State.LockRetries; }
        }

        /// <summary>Default memo extension of the runtime.</summary>
        public static String RT_MemoExt
        {
            get { return State.MemoExt; }
        }

        /// <summary>Memo block size of the runtime.</summary>
        public static UInt32 RT_MemoBlockSize
        {
            get { return State.MemoBlockSize; }
        }

        /// <summary>Network error status of the runtime.</summary>
        public static Boolean RT_NetErr
        {
            get { return State.NetErr; }
            set { State.NetErr = value; }
        }

        /// <summary>High performance locking setting of the runtime.</summary>
        public static Boolean RT_HPLocking
        {
            get { return State.HPLocking; }
        }

        /// <summary>New index lock setting of the runtime.</summary>
        public static Boolean RT_NewIndexLock
        {
            get { return State.NewIndexLock; }
        }

        /// <summary>SET OPTIMIZE setting of the runtime.</summary>
        public static Boolean RT_Optimize
        {
            get { return State.Optimize; }
        }

        /// <summary>SET PATH setting of the runtime.</summary>
        public static String RT_Path
        {
            get { return State.Path; }
        }

        /// <summary>Sets RDD information in the runtime.</summary>
        public static Boolean RT_SetRddInfo(Int32 nOrdinal, ref Object oValue)
        {
            return State.SetRddInfo(nOrdinal, ref oValue);
        }

        /// <summary>Strict read setting of the runtime.</summary>
        public static Boolean RT_StrictRead
        {
            get { return State.StrictRead; }
        }

        /// <summary>SET UNIQUE setting of the runtime.</summary>
        public static Boolean RT_Unique
        {
            get { return State.Unique; }
        }

        /// <summary>Windows codepage of the runtime.</summary>
        public static UInt32 RT_WinCodePage
        {
            get { return State.WinCodePage; }
        }

        /// <summary>RDD codepage of the runtime.</summary>
        public static UInt32 RT_RddCodePage
        {
            get { return State.RddCodePage; }
        }

        #endregion


		#region File IO 

        public static FileStream CreateFileStream(
            String path,
            System.IO.FileMode mode,
            System.IO.FileAccess access,
            System.IO.FileShare share, Int32 bufferSize, System.IO.FileOptions options )
        {
            // A plain FileStream is used on Windows CE or when the runtime switch is off.
            // Otherwise a WFileStream is built.
            if( State.Platform == PlatformID.WinCE || ! State.UseWinApiFileStream )
                return new System.IO.FileStream( path, mode, access, share, bufferSize, options );
            else
                return CreateWFileStream( path, mode, access, share, bufferSize, options );
        }

		public static FileStream CreateWFileStream(
			String path,
			System.IO.FileMode mode,
			System.IO.FileAccess access,
			System.IO.FileShare share, Int32 bufferSize, System.IO.FileOptions options )
		{
			return new WFileStream( path, mode, access, share, bufferSize, options );
		}

        #endregion
    }

}
