using System;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Arrays and code blocks. Positions are 1-based, as in xBase.
	/// </summary>
	public sealed partial class Functions
	{
		/// <summary>Appends u and returns it.</summary>
		public static __Usual AAdd(__Array aTarget, __Usual u)
		{
			if (aTarget == null)
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:AADD", "aTarget", 1u);
			aTarget.Add(u);
			return u;
		}

		public static uint ALen(__Array a)
		{
			return a == null ? 0u : (uint)a.Length;
		}

		/// <summary>
		/// Deletes the element at nPosition, shifts the rest up and puts NIL in the last slot,
		/// so the length stays the same.
		/// </summary>
		public static __Array ADel(__Array aTarget, uint nPosition)
		{
			if (aTarget != null && nPosition >= 1 && nPosition <= aTarget.Length)
			{
				aTarget.RemoveAt((int)nPosition);
				aTarget.Add(__Usual._NIL);
			}
			return aTarget;
		}

		/// <summary>A copy of the array and of every sub-array in it.</summary>
		public static __Array AClone(__Array aSource)
		{
			if (aSource == null)
				return null;
			__Array aResult = new __Array(aSource.Length);
			for (int i = 0; i < aSource.Length; i++)
			{
				__Usual u = aSource.__GetElement(i);
				aResult.Add(u.IsArray ? (__Usual)AClone((__Array)u) : u);
			}
			return aResult;
		}

		/// <summary>
		/// AScan(aTarget, uSearch, nStart, nCount): the position of the first element that equals
		/// uSearch (the "=" of SET EXACT) or, when uSearch is a code block, for which the block
		/// returns true. 0 when there is none.
		/// </summary>
		[ClipperCallingConvention("aTarget", "uSearch", "nStart", "nCount")]
		public static uint AScan(params __Usual[] a)
		{
			return _AScan(a, false);
		}

		/// <summary>AScan with "==" instead of "=".</summary>
		public static uint AScanExact(__Array aTarget, __Usual uSearch)
		{
			return _AScan(new __Usual[] { aTarget, uSearch }, true);
		}

		private static uint _AScan(__Usual[] a, bool lExact)
		{
			__Usual uTarget = __GetFParam__(1, a);
			__Usual uSearch = __GetFParam__(2, a);
			__Usual uStart = __GetFParam__(3, a);
			__Usual uCount = __GetFParam__(4, a);
			if (!uTarget.IsArray)
				return 0;
			__Array aTarget = (__Array)uTarget;
			int nLen = aTarget.Length;
			int nStart = uStart.IsNil ? 1 : (int)uStart;
			int nCount = uCount.IsNil ? nLen - nStart + 1 : (int)uCount;
			if (nStart < 1)
				nStart = 1;
			int nEnd = Math.Min(nLen, nStart + nCount - 1);
			for (int i = nStart; i <= nEnd; i++)
			{
				__Usual uElement = aTarget.__GetElement(i - 1);
				bool lFound;
				if (uSearch.IsCodeBlock)
					lFound = (bool)Eval(uSearch, uElement, i);
				else if (lExact)
					lFound = uElement == uSearch;
				else
					lFound = __Usual.__InexactEquals(uElement, uSearch);
				if (lFound)
					return (uint)i;
			}
			return 0;
		}

		/// <summary>A new array with the given dimensions, filled with NIL.</summary>
		[ClipperCallingConvention("nDim")]
		public static __Array ArrayNew(params __Usual[] a)
		{
			if (a == null || a.Length == 0)
				return new __Array();
			int[] ranks = new int[a.Length];
			for (int i = 0; i < a.Length; i++)
				ranks[i] = (int)a[i];
			return __Array.__ArrayNew(ranks);
		}

		/// <summary>
		/// Evaluates a code block, or an object with an Eval method, with the arguments.
		/// </summary>
		public static __Usual Eval(__Usual uBlock, params __Usual[] args)
		{
			if (uBlock.IsCodeBlock)
				return ((Codeblock)uBlock).Eval(args ?? new __Usual[0]);
			if (uBlock.IsObject && IsMethod(__Usual.ToObject(uBlock), "EVAL"))
				return __InternalSend(__Usual.ToObject(uBlock), "EVAL", args ?? new __Usual[0]);
			throw Error.DataTypeError("QUASATECFUNCS.FUNCTIONS:EVAL", "uBlock", 1u, new __Array(uBlock));
		}

		public static bool IsCodeBlock(__Usual u)
		{
			return u.IsCodeBlock;
		}

		/// <summary>
		/// Turns the usual start (1-based, NIL for 1, negative from the end) and count (NIL for
		/// the rest) of an xEval() into the start and count its helper takes.
		/// </summary>
		internal static void _xEvalCheckArgs(int nLength, __Usual nStart, __Usual nCount, ref int nStartIndex, ref int nEndIndex)
		{
			int nS = nStart.IsNil ? 1 : (int)nStart;
			if (nS < 0)
				nS = nLength + 1 + nS;
			if (nS == 0)
				nS = 1;
			nStartIndex = nS;
			nEndIndex = nCount.IsNil ? nLength - nS + 1 : (int)nCount;
		}

		/// <summary>The i-th (1-based) argument, NIL when there is none.</summary>
		public static __Usual __GetFParam__(uint i, __Usual[] a)
		{
			if (a == null || i < 1 || i > a.Length)
				return __Usual._NIL;
			return a[i - 1];
		}

		/// <summary>A block that reads the field of the current work area, or assigns it when given a value.</summary>
		public static Codeblock FieldBlock(string cFieldName)
		{
			if (String.IsNullOrEmpty(cFieldName))
				return null;
			return new FieldAccessBlock(cFieldName);
		}

		private sealed class FieldAccessBlock : Codeblock
		{
			private readonly string cName;

			internal FieldAccessBlock(string cFieldName) : base(1)
			{
				cName = cFieldName;
			}

			public override __Usual Eval(params __Usual[] a)
			{
				uint nPos = FieldPos(cName);
				if (nPos == 0)
					throw Error.VODBError(14u, 1009u, new __Array((__Usual)cName));
				__Usual uValue = __GetFParam__(1, a);
				if (!uValue.IsNil)
					return FieldPut(nPos, uValue);
				return FieldGet(nPos);
			}

			public override string ToString()
			{
				return "{|x| IIf(x == NIL, " + cName + ", " + cName + " := x) }";
			}
		}
	}
}
