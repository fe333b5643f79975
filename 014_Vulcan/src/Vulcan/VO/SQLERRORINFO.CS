using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Internal;
using QuasaTecFuncs;
using VulcanVOWin32APILibrary;

namespace Vulcan.VO
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public partial class SQLErrorInfo : Vulcan.Error
	{
		private string cSQLState;
		private int nNativeError;
		private string cErrorMessage;
		private int nErrorMsgLen;
		private bool lErrorFlag;
		private int nRetCode;

		public virtual Vulcan.__Usual ErrorFlag
		{
			set
			{
				if (QuasaTecFuncs.Functions.IsLogic(value))
				{
					lErrorFlag = (bool)value;
				}
			}
			get
			{
				return (Vulcan.__Usual)lErrorFlag;
			}
		}

		public virtual Vulcan.__Usual ErrorMessage
		{
			set
			{
				if (QuasaTecFuncs.Functions.IsString(value))
				{
					cErrorMessage = (string)value;
				}
			}
			get
			{
				return (Vulcan.__Usual)cErrorMessage;
			}
		}

		public virtual Vulcan.__Usual ErrorMessageLen
		{
			get { return (Vulcan.__Usual)nErrorMsgLen; }
		}

		public virtual Vulcan.__Usual NativeError
		{
			set
			{
				if (QuasaTecFuncs.Functions.IsNumeric(value))
				{
					nNativeError = (int)value;
				}
			}
			get
			{
				return (Vulcan.__Usual)nNativeError;
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual unsafe Vulcan.__Usual ShowErrorMsg(params Vulcan.__Usual[] args)
		{
			string cWindowTitle;
			Vulcan.__Psz pszMess, pszTitle;
			List<IntPtr> pszList = null;
			try
			{
				pszList = new List<IntPtr>();
				if (lErrorFlag)
				{
					cWindowTitle = QuasaTecFuncs.Functions.AsString((Vulcan.__Usual)FuncSym);
					cWindowTitle += "  NativeError: ";
					cWindowTitle += QuasaTecFuncs.Functions.AsString((Vulcan.__Usual)nNativeError);
					cWindowTitle += "  SQLState: " + cSQLState;

					pszMess = new Vulcan.__Psz(Vulcan.Internal.CompilerServices.String2Psz(cErrorMessage, pszList));
					pszTitle = new Vulcan.__Psz(Vulcan.Internal.CompilerServices.String2Psz(cWindowTitle, pszList));
					VulcanVOWin32APILibrary.Functions.MessageBox((void*)IntPtr.Zero, pszMess, pszTitle, 0x00000010u);
				}
			}
			finally
			{
				Vulcan.Internal.CompilerServices.String2PszRelease(pszList);
			}
			return Vulcan.__Usual._NIL;
		}

		public virtual Vulcan.__Usual ReturnCode
		{
			get
			{
				return (Vulcan.__Usual)nRetCode;
			}
			set
			{
				if (QuasaTecFuncs.Functions.IsNumeric(value))
				{
					nRetCode = (int)value;
				}
			}
		}

		public virtual Vulcan.__Usual SQLState
		{
			get
			{
				return (Vulcan.__Usual)cSQLState;
			}
			set
			{
				if (QuasaTecFuncs.Functions.IsString(value))
				{
					cSQLState = (string)value;
				}
			}
		}


		[ClipperCallingConvention(new string[] { })]
		public new Vulcan.__Usual Throw(params Vulcan.__Usual[] args)
		{
			Vulcan.Codeblock cbErrHandler;
			cbErrHandler = QuasaTecFuncs.Functions.ErrorBlock();
			return QuasaTecFuncs.Functions.Eval(cbErrHandler, new Vulcan.__Usual(this));
		}

		public virtual Vulcan.__Usual ErrorList
		{
			get
			{
				Vulcan.__Array aErrLog;
				SQLStatement oSelf;
				SQLErrorInfo oErrInfo;
				aErrLog = new Vulcan.__Array(new Vulcan.__Usual[0]);
				if (QuasaTecFuncs.Functions.IsInstanceOf(this.MethodSelf, "SQLSTATEMENT"))
				{
					oSelf = (SQLStatement)MethodSelf;
					oErrInfo = this;
					while (oErrInfo != null && ((string)oErrInfo.SQLState != "00000" || oErrInfo.NativeError != (Vulcan.__Usual)0))
					{
						QuasaTecFuncs.Functions.AAdd(aErrLog, (Vulcan.__Usual)new Vulcan.__Array(new Vulcan.__Usual[] { oErrInfo.NativeError, oErrInfo.SQLState, oErrInfo.ErrorMessage }));
						oErrInfo = new SQLErrorInfo(new Vulcan.__Usual(oSelf), (Vulcan.__Usual)FuncSym,
						                            QuasaTecFuncs.Functions.IVarGet(Vulcan.__Usual.ToObject(oSelf.Connection), "EnvHandle"),
						                            QuasaTecFuncs.Functions.IVarGet(Vulcan.__Usual.ToObject(oSelf.Connection), "ConnHandle"),
						                            oSelf.StatementHandle);

					}
				}
				return (Vulcan.__Usual)aErrLog;
			}
		}


	}
}
