#pragma warning disable 1591
namespace Vulcan.RDD
{
    using System;

    /// <summary>General error codes of the runtime and the drivers.</summary>
    public enum GenCodes
    {
        EG_UNKNOWN = 0,
        EG_ARG = 1,
        EG_BOUND = 2,
        EG_ZERODIV = 5,
        EG_SYNTAX = 7,
        EG_NOVAR = 14,
        EG_CREATE = 20,
        EG_OPEN = 21,
        EG_UNSUPPORTED = 30,
        EG_CORRUPTION = 32,
        EG_DATATYPE = 33,
        EG_DATAWIDTH = 34,
        EG_SHARED = 37,
        EG_UNLOCKED = 38,
        EG_READONLY = 39,
        EG_APPENDLOCK = 40
    }

    /// <summary>Driver error subcodes.</summary>
    public enum SubCodes
    {
        EDB_OPEN = 1001,
        EDB_CREATE = 1004,
        EDB_FIELDNAME = 1009,
        EDB_BADALIAS = 1010,
        EDB_EXPRESSION = 1025,
        EDB_NOFIELDS = 1026,
        EDB_WRONGFIELDNAME = 1027,
        EDB_DRIVERLOAD = 1028,
        ERDD_UNSUPPORTED = 1029,
        EDB_DATATYPE = 1020,
        EDB_DATAWIDTH = 1021,
        EDB_UNLOCKED = 1022,
        EDB_SHARED = 1023,
        EDB_APPENDLOCK = 1024,
        EDB_READONLY = 1040
    }

    /// <summary>Ordinals of RDDBase.Info (DBInfo()).</summary>
    public enum DBInfo
    {
        DBI_CANPUTREC = 2,
        DBI_SETDELIMITER = 6,
        DBI_GETLOCKARRAY = 8,
        DBI_CHILDCOUNT = 22,
        DBI_FULLPATH = 24,
        DBI_ISANSI = 25,
        DBI_BOF = 26,
        DBI_EOF = 27,
        DBI_DBFILTER = 28,
        DBI_FOUND = 29,
        DBI_FCOUNT = 30,
        DBI_LOCKCOUNT = 31,
        DBI_ALIAS = 33,
        DBI_GETSCOPE = 34,
        DBI_SHARED = 36,
        DBI_READONLY = 41,
        DBI_DB_VERSION = 101,
        DBI_VO_MACRO_SYNTAX = 105,
        DBI_RDD_OBJECT = 106
    }

    /// <summary>Ordinals of RDDBase.FieldInfo (DBFieldInfo()).</summary>
    public enum DBFieldInfo
    {
        DBS_NAME = 1,
        DBS_TYPE = 2,
        DBS_LEN = 3,
        DBS_DEC = 4,
        DBS_ALIAS = 5,
        DBS_PROPERTIES = 6,
        DBS_STRUCT = 998,
        DBS_DBSTRUCT = 999
    }

    /// <summary>Ordinals of RDDBase.RecInfo (DBRecordInfo()).</summary>
    public enum DBRecordInfo
    {
        DBRI_DELETED = 1,
        DBRI_LOCKED = 2,
        DBRI_RECNO = 4,
        DBRI_UPDATED = 5
    }

    /// <summary>Ordinals of RDDBase.OrderInfo (DBOrderInfo()).</summary>
    public enum DBOrderInfo
    {
        DBOI_CONDITION = 1,
        DBOI_EXPRESSION = 2,
        DBOI_POSITION = 3,
        DBOI_RECNO = 4,
        DBOI_NAME = 5,
        DBOI_NUMBER = 6,
        DBOI_BAGNAME = 7,
        DBOI_BAGEXT = 8,
        DBOI_ORDERCOUNT = 9,
        DBOI_KEYCOUNT = 26
    }

    /// <summary>Lock modes of RDDBase.HeaderLock.</summary>
    public enum LockMode
    {
        Lock = 1,
        Unlock = 2
    }

    /// <summary>The active filter of a work area.</summary>
    public struct DBFILTERINFO
    {
        public Vulcan.Runtime.ICodeblock itmCobExpr;
        public string abFilterText;
        public bool fFilter;
    }

    /// <summary>One field copied by Trans: source field to destination field, 0-based.</summary>
    public struct DBTRANSITEM
    {
        public uint uiSource;
        public uint uiDest;
    }

    /// <summary>One key of a sort: the field and its SF_* flags.</summary>
    public class DBSORTITEM
    {
        public uint uiField;
        public uint uiFlags;
    }

    /// <summary>A lock request and its result.</summary>
    public struct DBLOCKINFO
    {
        public object itmRecID;
        public uint uiMethod;
        public bool fResult;
    }
}

namespace Vulcan
{
    /// <summary>One field of a join: work area and 0-based field position.</summary>
    public struct _JOINFIELD
    {
        public uint uiSrcSel;
        public uint uiSrcPos;
    }
}
#pragma warning restore 1591
