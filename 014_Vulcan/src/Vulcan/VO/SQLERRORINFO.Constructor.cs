using System;
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	// The constructors of SQLErrorInfo: each one takes the next ODBC error record of the given handles.
	public partial class SQLErrorInfo
	{
		private const short SQL_MAX_MESSAGE_LENGTH = 512;

		public __Symbol CallFuncSym;

		[ClipperCallingConvention(new string[] { "oOwner", "symMethod", "hEnv", "hDbc", "hStmt" })]
		public unsafe SQLErrorInfo(params __Usual[] args)
		{
			__Usual[] a = new __Usual[5];
			Array.Copy(args, a, Math.Min(args.Length, 5));
			byte* szState = stackalloc byte[6];
			byte* szMessage = stackalloc byte[SQL_MAX_MESSAGE_LENGTH];
			int nNative = 0;
			short nLen = 0, nRet = -1;
			SubSystem = RT.__CavoStr(5601u);
			MethodSelf = __Usual.ToObject(a[0]);
			if (RT.IsSymbol(a[1]))
			{
				FuncSym = CallFuncSym = (__Symbol)a[1];
			}
			// SQLError hands out the records one by one (statement, else connection, else environment);
			// with none left the state is "00000" and no error is flagged.
			if (args.Length > 2)
			{
				nRet = Win32.SQLError((void*)a[2], (void*)a[3], (void*)a[4], szState, &nNative, szMessage, SQL_MAX_MESSAGE_LENGTH, &nLen);
			}
			lErrorFlag = nRet == 0 || nRet == 1;
			cSQLState = lErrorFlag ? RT.Mem2String(szState, 5) : "00000";
			nNativeError = lErrorFlag ? nNative : 0;
			cErrorMessage = lErrorFlag ? RT.Psz2String(new __Psz((IntPtr)szMessage)) : "";
			nErrorMsgLen = cErrorMessage.Length;
			Description = cErrorMessage;
		}
	}
}
