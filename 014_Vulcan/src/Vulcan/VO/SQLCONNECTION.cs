/*
 * Wraps one ODBC environment handle and one connection handle and manages their life. The
 * constructor allocates the environment and then the connection, applies the cursor, access-mode
 * and isolation defaults through SetConnectOption, and connects when it is given a data source
 * string. Connect copies the data source, user and password into native zero-terminated buffers,
 * calls SQLConnect, and on success runs the capability checks and builds ConnectString. Statements
 * are tracked in aStmts through __RegisterStmt and __UnregisterStmt. Every failure is recorded in
 * the shared oErrInfo, whose ErrorFlag decides what ErrInfo and Status return. __Free tears down
 * in the order Disconnect, connection handle, environment.
 */
using System;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Internal;
using QuasaTecFuncs;
using VulcanVOWin32APILibrary;


namespace Vulcan.VO
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public unsafe partial class SQLConnection
	{
		// Fields
		private string cSourceName;
		private string cUser;
		private string cAuthString;
		/// <summary>
		/// Built only after a successful Connect, as "DSN=source", then ";UID=user" and
		/// ";PWD=password" when those are not empty.
		/// </summary>
		private string cConnectString;
		/// <summary>
		/// Native ODBC handles: hDbc is what SQLConnect uses, and both handles are exposed as
		/// IntPtr values through EnvHandle and ConnHandle.
		/// </summary>
		private void* hEnv;
		private void* hDbc;
		/// <summary>
		/// Shared error record: failing calls either replace it or fill it in, and successful
		/// Connect and __Transact calls clear its ErrorFlag.
		/// </summary>
		private SQLErrorInfo oErrInfo;
		/// <summary>
		/// While true, the DataSource, UserID and Password setters refuse changes and throw, and
		/// Connect will not connect again.
		/// </summary>
		private bool lConnFlag;
		/// <summary>
		/// Set from the result of the ODBC cursor option call in ODBCCursors, and may also be
		/// overwritten directly through ScrollCsr.
		/// </summary>
		private bool lScrollCsr;
		private bool lPositionOps;
		private int nConcurrency;
		private bool lConnOverride;
		private bool lEnvOverride;
		/// <summary>
		/// A 1-based array of registered statements that holds each statement at most once.
		/// </summary>
		private Vulcan.__Array aStmts;
		private string cIdentifierQuoteChar;
		// Exported Fields
		public int nActiveStmts;
		public bool lSelect4Update;
		public bool lUseSingleConnection;
		// Protected Fields
		protected int nODBCCursors;
		protected int nAccessMode;
		protected int nIsolationOption;

		// Constants
		private const int XSQL_SUCCESS = 0;
		private const int XSQL_SUCCESS_INFO = 1;
		private const ushort SQL_COMMIT = 0;
		private const ushort SQL_ROLLBACK = 1;
		private const int SQL_DROP = 1;
		/// <summary>
		/// Passed as every string length in SQLConnect, so the driver reads each buffer up to its
		/// terminating zero byte.
		/// </summary>
		private const short SQL_NTS = -3;
		private const int SQL_AUTOCOMMIT = 102;
		private const uint SQL_AUTOCOMMIT_OFF = 0;
		private const uint SQL_AUTOCOMMIT_ON = 1;
		private const int SQL_ACCESS_MODE = 101;
		private const uint SQL_MODE_READ_WRITE = 0;
		private const uint SQL_MODE_READ_ONLY = 1;
		private const int SQL_TXN_ISOLATION = 108;
		private const uint SQL_TXN_READ_UNCOMMITTED = 1;
		private const uint SQL_TXN_READ_COMMITTED = 2;
		private const uint SQL_TXN_REPEATABLE_READ = 4;
		private const uint SQL_TXN_SERIALIZABLE = 8;
		private const uint SQL_TXN_VERSIONING = 16;
		private const int SQL_ODBC_CURSORS = 110;
		private const uint SQL_CUR_USE_IF_NEEDED = 0;
		private const uint SQL_CUR_USE_ODBC = 1;
		private const uint SQL_CUR_USE_DRIVER = 2;
		private const int SQL_CONCUR_READ_ONLY = 1;
		private const int SQL_CONCUR_LOCK = 2;
		private const int SQL_CONCUR_ROWVER = 3;
		private const int SQL_CONCUR_VALUES = 4;
		private const uint EG_ERROR = 2;
		/// <summary>
		/// Resource ids that __CavoStr resolves into message, subsystem and state texts.
		/// </summary>
		private const uint __CAVOSTR_SQLRDD = 5601;
		private const uint __CAVOSTR_SQLCONNECT_CONNECTED = 5606;
		private const uint __CAVOSTR_SQLCONNECT = 5610;
		private const uint __CAVOSTR_INTERNALERROR = 5611;

		// Methods
		public virtual void __CloseExtraStmt(SQLStatement oStmt)
		{
			// Drops the statement handle first, then, if the statement belongs to a different
			// connection (such as one made by __GetExtraStmt), sends __Free to that connection so
			// its handles are released too.
			SQLStatement oDoomedStmt;
			oDoomedStmt = oStmt;
			oDoomedStmt.FreeStmt((Vulcan.__Usual)SQL_DROP);
			if (oDoomedStmt.Connection != new Vulcan.__Usual(this))
			{
				QuasaTecFuncs.Functions.__InternalSend(oDoomedStmt.Connection, "__Free", new Vulcan.__Usual[0]);
			}
			return;
		}

		public virtual bool __Transact(ushort nType)
		{
			int SQLRetCode;
			bool lRetValue = false;
			// With a null environment and a valid connection handle, SQLTransact commits or rolls
			// back work on this connection only.
			SQLRetCode = VulcanVOWin32APILibrary.Functions.SQLTransact(null, (void*)ConnHandle, nType);
			// Only exactly 0 counts as success; any other code, including 1, produces a new error
			// record.
			if (SQLRetCode == XSQL_SUCCESS)
			{
				this.oErrInfo.ErrorFlag = (Vulcan.__Usual)false;
				lRetValue = true;
			}
			else
			{
				// Replaces the shared record with one tagged TRANSACT and built from both handles,
				// then stores the raw return code.
				this.oErrInfo = new SQLErrorInfo(new Vulcan.__Usual(this), (Vulcan.__Usual)new Vulcan.__Symbol("TRANSACT"), EnvHandle, ConnHandle, (Vulcan.__Usual)IntPtr.Zero);
				oErrInfo.ReturnCode = (Vulcan.__Usual)SQLRetCode;
			}
			return lRetValue;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual Vulcan.__Usual Commit(params Vulcan.__Usual[] args)
		{
			return (Vulcan.__Usual)this.__Transact(SQL_COMMIT);
		}

		public virtual Vulcan.__Usual DataSource
		{
			set
			{
				// Credentials and source can change only while disconnected; otherwise an error is
				// generated from the shared record and thrown.
				if (!lConnFlag)
				{
					cSourceName = (string)value;
				}
				else
				{
					oErrInfo = this.__GenerateSqlError(QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLCONNECT_CONNECTED), new Vulcan.__Symbol("DATASOURCE"));
					oErrInfo.Throw();
				}
			}
			get
			{
				return (Vulcan.__Usual)cSourceName;
			}
		}

		public virtual Vulcan.__Usual Password
		{
			set
			{
				if (!lConnFlag)
				{
					cAuthString = (string)value;
				}
				else
				{
					oErrInfo = this.__GenerateSqlError(QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLCONNECT_CONNECTED), new Vulcan.__Symbol("PASSWORD"));
					oErrInfo.Throw();
				}
			}
			get
			{
				return (Vulcan.__Usual)cAuthString;
			}
		}

		public virtual Vulcan.__Usual UserID
		{
			get
			{
				return (Vulcan.__Usual)cUser;
			}
			set
			{
				if (!lConnFlag)
				{
					cUser = (string)value;
				}
				else
				{
					oErrInfo = this.__GenerateSqlError(QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLCONNECT_CONNECTED), new Vulcan.__Symbol("USERID"));
					oErrInfo.Throw();
				}
			}
		}

		public virtual bool __Free()
		{
			// The order matters: the connection is closed before its handle is freed, and the
			// environment is freed last because the connection handle was allocated from it.
			this.Disconnect();
			this.__FreeConnect();
			return this.__FreeEnv();
		}

		public virtual Vulcan.__Usual IdentifierQuoteChar
		{
			get
			{
				return (Vulcan.__Usual)cIdentifierQuoteChar;
			}
			set
			{
				cIdentifierQuoteChar = (string)value;
			}
		}

		public virtual SQLErrorInfo __GenerateSqlError(string cErrorString, Vulcan.__Symbol symMethod)
		{
			// The message is the connect prefix, then the class name, ":", the method symbol, a
			// space and the text, for example "<prefix>SQLCONNECTION:CONNECT <text>".
			oErrInfo.ErrorMessage = (Vulcan.__Usual)string.Concat(QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLCONNECT), QuasaTecFuncs.Functions.Symbol2String(QuasaTecFuncs.Functions.ClassName(this)), ":", QuasaTecFuncs.Functions.Symbol2String(symMethod), " ", cErrorString);
			// NativeError and ReturnCode of 0 mark the error as raised internally rather than by
			// the driver; the same shared object is changed in place and returned.
			oErrInfo.NativeError = (Vulcan.__Usual)0;
			oErrInfo.SQLState = (Vulcan.__Usual)QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_INTERNALERROR);
			oErrInfo.ErrorFlag = (Vulcan.__Usual)true;
			oErrInfo.SubSystem = QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLRDD);
			oErrInfo.MethodSelf = this;
			oErrInfo.FuncSym = symMethod;
			oErrInfo.CallFuncSym = symMethod;
			oErrInfo.Severity = EG_ERROR;
			oErrInfo.ReturnCode = (Vulcan.__Usual)0;
			return oErrInfo;
		}

		public virtual SQLStatement __GetExtraStmt(string cStmtText)
		{
			SQLStatement oStmt;
			SQLConnection oConnection;
			// A driver limited to one active statement needs a second connection, which is opened
			// with the same source, user and password; the constructor connects at once because
			// the source is passed as a string.
			if (nActiveStmts == 1)
			{
				oConnection = new SQLConnection((Vulcan.__Usual)cSourceName, (Vulcan.__Usual)cUser, (Vulcan.__Usual)cAuthString);
				if (!(bool)oConnection.Connected)
				{
					// Callers must handle a null result when the extra connection could not
					// connect.
					oStmt = null;
					return oStmt;
				}
			}
			else
			{
				oConnection = this;
			}
			oStmt = new SQLStatement((Vulcan.__Usual)cStmtText, new Vulcan.__Usual(oConnection));
			return oStmt;
		}

		public virtual Vulcan.__Usual Status
		{
			get
			{
				Vulcan.VO.HyperLabel hErrStat = null;
				// With no pending error, the result wraps a null HyperLabel.
				if ((bool)oErrInfo.ErrorFlag)
				{
					hErrStat = new Vulcan.VO.HyperLabel((Vulcan.__Usual)oErrInfo.FuncSym, oErrInfo.SQLState, (Vulcan.__Usual)(QuasaTecFuncs.Functions.Symbol2String(QuasaTecFuncs.Functions.ClassName(oErrInfo.MethodSelf)) + ": ") + oErrInfo.ErrorMessage);
				}
				return new Vulcan.__Usual(hErrStat);
			}
		}

		public virtual bool __RegisterStmt(SQLStatement oStmt)
		{
			uint nStmt;
			bool lFound;
			uint nStmts;
			lFound = false;
			// Linear 1-based search that skips NIL entries; a statement is appended only if it is
			// not already present, and the method always returns true.
			nStmts = QuasaTecFuncs.Functions.ALen(aStmts);
			nStmt = 1;
			while (nStmt <= nStmts)
			{
				if (Vulcan.__Usual.__InexactNotEquals(aStmts.__GetElement((int)nStmt - 1), Vulcan.__Usual._NIL) && aStmts.__GetElement((int)nStmt - 1) == new Vulcan.__Usual(oStmt))
				{
					lFound = true;
					break;
				}
				nStmt++;
			}
			if (!lFound)
			{
				QuasaTecFuncs.Functions.AAdd(aStmts, new Vulcan.__Usual(oStmt));
			}
			return true;
		}

		public virtual Vulcan.__Usual ConnectString
		{
			get { return (Vulcan.__Usual)cConnectString; }
		}

		public virtual Vulcan.__Usual IsolationOption
		{
			get
			{
				return (Vulcan.__Usual)nIsolationOption;
			}
			set
			{
				// Only the five isolation bit values 1, 2, 4, 8 and 16 are accepted; any other
				// value is silently ignored, and an accepted value is stored whatever
				// SetConnectOption returns.
				if (QuasaTecFuncs.Functions.IsNumeric(value) && (value == (Vulcan.__Usual)SQL_TXN_READ_UNCOMMITTED || value == (Vulcan.__Usual)SQL_TXN_READ_COMMITTED || value == (Vulcan.__Usual)SQL_TXN_REPEATABLE_READ || value == (Vulcan.__Usual)SQL_TXN_SERIALIZABLE || value == (Vulcan.__Usual)SQL_TXN_VERSIONING))
				{
					this.SetConnectOption((Vulcan.__Usual)SQL_TXN_ISOLATION, value);
					nIsolationOption = (int)value;
				}
			}
		}

		public virtual bool __UnregisterStmt(SQLStatement oStmt)
		{
			bool lFound;
			uint nStmts;
			uint nStmt;
			lFound = false;
			nStmts = QuasaTecFuncs.Functions.ALen(aStmts);
			nStmt = 1;
			while (nStmt <= nStmts)
			{
				if (Vulcan.__Usual.__InexactNotEquals(aStmts.__GetElement((int)nStmt - 1), Vulcan.__Usual._NIL) && aStmts.__GetElement((int)nStmt - 1) == new Vulcan.__Usual(oStmt))
				{
					// ADel shifts later entries left and leaves NIL at the end, and ASize then
					// trims it; for example {A,B,C} with B removed becomes {A,C,NIL} and then
					// {A,C}.
					QuasaTecFuncs.Functions.ADel(aStmts, nStmt);
					QuasaTecFuncs.Functions.ASize(aStmts, nStmts - 1);
					lFound = true;
					break;
				}
				nStmt++;
			}
			return lFound;
		}

		public virtual Vulcan.__Usual AccessMode
		{
			set
			{
				// Only read-only (1) or read-write (0) is passed to the driver and stored; any
				// other value is ignored.
				if (QuasaTecFuncs.Functions.IsNumeric(value) && (value == (Vulcan.__Usual)SQL_MODE_READ_ONLY || value == (Vulcan.__Usual)SQL_MODE_READ_WRITE))
				{
					this.SetConnectOption((Vulcan.__Usual)SQL_ACCESS_MODE, value);
					nAccessMode = (int)value;
				}
			}
			get
			{
				return (Vulcan.__Usual)nAccessMode;
			}
		}

		~SQLConnection()
		{
			// The finalizer only disconnects; freeing the handles is left to __Free.
			this.Disconnect();
			return;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual Vulcan.__Usual BeginTransaction(params Vulcan.__Usual[] args)
		{
			// Turning autocommit off holds later work open until Commit or Rollback;
			// EndTransaction turns autocommit back on.
			return this.SetConnectOption((Vulcan.__Usual)SQL_AUTOCOMMIT, (Vulcan.__Usual)SQL_AUTOCOMMIT_OFF);
		}

		[ClipperCallingConvention(new string[] { "cDataSource", "cUserID", "cPassword" })]
		public virtual Vulcan.__Usual Connect(params Vulcan.__Usual[] args)
		{
			Vulcan.__Usual cDataSource = default(Vulcan.__Usual);
			Vulcan.__Usual cUserID = default(Vulcan.__Usual);
			Vulcan.__Usual cPassword = default(Vulcan.__Usual);
			bool lRet = false;
			short SQLRetCode;
			uint nLen;
			Vulcan.__Psz pszSource, pszUser, pszPassword;
			// Arguments are positional: data source, user id, password, and missing ones stay NIL
			// until Default turns them into "".
			if (args != null && args.Length > 0)
			{
				cDataSource = args[0];
				if (args.Length > 1)
				{
					cUserID = args[1];
					if (args.Length > 2)
					{
						cPassword = args[2];
					}
				}
			}
			QuasaTecFuncs.Functions.Default(ref cDataSource, (Vulcan.__Usual)"");
			QuasaTecFuncs.Functions.Default(ref cUserID, (Vulcan.__Usual)"");
			QuasaTecFuncs.Functions.Default(ref cPassword, (Vulcan.__Usual)"");
			// Connecting while already connected only records an error in oErrInfo without
			// throwing, and false is returned.
			if (!lConnFlag)
			{
				cSourceName = (string)cDataSource;
				cUser = (string)cUserID;
				cAuthString = (string)cPassword;
				nLen = (uint)cSourceName.Length;
				// Allocates one extra byte for the terminator; for "Sales" that is 6 bytes, and an
				// empty string gets a single zero byte.
				pszSource = (Vulcan.__Psz)QuasaTecFuncs.Functions.MemAlloc(nLen + 1);
				if (pszSource == new Vulcan.__Psz((string)null))
				{
					VulcanVOSQLClasses.Functions.SQLThrowOutOfMemoryError();
					return (Vulcan.__Usual)false;
				}
				if (nLen > 0)
				{
					QuasaTecFuncs.Functions.MemCopyString((void*)pszSource, cSourceName, nLen);
				}
				else
				{
					QuasaTecFuncs.Functions.MemSet((void*)pszSource, (byte)0, 1);
				}

				nLen = (uint)cUser.Length;
				pszUser = (Vulcan.__Psz)QuasaTecFuncs.Functions.MemAlloc(nLen + 1);
				// On a failed allocation, the buffers allocated earlier are freed before the
				// out-of-memory error is raised.
				if (pszUser == new Vulcan.__Psz((string)null))
				{
					QuasaTecFuncs.Functions.MemFree((void*)pszSource);
					VulcanVOSQLClasses.Functions.SQLThrowOutOfMemoryError();
					return (Vulcan.__Usual)false;
				}
				if (nLen > 0)
				{
					QuasaTecFuncs.Functions.MemCopyString((void*)pszUser, cUser, nLen);
				}
				else
				{
					QuasaTecFuncs.Functions.MemSet((void*)pszUser, (byte)0, 1);
				}

				nLen = (uint)cAuthString.Length;
				pszPassword = (Vulcan.__Psz)QuasaTecFuncs.Functions.MemAlloc(nLen + 1);
				if (pszPassword == new Vulcan.__Psz((string)null))
				{
					QuasaTecFuncs.Functions.MemFree((void*)pszUser);
					QuasaTecFuncs.Functions.MemFree((void*)pszSource);
					VulcanVOSQLClasses.Functions.SQLThrowOutOfMemoryError();
					return (Vulcan.__Usual)false;
				}
				if (nLen > 0)
				{
					QuasaTecFuncs.Functions.MemCopyString((void*)pszPassword, cAuthString, nLen);
				}
				else
				{
					QuasaTecFuncs.Functions.MemSet((void*)pszPassword, (byte)0, 1);
				}

				SQLRetCode = VulcanVOWin32APILibrary.Functions.SQLConnect(hDbc, pszSource, SQL_NTS, pszUser, SQL_NTS, pszPassword, SQL_NTS);
				// The native copies are freed right after the call, whether or not the connection
				// succeeded.
				QuasaTecFuncs.Functions.MemFree((void*)pszSource);
				QuasaTecFuncs.Functions.MemFree((void*)pszUser);
				QuasaTecFuncs.Functions.MemFree((void*)pszPassword);
				if (SQLRetCode != XSQL_SUCCESS && SQLRetCode != XSQL_SUCCESS_INFO)
				{
					this.oErrInfo = new SQLErrorInfo(new Vulcan.__Usual(this), (Vulcan.__Usual)new Vulcan.__Symbol("CONNECT"), (Vulcan.__Usual)(IntPtr)hEnv, (Vulcan.__Usual)(IntPtr)hDbc, (Vulcan.__Usual)IntPtr.Zero);
					oErrInfo.ReturnCode = (Vulcan.__Usual)SQLRetCode;
					lConnFlag = false;
					// A global flag decides whether a failed connect shows its message at once or
					// only leaves it in ErrInfo.
					if (VulcanVOSQLClasses.Functions.lConnectErrorMsg)
					{
						oErrInfo.ShowErrorMsg();
					}
				}
				else
				{
					lConnFlag = true;
					// These checks run only after a successful connect, in this order, before the
					// connect string is built.
					this.__CheckScrollable();
					this.__CheckPositionOps();
					this.__CheckQE();
					this.__CheckIdentQuoteChar();
					this.__CheckActiveStmts();
					// For source "Sales", user "admin" and an empty password this gives
					// "DSN=Sales;UID=admin".
					cConnectString = "DSN=" + cSourceName;
					if (cUser.Length != 0)
					{
						cConnectString += ";UID=" + cUser;
					}
					if (cAuthString.Length != 0)
					{
						cConnectString += ";PWD=" + cAuthString;
					}
					this.oErrInfo.ErrorFlag = (Vulcan.__Usual)false;
					lRet = true;
				}
			}
			else
			{
				this.__GenerateSqlError(QuasaTecFuncs.Functions.__CavoStr(__CAVOSTR_SQLCONNECT_CONNECTED), new Vulcan.__Symbol("CONNECT"));
			}
			return (Vulcan.__Usual)lRet;
		}

		public virtual Vulcan.__Usual Connected
		{
			get { return (Vulcan.__Usual)lConnFlag; }
		}

		public virtual Vulcan.__Usual ConnHandle
		{
			get { return (Vulcan.__Usual)(IntPtr)hDbc; }
		}

		public virtual Vulcan.__Usual ScrollConcurrency
		{
			get
			{
				return (Vulcan.__Usual)nConcurrency;
			}
			set
			{
				// The concurrency value is only stored here and accepts 1 to 4; other values are
				// ignored.
				if (QuasaTecFuncs.Functions.IsNumeric(value) && (value == (Vulcan.__Usual)SQL_CONCUR_READ_ONLY || value == (Vulcan.__Usual)SQL_CONCUR_LOCK || value == (Vulcan.__Usual)SQL_CONCUR_ROWVER || value == (Vulcan.__Usual)SQL_CONCUR_VALUES))
				{
					nConcurrency = (int)value;
				}
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual Vulcan.__Usual EndTransaction(params Vulcan.__Usual[] args)
		{
			return this.SetConnectOption((Vulcan.__Usual)SQL_AUTOCOMMIT, (Vulcan.__Usual)SQL_AUTOCOMMIT_ON);
		}

		public virtual Vulcan.__Usual ErrInfo
		{
			get
			{
				// Returns NIL unless the last recorded operation failed.
				if ((bool)oErrInfo.ErrorFlag)
				{
					return new Vulcan.__Usual(oErrInfo);
				}
				return Vulcan.__Usual._NIL;
			}
		}

		public virtual Vulcan.__Usual EnvHandle
		{
			get { return (Vulcan.__Usual)(IntPtr)hEnv; }
		}

		public virtual Vulcan.__Usual HyperLabel
		{
			get
			{
				Vulcan.VO.HyperLabel hlLink = null;
				// Without a source name the result wraps null; otherwise the name and caption are
				// the source, the description is "Class: source" and the help context is
				// "Class_source".
				if (cSourceName.Length != 0)
				{
					hlLink = new Vulcan.VO.HyperLabel((Vulcan.__Usual)cSourceName, (Vulcan.__Usual)cSourceName, (Vulcan.__Usual)(QuasaTecFuncs.Functions.Symbol2String(QuasaTecFuncs.Functions.ClassName(this)) + ": " + cSourceName), (Vulcan.__Usual)(QuasaTecFuncs.Functions.Symbol2String(QuasaTecFuncs.Functions.ClassName(this)) + "_" + cSourceName));
				}
				return new Vulcan.__Usual(hlLink);
			}
		}

		[ClipperCallingConvention(new string[] { "cDataSourceName", "cUserID", "cPassword" })]
		public SQLConnection(params Vulcan.__Usual[] args)
		{
			Vulcan.__Usual cDataSourceName = default(Vulcan.__Usual);
			Vulcan.__Usual cUserID = default(Vulcan.__Usual);
			Vulcan.__Usual cPassword = default(Vulcan.__Usual);
			if (args != null && args.Length > 0)
			{
				cDataSourceName = args[0];
				if (args.Length > 1)
				{
					cUserID = args[1];
					if (args.Length > 2)
					{
						cPassword = args[2];
					}
				}
			}
			// Strings and the statement array are set before handle allocation, so the getters
			// still return "" if allocation fails.
			cSourceName = "";
			cUser = "";
			cAuthString = "";
			cConnectString = "";
			cIdentifierQuoteChar = "";
			aStmts = new Vulcan.__Array(new Vulcan.__Usual[0]);
			lConnFlag = false;
			lScrollCsr = false;
			lPositionOps = true;
			cConnectString = "";
			lEnvOverride = false;
			lConnOverride = false;
			this.oErrInfo = new SQLErrorInfo();
			// If the environment cannot be allocated, the object stays unconnected; if the
			// connection handle cannot be allocated, the environment is freed first.
			if (!this.__AllocEnv())
			{
				return;
			}
			if (!this.__AllocConnect())
			{
				this.__FreeEnv();
				return;
			}
			lUseSingleConnection = true;
			if (nODBCCursors == 0)
			{
				nODBCCursors = (int)SQL_CUR_USE_IF_NEEDED;
			}
			// Setting these through the properties sends the options to the driver before any
			// connect; ODBC requires the cursor-library option to be set before connecting.
			this.ODBCCursors = (Vulcan.__Usual)nODBCCursors;
			if (nAccessMode == 0)
			{
				nAccessMode = (int)SQL_MODE_READ_WRITE;
			}
			this.AccessMode = (Vulcan.__Usual)nAccessMode;
			if (nIsolationOption == 0)
			{
				nIsolationOption = (int)SQL_TXN_READ_COMMITTED;
			}
			this.IsolationOption = (Vulcan.__Usual)nIsolationOption;
			// Each credential is taken only when it is a string, and a connect is attempted only
			// when the data source is a string.
			if (QuasaTecFuncs.Functions.IsString(cUserID))
			{
				cUser = (string)cUserID;
			}
			if (QuasaTecFuncs.Functions.IsString(cPassword))
			{
				cAuthString = (string)cPassword;
			}
			if (QuasaTecFuncs.Functions.IsString(cDataSourceName))
			{
				cSourceName = (string)cDataSourceName;
				Connect((Vulcan.__Usual)cSourceName, (Vulcan.__Usual)cUser, (Vulcan.__Usual)cAuthString);
			}
			return;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual Vulcan.__Usual Rollback(params Vulcan.__Usual[] args)
		{
			return (Vulcan.__Usual)this.__Transact(SQL_ROLLBACK);
		}

		public virtual Vulcan.__Usual ODBCCursors
		{
			get
			{
				return (Vulcan.__Usual)nODBCCursors;
			}
			set
			{
				if (QuasaTecFuncs.Functions.IsNumeric(value) && (value == (Vulcan.__Usual)SQL_CUR_USE_IF_NEEDED || value == (Vulcan.__Usual)SQL_CUR_USE_ODBC || value == (Vulcan.__Usual)SQL_CUR_USE_DRIVER))
				{
					// The scroll-cursor flag becomes whatever SetConnectOption returns, converted
					// to logic.
					lScrollCsr = (bool)this.SetConnectOption((Vulcan.__Usual)SQL_ODBC_CURSORS, value);
					nODBCCursors = (int)value;
				}
			}
		}

		public virtual Vulcan.__Usual PositionOps
		{
			get { return (Vulcan.__Usual)lPositionOps; }
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual Vulcan.__Usual Reconnect(params Vulcan.__Usual[] args)
		{
			// Reuses the stored source, user and password, disconnecting first so that Connect's
			// already-connected check passes.
			if (lConnFlag)
			{
				this.Disconnect();
			}
			return this.Connect((Vulcan.__Usual)cSourceName, (Vulcan.__Usual)cUser, (Vulcan.__Usual)cAuthString);
		}

		public virtual Vulcan.__Usual ScrollCsr
		{
			set
			{
				// Non-logic values are ignored.
				if (QuasaTecFuncs.Functions.IsLogic(value))
				{
					lScrollCsr = (bool)value;
				}
			}
			get
			{
				return (Vulcan.__Usual)lScrollCsr;
			}
		}

		public virtual Vulcan.__Usual ActiveStmts
		{
			// Returns the live registration array itself, so changes made through it affect
			// registration.
			get { return (Vulcan.__Usual)aStmts; }
		}
	}
}
