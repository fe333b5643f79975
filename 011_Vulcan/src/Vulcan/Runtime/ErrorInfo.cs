/*
 * Collects the details of a runtime error in public fields. raise copies every field into the
 * shared instance at State.ErrInfo and returns 4. The static Throw helpers build a new instance
 * with only a subcode and general code 32, then call raise; no exception is thrown by them. Clear
 * resets all fields so one instance can be reused.
 */
using System;
using Vulcan;

	namespace Vulcan.Runtime
	{
		public class ErrorInfo
		{
			public string SubSystem ;
			public uint SubCode ;
			public uint GenCode ;
			public uint OsCode ;
			public uint Severity ;
			public bool CanDefault ;
			public bool CanRetry ;
			public bool CanSubstitute ;
			public string Operation ;
			public string Description ;
			public string FileName ;
			public object[] Args ;
			public uint Tries ;
			public string FuncSym ;
			public uint FileHandle ;
			public uint ArgNum ;
			public IntPtr FuncPtr ;
			public string SubCodeText ;
			public string Arg ;
			public uint ArgType ;
			public uint ArgTypeReq ;
			public uint MaxSize ;
			public uint SubstituteType ;
			public uint Choice ;
			public uint CallFuncSym ;
			public object MethodSelf ;
			public object Cargo ;
			public Exception InnerExcept ;
			public Type ArgTypeType ;
			public Type ArgTypeReqType ;

			/// <summary>
			/// Sets all thirty fields back to null, zero, false or IntPtr.Zero.
			/// </summary>
			public void Clear()
			{
				SubSystem=null;
				SubCode=0;
				GenCode=0;
				OsCode=0;
				Severity=0;
				CanDefault=false;
				CanRetry=false;
				CanSubstitute=false;
				Operation=null;
				Description=null;
				FileName=null;
				Args=null;
				Tries=0;
				FuncSym=null;
				FileHandle=0;
				ArgNum=0;
				FuncPtr=IntPtr.Zero;
				SubCodeText=null;
				Arg=null;
				ArgType=0;
				ArgTypeReq=0;
				MaxSize=0;
				SubstituteType=0;
				Choice=0;
				CallFuncSym=0;
				MethodSelf=null;
				Cargo=null;
				InnerExcept=null;
				ArgTypeType=null;
				ArgTypeReqType=null;
			}

			/// <summary>
			/// Copies the state of this ErrorInfo object into the ErrorInfo object held by State
			/// </summary>
			public Int32 raise()
            {
				// As many compilers use ErrInfo transiently for multiple purposes,
				// we copy the state available in the current instance into
				// the object inside State for compatibility with all other APIs and for the
				// BREAK command.

				ErrorInfo ie=State.ErrInfo;

				// The copy is shallow: Args, MethodSelf, Cargo and InnerExcept are shared by
				// reference with this instance, so a later change to the Args array shows in
				// State.ErrInfo too.
				ie.Arg =Arg;
				ie.ArgNum =ArgNum;
				ie.Args =Args;
				ie.ArgType =ArgType;
				ie.ArgTypeReq =ArgTypeReq;
				ie.ArgTypeReqType =ArgTypeReqType;
				ie.ArgTypeType =ArgTypeType;
				ie.CallFuncSym =CallFuncSym;
				ie.CanDefault =CanDefault;
				ie.CanRetry =CanRetry;
				ie.CanSubstitute =CanSubstitute;
				ie.Cargo =Cargo;
				ie.Choice =Choice;
				ie.Description =Description;
				ie.FileHandle =FileHandle;
				ie.FileName =FileName;
				ie.FuncPtr =FuncPtr;
				ie.FuncSym =FuncSym;
				ie.GenCode =GenCode;
				ie.InnerExcept =InnerExcept;
				ie.MaxSize =MaxSize;
				ie.MethodSelf =MethodSelf;
				ie.Operation =Operation;
				ie.OsCode =OsCode;
				ie.Severity =Severity;
				ie.SubCode =SubCode;
				ie.SubCodeText =SubCodeText;
                ie.SubstituteType = SubstituteType;
				ie.SubSystem =SubSystem;
				ie.Tries =Tries;

				// The return value is the same fixed 4 whatever the error contents.
				return 4;
			}

			public static void Throw(int errCode)
			{
				Throw(errCode, 0);
			}

			public static void Throw(int errCode, int options)
			{
				ErrorInfo err=new ErrorInfo();
				// The cast to uint wraps negative codes, so -1 becomes 4294967295.
				err.SubCode=(uint) errCode;
				// Every error raised through Throw carries general code 32 and defaults for all
				// other fields.
				err.GenCode=32;
				err.raise();
			}
		}
	}
