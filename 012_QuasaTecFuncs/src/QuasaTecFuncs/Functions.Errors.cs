using System;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Error objects: built from the shared ErrorInfo, raised through the error block.
	/// </summary>
	public sealed partial class Functions
	{
		/// <summary>An Error object with what the ErrorInfo holds.</summary>
		public static Error ErrorBuild(ErrorInfo ei)
		{
			Error e = ei.InnerExcept != null ? new Error(ei.InnerExcept) : new Error();
			e.SubSystem = ei.SubSystem ?? "";
			e.GenCode = ei.GenCode;
			e.SubCode = ei.SubCode;
			e.OsCode = ei.OsCode;
			e.Severity = ei.Severity;
			e.CanDefault = ei.CanDefault;
			e.CanRetry = ei.CanRetry;
			e.CanSubstitute = ei.CanSubstitute;
			e.Operation = ei.Operation ?? "";
			e.Description = !String.IsNullOrEmpty(ei.Description) ? ei.Description : (e.Description ?? "");
			e.FileName = ei.FileName ?? "";
			e.Tries = ei.Tries;
			e.FuncSym = new __Symbol(ei.FuncSym ?? "", true);
			e.FileHandle = ei.FileHandle;
			e.ArgNum = ei.ArgNum;
			e.SubCodeText = ei.SubCodeText ?? "";
			e.Arg = ei.Arg ?? "";
			e.ArgType = ei.ArgType;
			e.ArgTypeReq = ei.ArgTypeReq;
			e.MaxSize = ei.MaxSize;
			e.SubstituteType = ei.SubstituteType;
			e.MethodSelf = ei.MethodSelf;
			e.Cargo = new __Usual(ei.Cargo);
			e.Args = new __Array(ei.Args ?? new object[0]);
			return e;
		}

		/// <summary>The default error handler: the error is thrown to the caller.</summary>
		public static __Usual DefError(Error oError)
		{
			throw oError;
		}

		/// <summary>An argument error of the DB commands: nSubCode for argument nArgNum.</summary>
		internal static __Usual MakeError(uint nSubCode, uint nArgNum)
		{
			Error e = new Error((uint)Vulcan.RDD.GenCodes.EG_ARG);
			e.SubSystem = "DBCMD";
			e.SubCode = nSubCode;
			e.ArgNum = nArgNum;
			e.Description = SR.GetString("InvalidArgValue");
			return new __Usual(e);
		}
	}
}
