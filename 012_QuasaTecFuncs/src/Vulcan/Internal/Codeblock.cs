// Codeblock
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using Vulcan;

namespace Vulcan.Internal
{
[DebuggerDisplay("{ToString(),nq}", Type="CODEBLOCK")]
	public abstract class Codeblock: ICodeblock
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		readonly int paramCount;
		[DebuggerStepThrough]
		protected Codeblock(int pCount)
		{
			paramCount=pCount;
		}
		public override string ToString()
		{
			// Shows only the parameter count: a count of 2 gives {|2| ... }.
			return "{|"+paramCount.ToString()+"| ... }";
		}
		internal int NParamCount
		{
			get
			{
				return paramCount;
			}
		}
		/// <summary>
		/// Converts each object argument to __Usual by implicit conversion, runs the subclass's
		/// Eval, and converts its result back. This lets object-based callers such as
		/// ArraySortComparer use codeblocks; no arguments give an empty array.
		/// </summary>
		public virtual object EvalBlock(params object[] args)
		{
			__Usual[] vargs;
			int length;
			length=args.Length;
			vargs=new __Usual[length];
			for(int index=1;index<=length;index++){
				vargs[index-1]=args[index-1];
			}
			return __Usual.ToObject(Eval( vargs));
			
		}
 public abstract __Usual Eval( params __Usual[] args);
		public virtual int PCount()
		{
			return (int)paramCount;
		}
	}
}
