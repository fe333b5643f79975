/*
 * Data holders that pass scope, evaluation, order, seek, sort, relation, open and transfer
 * settings to and from RDD code, with no logic beyond setup and a few helpers. DBEVALINFO and
 * DBTRANSINFO each create their own DBSCOPEINFO in the constructor. DBSORTINFO creates a
 * DBTRANSINFO, which brings its own DBSCOPEINFO, so callers fill in nested fields without
 * allocating them. DBFFIELD is a value type that describes one field and keeps its type as the
 * uppercase type letter.
 */
using System;
using System.Text;

namespace Vulcan.RDD
{
    // Database work area scope
    public class DBSCOPEINFO
    {
        public Vulcan.Runtime.ICodeblock itmCobFor;
        public string lpstrFor;
        public Vulcan.Runtime.ICodeblock itmCobWhile;
        public string lpstrWhile;
        public int lNext;
        public Object itmRecID;
        public bool fRest;
        public bool fIgnoreFilter;
        public bool fIncludeDeleted;
        public bool fLast;
        public bool fIgnoreDuplicates;

        /// <summary>
        /// Resets every field to its default so one instance can be reused for a new scope without
        /// leftover For/While blocks, record limits or flags.
        /// </summary>
        public void Clear()
        {
            itmCobFor = null;
            lpstrFor = null;
            itmCobWhile = null;
            lpstrWhile = null;
            lNext = 0;
            itmRecID = null;
            fRest = false;
            fIgnoreFilter = false;
            fIncludeDeleted = false;
            fLast = false;
            fIgnoreDuplicates = false;
        }
    }

    public class DBEVALINFO
    {
        public Vulcan.Runtime.ICodeblock itmBlock;
        public DBSCOPEINFO dbsci;

        public DBEVALINFO()
        {
            // The scope object is created here so callers can set dbsci fields directly; itmBlock
            // stays null until assigned.
            dbsci = new DBSCOPEINFO();
        }
    }

	public class DBORDERCONDINFO
	{
		public bool fActive;
		public string abFor;
		public Vulcan.Runtime.ICodeblock itmCobFor;
		public Vulcan.Runtime.ICodeblock itmCobWhile;
		public Vulcan.Runtime.ICodeblock itmCobEval;
		public int lStep;
		public int lStartRecno;
		public int lNextCount;
		public int lRecno;
		public bool fRest;
		public bool fDescending;
		public bool fScoped;
		public bool fAll;
		public bool fAdditive;
		public bool fUseCurrent;
		public bool fCustom;
		public bool fNoOptimize;
	}

    public struct DBFFIELD
    {
        /// <summary>
        /// Each member's value is the character code of its type letter, so a char cast to
        /// FieldType maps straight to a member; a letter not listed still casts, and ToString then
        /// prints its number instead of a name.
        /// </summary>
        public enum FieldType
        {
            Unknown		= 0,
            Character	= 'C',
            Memo		= 'M',
            Date		= 'D',
            Logic		= 'L',
            Number		= 'N',
            VOObject	= 'O',

            FoxCurrency = 'Y',
            FoxDouble	= 'B',
            FoxFloat	= 'F',
            FoxInteger	= 'I',
            FoxDateTime = 'T',
            FoxPicture	= 'P'
        }
        public string fieldName;
        public FieldType fieldType;
        public uint fieldLength;
        public uint fieldDecimals;
        public string fieldAlias;

        public DBFFIELD(string name, FieldType type, uint length, uint decimals)
        {
            fieldName = name;
            fieldType = type;
            fieldLength = length;
            fieldDecimals = decimals;
            // The alias starts out equal to the field name in both constructors.
            fieldAlias = name;
        }

        public DBFFIELD(string name, string type, uint length, uint decimals)
        {
            fieldName = name;
			// Only the first character of type is used, uppercased, so "n" and "Numeric" both
			// become Number ('N'); an empty string throws IndexOutOfRangeException at type[0], and
			// the letter is cast without checking it against the enum.
			fieldType = (FieldType) Char.ToUpper(type[0]);
            fieldLength = length;
            fieldDecimals = decimals;
            fieldAlias = name;
        }

        public override string ToString()
        {
            // Example output: "Field name: AGE, alias: AGE, type: Number, length: 3, decimals: 0".
            StringBuilder sb = new StringBuilder("Field name: ");
            sb.Append(fieldName);
            sb.Append(", alias: ");
            sb.Append(fieldAlias);
            sb.Append(", type: ");
            sb.Append(fieldType.ToString());
            sb.Append(", length: ");
            sb.Append(fieldLength);
            sb.Append(", decimals: ");
            sb.Append(fieldDecimals);
            return sb.ToString();
        }

        public bool SameTypeAs(DBFFIELD rhs)
        {
            // Compares only type, length and decimals, so two differently named N fields of length
            // 10 with 2 decimals count as the same type.
            return fieldType == rhs.fieldType
                && fieldLength == rhs.fieldLength
                && fieldDecimals == rhs.fieldDecimals;
        }
    }

    public class DBORDERINFO
    {
        public string sBagName;
        public Object itmOrder;
        public Object itmCobExpr;
        public Object itmResult;
        public bool fAllTags;
    }

    public class DBTRANSINFO
    {
        public RDDBase lpaSource;
        public RDDBase lpaDest;
        public DBSCOPEINFO dbsci;
        public int uiFlags;
        /// <summary>
        /// These flag values are distinct bits (1 and 2), so both can be set together in uiFlags.
        /// </summary>
        public const int DBTF_MATCH = 1;
        public const int DBTF_PUTREC = 2;
        /// <summary>
        /// The constructor does not set this count, so it stays 0 until a caller sets it, apart
        /// from lpTransItems.Length.
        /// </summary>
        public uint uiItemCount;
        public DBTRANSITEM[] lpTransItems;

        public DBTRANSINFO(uint itemCount)
        {
            // A uint above int.MaxValue wraps to a negative size in this cast, and the array
            // creation then throws OverflowException.
            lpTransItems = new DBTRANSITEM[(int)itemCount];
            dbsci = new DBSCOPEINFO();
        }
    }

    public class DBSEEKINFO
    {
        public Object lpval;
        public bool fSoft;
        public bool fLast;
    }

    public class DBSORTINFO
    {
        public DBTRANSINFO dbtri;
        public DBSORTITEM[] lpdbsItem;
        public int uiItemCount;

        public DBSORTINFO(uint transItemCount, uint sortItemCount)
        {
            dbtri = new DBTRANSINFO(transItemCount);
            lpdbsItem = new DBSORTITEM[(int)sortItemCount];
            // Unlike DBTRANSINFO, the sort item count is stored here to match the array length.
            uiItemCount = (int)sortItemCount;
        }
    }

    public class DBRELINFO
    {
        public Vulcan.Runtime.ICodeblock itmCobExpr;
        public string abKey;
        public RDDBase lpaParent;
        public RDDBase lpaChild;
    }

    public class DBOPENINFO
    {
        public uint uiArea;
        public string sName;
        public string sExt;
        public string sAlias;
        public bool fShared;
        public bool fReadOnly;

        public DBOPENINFO()
        {
        }

        /// <summary>
        /// This constructor leaves sExt null; the parameterless one leaves every field at its
        /// default.
        /// </summary>
        public DBOPENINFO(string fileName, string alias, uint area, bool isShared, bool isReadOnly)
        {
            sName = fileName;
            sAlias = alias;
            uiArea = area;
            fShared = isShared;
            fReadOnly = isReadOnly;
        }
    }

    public class DBORDERCREATEINFO
    {
        /// <summary>
        /// Condition settings are held by reference and are not created here, so this stays null
        /// until a caller supplies one.
        /// </summary>
        public DBORDERCONDINFO lpdbOrdCondInfo;
        public string abBagName;
        public Object itmOrder;
        public bool fUnique;
        public Vulcan.Runtime.ICodeblock itmCobExpr;
        public string abExpr;
    }
}
