using System;
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	// The rest of SQLConnection: its ODBC handles (one environment per process, shared through
	// VulcanVOSQLClasses.Functions.aEnvironments), connecting by a driver connection string,
	// disconnecting, connect options and what the driver tells of itself.
	public unsafe partial class SQLConnection
	{
		private const ushort SQL_DRIVER_NOPROMPT = 0;
		private const ushort SQL_ACTIVE_STATEMENTS = 1;
		private const ushort SQL_IDENTIFIER_QUOTE_CHAR = 29;
		private const ushort SQL_SCROLL_OPTIONS = 44;
		private const ushort SQL_POS_OPERATIONS = 79;
		private const ushort SQL_POSITIONED_STATEMENTS = 80;
		private const uint SQL_SO_FORWARD_ONLY = 1;
		private const uint SQL_POS_UPDATE = 4;
		private const uint SQL_POS_DELETE = 8;
		private const uint SQL_PS_SELECT_FOR_UPDATE = 4;

		private static bool __Succeeded(short nRet)
		{
			return nRet == XSQL_SUCCESS || nRet == XSQL_SUCCESS_INFO;
		}

		// oErrInfo becomes the driver's error record for the method, with its return code.
		private void __SetDriverError(string cMethod, short nRet, void* hEnvironment, void* hConnection)
		{
			oErrInfo = new SQLErrorInfo(new __Usual(this), (__Usual)new __Symbol(cMethod), (__Usual)(IntPtr)hEnvironment, (__Usual)(IntPtr)hConnection, (__Usual)IntPtr.Zero);
			oErrInfo.ReturnCode = (__Usual)nRet;
		}

		public virtual bool __AllocEnv()
		{
			void* h = null;
			__Array aEnvs = VulcanVOSQLClasses.Functions.aEnvironments;
			__Usual pProcess = (IntPtr)Win32.GetCurrentProcess();
			// Rows are {process handle, use count, environment handle}; the last user frees it (__RemoveEnv).
			for (int nRow = 0; nRow < (int)RT.ALen(aEnvs); nRow++)
			{
				if (aEnvs.__GetElement(new int[] { nRow, 0 }) == pProcess)
				{
					aEnvs.__SetElement(aEnvs.__GetElement(new int[] { nRow, 1 }) + (__Usual)1, new int[] { nRow, 1 });
					hEnv = (void*)aEnvs.__GetElement(new int[] { nRow, 2 });
					return true;
				}
			}
			short nRet = Win32.SQLAllocEnv(&h);
			if (!__Succeeded(nRet))
			{
				__SetDriverError("__ALLOCENV", nRet, h, null);
				return false;
			}
			hEnv = h;
			RT.AAdd(aEnvs, (__Usual)new __Array(new __Usual[] { pProcess, (__Usual)1, (__Usual)(IntPtr)h }));
			return true;
		}

		public virtual bool __AllocConnect()
		{
			void* h = null;
			short nRet = Win32.SQLAllocConnect(hEnv, &h);
			if (!__Succeeded(nRet))
			{
				__SetDriverError("__ALLOCCONNECT", nRet, hEnv, null);
				return false;
			}
			hDbc = h;
			return true;
		}

		public virtual bool __FreeConnect()
		{
			short nRet = Win32.SQLFreeConnect(hDbc);
			if (nRet != XSQL_SUCCESS)
			{
				__SetDriverError("__FREECONNECT", nRet, hEnv, hDbc);
				return false;
			}
			hDbc = null;
			return true;
		}

		public virtual bool __FreeEnv()
		{
			bool lRet = (bool)VulcanVOSQLClasses.Functions.__RemoveEnv((__Usual)(IntPtr)hEnv);
			hEnv = null;
			return lRet;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Disconnect(params __Usual[] args)
		{
			if (!lConnFlag)
			{
				return false;
			}
			// The registered statements are dropped first: their handles end with the connection.
			for (uint nStmt = RT.ALen(aStmts); nStmt > 0; nStmt--)
			{
				((SQLStatement)__Usual.ToObject(aStmts.__GetElement((int)nStmt - 1))).FreeStmt((__Usual)SQL_DROP);
			}
			short nRet = Win32.SQLDisconnect(hDbc);
			if (!__Succeeded(nRet))
			{
				__SetDriverError("DISCONNECT", nRet, hEnv, hDbc);
				return false;
			}
			lConnFlag = false;
			oErrInfo.ErrorFlag = (__Usual)false;
			return true;
		}

		[ClipperCallingConvention(new string[] { "hWindow", "nDriverCompletion", "cConnectString" })]
		public virtual __Usual DriverConnect(params __Usual[] args)
		{
			__Usual hWindow = args.Length > 0 ? args[0] : __Usual._NIL;
			__Usual nDriverCompletion = args.Length > 1 ? args[1] : __Usual._NIL;
			__Usual cConnect = args.Length > 2 ? args[2] : __Usual._NIL;
			byte* pszOut = stackalloc byte[1024];
			short nOutLen = 0;
			if (lConnFlag)
			{
				this.__GenerateSqlError(RT.__CavoStr(__CAVOSTR_SQLCONNECT_CONNECTED), new __Symbol("DRIVERCONNECT"));
				return false;
			}
			// Nothing prompts here: the string must be complete. Without one the connection's last string
			// is used, and else the default data source (which unixODBC wants named).
			RT.Default(ref nDriverCompletion, (__Usual)SQL_DRIVER_NOPROMPT);
			RT.Default(ref cConnect, (__Usual)(cConnectString.Length > 0 ? cConnectString : "DSN=DEFAULT"));
			__Psz pszIn = new __Psz((string)cConnect);
			short nRet = Win32.SQLDriverConnect(hDbc, (void*)hWindow, pszIn, SQL_NTS, pszOut, 1024, &nOutLen, (ushort)nDriverCompletion);
			pszIn.Free();
			if (!__Succeeded(nRet))
			{
				__SetDriverError("DRIVERCONNECT", nRet, hEnv, hDbc);
				if (VulcanVOSQLClasses.Functions.lConnectErrorMsg)
				{
					oErrInfo.ShowErrorMsg();
				}
				return false;
			}
			lConnFlag = true;
			cConnectString = RT.Psz2String(new __Psz((IntPtr)pszOut));
			cSourceName = __ConnectStringValue("DSN");
			cUser = __ConnectStringValue("UID");
			cAuthString = __ConnectStringValue("PWD");
			this.__CheckScrollable();
			this.__CheckPositionOps();
			this.__CheckQE();
			this.__CheckIdentQuoteChar();
			this.__CheckActiveStmts();
			this.oErrInfo.ErrorFlag = (__Usual)false;
			return true;
		}

		// The value of a key of the completed connection string, "" when it has none.
		private string __ConnectStringValue(string cKey)
		{
			foreach (string cPair in cConnectString.Split(';'))
			{
				int nEq = cPair.IndexOf('=');
				if (nEq > 0 && string.Equals(cPair.Substring(0, nEq).Trim(), cKey, StringComparison.OrdinalIgnoreCase))
				{
					return cPair.Substring(nEq + 1).Trim().Trim('{', '}');
				}
			}
			return "";
		}

		[ClipperCallingConvention(new string[] { "nOption", "uValue" })]
		public virtual __Usual SetConnectOption(params __Usual[] args)
		{
			short nRet = Win32.SQLSetConnectOption(hDbc, (ushort)args[0], new UIntPtr((ulong)args[1]));
			if (!__Succeeded(nRet))
			{
				__SetDriverError("SETCONNECTOPTION", nRet, hEnv, hDbc);
				return false;
			}
			return true;
		}

		// A numeric SQLGetInfo value (2 or 4 bytes), 0 when the driver gives none.
		private uint __InfoNumber(ushort nInfoType, short nSize)
		{
			uint nValue = 0;
			short nLen = 0;
			return __Succeeded(Win32.SQLGetInfo(hDbc, nInfoType, &nValue, nSize, &nLen)) ? nValue : 0u;
		}

		public virtual void __CheckScrollable()
		{
			lScrollCsr = (__InfoNumber(SQL_SCROLL_OPTIONS, 4) & ~SQL_SO_FORWARD_ONLY) != 0;
		}

		public virtual void __CheckPositionOps()
		{
			lPositionOps = (__InfoNumber(SQL_POS_OPERATIONS, 4) & (SQL_POS_UPDATE | SQL_POS_DELETE)) != 0;
		}

		// Whether the driver's queries take SELECT ... FOR UPDATE, kept in lSelect4Update.
		public virtual void __CheckQE()
		{
			lSelect4Update = (__InfoNumber(SQL_POSITIONED_STATEMENTS, 4) & SQL_PS_SELECT_FOR_UPDATE) != 0;
		}

		public virtual void __CheckIdentQuoteChar()
		{
			byte* pszQuote = stackalloc byte[8];
			short nLen = 0;
			pszQuote[0] = 0;
			Win32.SQLGetInfo(hDbc, SQL_IDENTIFIER_QUOTE_CHAR, pszQuote, 8, &nLen);
			// A blank means the driver quotes no identifiers.
			cIdentifierQuoteChar = RT.Psz2String(new __Psz((IntPtr)pszQuote)).Trim();
		}

		public virtual void __CheckActiveStmts()
		{
			nActiveStmts = (int)__InfoNumber(SQL_ACTIVE_STATEMENTS, 2);
		}
	}
}
