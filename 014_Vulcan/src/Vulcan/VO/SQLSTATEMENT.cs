/*
 * Allocates an ODBC statement handle on a connection's handle and registers the statement with
 * that connection only when the allocation succeeds. FreeStmt with SQL_DROP unregisters it and
 * clears the handle. SQLConnection.Disconnect walks the registered statements from the last to the
 * first and drops each one this way before it disconnects.
 */
using System;
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	// The statement class as far as SQLConnection uses it: a statement handle allocated on a connection
	// and registered with it, until FreeStmt drops it.
	public unsafe partial class SQLStatement
	{
		private const ushort SQL_DROP = 1;
		private void* hStmt;
		private SQLConnection oConn;
		private string cStatement;

		[ClipperCallingConvention(new string[] { "cStatement", "oSQLConnection" })]
		public SQLStatement(params __Usual[] args)
		{
			void* h = null;
			cStatement = args.Length > 0 && RT.IsString(args[0]) ? (string)args[0] : "";
			// The second argument is required: with fewer than two arguments, reading args[1]
			// throws IndexOutOfRangeException.
			oConn = (SQLConnection)__Usual.ToObject(args[1]);
			short nRet = Win32.SQLAllocStmt((void*)oConn.ConnHandle, &h);
			// 0 and 1 are the success codes. On any other code hStmt stays null and the statement
			// is not registered, so Disconnect never reaches it.
			if (nRet == 0 || nRet == 1)
			{
				hStmt = h;
				oConn.__RegisterStmt(this);
			}
		}

		[ClipperCallingConvention(new string[] { "fOption" })]
		public virtual __Usual FreeStmt(params __Usual[] args)
		{
			ushort fOption = (ushort)args[0];
			short nRet = Win32.SQLFreeStmt(hStmt, fOption);
			if (nRet != 0 && nRet != 1)
			{
				return false;
			}
			// Only a drop unregisters the statement. Other options leave the handle and the
			// registration as they are.
			if (fOption == SQL_DROP)
			{
				oConn.__UnregisterStmt(this);
				hStmt = null;
			}
			return true;
		}

		public virtual __Usual Connection
		{
			get { return new __Usual(oConn); }
		}

		public virtual __Usual StatementHandle
		{
			get { return (IntPtr)hStmt; }
		}
	}
}
