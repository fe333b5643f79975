using System.Diagnostics.CodeAnalysis;

namespace Vulcan
{
	using System;
	using System.Runtime.InteropServices;
	using System.Diagnostics;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using Vulcan.Internal;
	using QuasaTecFuncs;

	#region Symbol
	/// <summary>Symbols are immutable string like data that have an invariant case.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[DebuggerDisplay("{AsSymString(),nq}", Type="SYMBOL")]
	public struct __Symbol : ICloneable, IComparable, IConvertible, IEnumerable
	{
		/// <summary>
		/// Index into the shared symbol table; 0 means the null symbol and 0xFFFF is the value Find
		/// returns when the text is not present.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		uint _index;

		/// <summary>
		/// Symbol text by index, shared by every symbol in the process; entries are only ever
		/// appended, so an index stays valid once handed out.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static List<string> _list;
		
		/// <summary>
		/// Cache of unmanaged string copies keyed by symbol index, created on first use by
		/// SysGetAtomName and freed at process exit.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static HybridDictionary _pszlist;

		/// <summary>
		/// Reverse map from text to index so that interning a string does not scan the list; it
		/// must always agree with _list.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static Dictionary<string, int> _hashHelper;
		
		/// <exclude />
		static __Symbol()
		{
			_list = new List<string>();
			// Index 0 must hold the empty string so that a default-constructed symbol maps to text
			// rather than failing the lookup.
			_list.Add(""); //reserve index 0 for NULL string

			_hashHelper = new Dictionary<string, int>();
			// Maps the empty string to index 0, so new __Symbol("") yields the null symbol instead
			// of a second entry.
			_hashHelper.Add("", 0);
		}

		/// <summary>
		/// Compares the text of two Symbols.
		/// </summary>
		/// <param name="leftOperand">Left side of the expression.</param>
		/// <param name="rightOperand">Right side of the expression.</param>
		/// <returns>True if the left side sorts before the right side.  False otherwise.</returns>
		public static bool operator < ( __Symbol leftOperand,  __Symbol rightOperand)
		{
			// Ordering goes by text through the runtime string compare, not by index, so symbols
			// sort in the same way as strings.
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) < 0;
		}

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator < ( __Symbol leftOperand,  string rightOperand)
		{
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand) < 0;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator < ( string leftOperand,  __Symbol rightOperand)
		{
			return Functions.__StringCompare(leftOperand, rightOperand.ToString()) < 0;
		}		

		/// <summary>
		/// Create a Symbol from a string.
		/// </summary>
		/// <param name="s">Initialization string.</param>
		public __Symbol(string s)
		{
			// A struct constructor must assign every field before calling an instance method; a
			// null string leaves the symbol at 0.
			_index = 0;
			__Init(s);
		}
		
		/// <summary>
		/// Create a combination of two Symbols
		/// </summary>
		/// <param name="s1">First Symbol</param>
		/// <param name="s2">Second Symbol</param>
		public __Symbol(__Symbol s1, __Symbol s2)
		{
			_index = 0;
			// The joined text is interned like any other string, so joining "AB" and "C" gives the
			// same index as the symbol "ABC".
			__Init(s1.ToString() + s2.ToString());
		}
		
		/// <summary>
		/// Create a combination of three Symbols
		/// </summary>
		/// <param name="s1">First Symbol</param>
		/// <param name="s2">Second Symbol</param>
		/// <param name="s3">Third Symbol</param>
		public __Symbol(__Symbol s1, __Symbol s2, __Symbol s3)
		{
			_index = 0;
			__Init(s1.ToString() + s2.ToString() + s3.ToString());
		}
		
		/// <summary>
		/// Create a forced case Symbol from a string.
		/// </summary>
		/// <param name="s">Initialization string.</param>
		/// <param name="toUpper">Upper case if true, unchanged if false.</param>
		public __Symbol(string s, bool toUpper)
		{
			_index = 0;
			// Only the implicit conversion from string passes true, so text converted that way is
			// always stored upper-cased.
			if (! toUpper)
				__Init(s);
			else if (s != null)
				__Init(s.ToUpperInvariant());
		}

		/// <summary>
		/// Wraps a raw index with no range check; the callers are responsible for it being 0,
		/// 0xFFFF or inside the list.
		/// </summary>
		private __Symbol(uint index)
		{
			_index = index;
		}
		
		/// <exclude />
		public override int GetHashCode()
		{
			// Equal symbols share an index, so the index is a hash that stays consistent with
			// Equals.
			return (int) _index;
		}
		
		private void __Init(string s)
		{
			// Null text leaves _index as it was set by the caller, which is 0, the null symbol.
			if (s != null)
			{
				int Found;

				// Both tables are updated under this one lock, so the list position and the
				// dictionary entry for a string always match.
				lock(_list)
				{
					string sIntern = String.Intern(s);
					if (_hashHelper.ContainsKey(sIntern))
						Found = _hashHelper[sIntern];
					else
					{
						_list.Add(sIntern);
						// The new entry is the last one, so its index is Count - 1; with only ""
						// present, the first new symbol gets 1.
						Found = _list.Count - 1;
						_hashHelper.Add(sIntern, Found);
					}
				}

				_index = (uint) Found;
			}
		}
		
		/// <summary>
		/// Look up a Symbol in the symbol list.
		/// </summary>
		/// <param name="s">Text of the Symbol to find.</param>
		/// <returns>The Symbol found, or an invalid Symbol when not found.</returns>
		public static __Symbol Find(string s)
		{
			__Symbol W;
			int Found;
					
			lock(_list)
			{
				// This is a linear, case-sensitive scan of the list; it does not use _hashHelper.
				Found = _list.IndexOf(s);
			}
			
			// The index is truncated to 16 bits, so above 65535 entries a symbol found here no
			// longer matches the index __Init gave it.
			if (Found != -1)
				W = new __Symbol((uint) (ushort) Found);
			else
				W = new __Symbol(0xFFFF);
			
			return W;
		}

		/// <exclude />
		public static unsafe void __ReleasePSZs(object o, EventArgs args)
		{
			// Runs from the ProcessExit handler; a failing free is ignored so the remaining
			// buffers are still released.
			IDictionaryEnumerator E = _pszlist.GetEnumerator();
			while(E.MoveNext())
			{
				try
				{
					Functions.MemFree((void*)(IntPtr) E.Value);
				}
				catch
				{}
			}
		}

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator > ( __Symbol leftOperand,  __Symbol rightOperand)
		{
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) > 0;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator > ( __Symbol leftOperand,  string rightOperand)
		{
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand) > 0;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator > ( string leftOperand,  __Symbol rightOperand)
		{
			return Functions.__StringCompare(leftOperand, rightOperand.ToString()) > 0;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public int CompareTo(object o)
		{
			// A null argument or an unrelated type sorts this symbol after it; for strings and
			// symbols this uses String.CompareTo, which is culture-sensitive, rather than
			// __StringCompare.
			return (o == null) ? 1 : (o.GetType() == typeof(string)) ? ToString().CompareTo((string) o) : (o.GetType() == typeof(__Symbol)) ? (_index == ((__Symbol) o)._index ? 0 : _list[(int) _index].CompareTo(_list[(int) (((__Symbol) o)._index)])) : 1;
		}

		/// <summary>
		/// Maximum value of an atom.
		/// </summary>
		public static uint MaxAtom()
		{
			// Entry 0 is the reserved empty string, so a table with 3 entries has a maximum atom
			// of 2.
			return (uint) (_list.Count - 1);
		}
		
		/// <exclude />
		public override string ToString()
		{
			// The not-found value 0xFFFF is treated like the null symbol here, so it converts to
			// "" instead of indexing past the list.
			return (_index != 0 && _index != 0xFFFF) ? _list[(int) _index] : "";
		}
		
		/// <param name="provider">Ignored.</param>
		/// <exclude />
		public string ToString(IFormatProvider provider)
		{
			// This indexes the list directly and does not handle 0xFFFF as ToString does; the same
			// applies to the other IConvertible methods and GetEnumerator below.
			return ((IConvertible) _list[(int) _index]).ToString(provider);
		}


		/// <summary>
		/// Comparison of a Symbol with another symbol.  This is a simple comparison because
		/// symbols have no upper/lower case equivalence.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Symbol leftOperand,  __Symbol rightOperand)
		{
			return leftOperand.Equals(rightOperand);
		}	

		/// <summary>
		/// Comparison of a Symbol with a string.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Symbol leftOperand,  string rightOperand)
		{
			return leftOperand.Equals(rightOperand);
		}	
		
		/// <summary>
		/// Comparison of a Symbol with a string.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( string leftOperand,  __Symbol rightOperand)
		{
			return rightOperand.Equals(leftOperand);
		}

		/// <summary>
		/// Comparison of a Symbol with a raw atom.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Symbol leftOperand, uint rightOperand)
		{
			return leftOperand._index == rightOperand;
		}

		/// <summary>
		/// Comparison of a Symbol with a raw atom.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( uint leftOperand,  __Symbol rightOperand)
		{
			return rightOperand._index == leftOperand;
		}
		
		/// <summary>
		/// Comparison of a Symbol with an object.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Symbol leftOperand,  object rightOperand)
		{
			// A null object equals only the null symbol; strings are compared by text and any
			// other type is never equal.
			return (rightOperand == null) ? leftOperand._index == 0 : (rightOperand.GetType() == typeof(__Symbol)) ? leftOperand == (__Symbol) rightOperand : (rightOperand.GetType() == typeof(string)) ? leftOperand == (string) rightOperand : false;
		}
			
		/// <summary>
		/// Comparison of an object to a Symbol.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( object leftOperand,  __Symbol rightOperand)
		{
			return rightOperand == leftOperand;
		}
			
		/// <summary>
		/// Comparison of a Symbol with a Usual.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Symbol leftOperand,  __Usual rightOperand)
		{
			// Non-symbol Usual values throw instead of returning false; the boolean tells the
			// error which side held the Usual.
			if (! rightOperand.IsSymbol)
				throw Error.UsualBinaryOpError( "==", false, SR.GetString( "ArgsIncompatible" ), leftOperand, rightOperand );
			return leftOperand == (__Symbol) rightOperand;
		}

		/// <summary>
		/// Comparison of a Usual with a Symbol.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public static bool operator == ( __Usual leftOperand,  __Symbol rightOperand)
		{
			if (! leftOperand.IsSymbol)
				throw Error.UsualBinaryOpError( "==", true, SR.GetString( "ArgsIncompatible" ), leftOperand, rightOperand );
			return rightOperand == (__Symbol) leftOperand;
		}
		
			
		/// <summary>
		/// Comparison of a Symbol with an object.
		/// </summary>
		/// <param name="o">Object to compare to Symbol.</param>
		/// <returns>True if left side == right side.  False otherwise.</returns>
		public override bool Equals(object o)
		{
			// Only a boxed __Symbol can be equal here; a string argument is not compared by text
			// in this overload.
			return (o != null) && (o.GetType() == typeof(__Symbol) && ((__Symbol) o)._index == _index);
		}

		/// <summary>
		/// Comparison of a Symbol with a Symbol.
		/// </summary>
		/// <param name="s">Symbol to compare to this Symbol.</param>
		/// <returns>True if s _index equals _index.  False otherwise.</returns>
		public bool Equals(__Symbol s)
		{
			return s._index == _index;
		}
		
		/// <summary>
		/// Comparison of a Symbol with a String.
		/// </summary>
		/// <param name="s">String to compare to this Symbol.</param>
		/// <returns>True if s equals the text of this Symbol.  False otherwise.</returns>
		public bool Equals(string s)
		{
			// Text comparison is exact and case-sensitive, so a symbol built through the implicit
			// string conversion will not equal lower-case text.
			return (s != null) && (_index < (uint) _list.Count) && (_list[(int)_index] == s);			
		}

		/// <exclude />
		public __Psz SysGetAtomName()
		{
			// The buffer cache and its exit handler are created lazily and without a lock.
			if (_pszlist == null)
			{
				_pszlist = new HybridDictionary();
				AppDomain.CurrentDomain.ProcessExit += __ReleasePSZs;
			}
			object o = _pszlist[(object) _index];
			__Psz p;
			if (o == null)
			{
				// Each index is allocated once and cached, so the same __Psz is returned on every
				// call for that symbol.
				p = Functions.StringAlloc(ToString());
				_pszlist.Add((object) _index, (object) p);
			}
			else
			{
				p = (__Psz) o;
			}

			return p;
		}

		/// <summary>
		/// Indicates if the Symbol has an empty index (#NULL_SYMBOL;).
		/// </summary>
		public bool IsEmpty
		{
			// The not-found value 0xFFFF does not count as empty.
			get { return (_index == 0); }
		}

		/// <summary>
		/// External dump aid.
		/// </summary>
		/// <returns>Representation of Symbol as valid Symbol constant #x where x is the Symbol's text.</returns>
		/// <example>
		/// <code language="Vulcan">
		/// LOCAL symVar AS SYMBOL
		/// LOCAL cDump AS STRING
		/// symVar := #HelloWorld
		/// cDump := SymToString( symVar )</code>
		/// <para/>Example return values from SymToString:  "#HelloWorld".
		/// </example>
		public string AsSymString()
		{
			// For 0xFFFF with a short list this shows "<invalid symbol>"; an index equal to Count
			// passes this test.
			return (_index == 0) ? "NULL_SYMBOL" : (_index <= _list.Count) ? '#' + _list[(int) _index] : "<invalid symbol>";
		}

		/// <summary>
		/// Comparison of a Symbol with a Symbol.
		/// </summary>
		/// <param name="leftOperand">Left side of the == expression.</param>
		/// <param name="rightOperand">Right side of the == expression.</param>
		/// <returns>True if left side != right side.  False otherwise.</returns>
		public static bool operator != ( __Symbol leftOperand,  __Symbol rightOperand)
		{
			return ! leftOperand.Equals(rightOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != (__Symbol leftOperand, string rightOperand)
		{
			return ! leftOperand.Equals(rightOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != (string leftOperand, __Symbol rightOperand)
		{
			return !rightOperand.Equals(leftOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != (__Symbol leftOperand, uint rightOperand)
		{
			return (leftOperand._index != rightOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != ( uint leftOperand,  __Symbol rightOperand)
		{
			return (rightOperand._index != leftOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != ( __Symbol leftOperand,  object rightOperand)
		{
			return !(leftOperand == rightOperand);
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != ( object leftOperand,  __Symbol rightOperand)
		{
			return  !( rightOperand == leftOperand );
		}
		
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != (__Symbol leftOperand, __Usual rightOperand)
		{
			if (! rightOperand.IsSymbol)
				throw Error.UsualBinaryOpError( "!=", false, SR.GetString( "ArgsIncompatible" ), leftOperand, rightOperand );
			return leftOperand != (__Symbol) rightOperand;
		}
					
		/// <inheritdoc cref="__Symbol.op_Equality(__Symbol, __Symbol)"/>
		public static bool operator != (__Usual leftOperand, __Symbol rightOperand)
		{
			if (! leftOperand.IsSymbol)
				throw Error.UsualBinaryOpError( "!=", true, SR.GetString( "ArgsIncompatible" ), leftOperand, rightOperand );
			return rightOperand != (__Symbol) leftOperand;
		}

		/// <inheritdoc cref="__Symbol.ToType"/>
		public decimal ToDecimal(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToDecimal(provider);
		}

		/// <inheritdoc cref="__Symbol.op_GreaterThan(__Symbol, __Symbol)"/>
		public static bool operator <= ( __Symbol leftOperand,  __Symbol  rightOperand)
		{
			// "< 1" means less than or equal, since the compare result is negative, zero or
			// positive.
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) < 1;
		}	
		
		/// <inheritdoc cref="__Symbol.op_GreaterThan(__Symbol, __Symbol)"/>
		public static bool operator <= ( __Symbol leftOperand,  string rightOperand)
		{
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand) < 1;
		}	
		
		/// <inheritdoc cref="__Symbol.op_GreaterThan(__Symbol, __Symbol)"/>
		public static bool operator <= ( string leftOperand,  __Symbol rightOperand)
		{
			return Functions.__StringCompare(leftOperand, rightOperand.ToString()) < 1;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator >= ( __Symbol leftOperand,  __Symbol rightOperand)
		{
			// "> -1" means greater than or equal to zero, i.e. not less.
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) > -1;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator >= ( __Symbol leftOperand,  string rightOperand)
		{
			return Functions.__StringCompare(leftOperand.ToString(), rightOperand) > -1;
		}	

		/// <inheritdoc cref="__Symbol.op_LessThan(__Symbol, __Symbol)"/>
		public static bool operator >= ( string leftOperand,  __Symbol rightOperand)
		{
			return Functions.__StringCompare(leftOperand, rightOperand.ToString()) > -1;
		}
				
		/// <inheritdoc cref="__Symbol.__Symbol(string)"/>
		public static implicit operator __Symbol(string s)
		{
			// Text converted this way is upper-cased, so "abc" and "ABC" become the same symbol.
			return new __Symbol(s, true);
		}

		/// <summary>
		/// Convert a symbol to a string.
		/// </summary>
		/// <param name="s">Symbol to convert to string.</param>
		/// <returns>String representation of symbol.</returns>
		public static implicit operator string(__Symbol s)
		{
			return s.ToString();
		}

		/// <exclude />
		public static explicit operator uint(__Symbol s)
		{
			return s._index;
		}
		
		/// <exclude />
		public static explicit operator __Symbol(uint dw)
		{
			// Out-of-range raw values become the null symbol instead of an index that would fail
			// later lookups.
			return (dw >= (uint) _list.Count) ? new __Symbol(0) : new __Symbol(dw);
		}

		/// <exclude />
		public object Clone()
		{
			// A symbol is just an index, so a clone refers to the same table entry.
			object o = new __Symbol(_index);
			return o;
		}

		/// <exclude />
		public TypeCode GetTypeCode()
		{
			// Object is reported because no built-in TypeCode stands for a symbol; the conversions
			// below parse the symbol text as a string would.
			return TypeCode.Object;
		}

		/// <param name="provider">Ignored.</param>
		/// <exclude />
		public bool ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int ) _index]).ToBoolean(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public byte ToByte(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToByte(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public char ToChar(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToChar(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public DateTime ToDateTime(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToDateTime(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public double ToDouble(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToDouble(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public short ToInt16(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToInt16(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public int ToInt32(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToInt32(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public long ToInt64(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToInt64(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public sbyte ToSByte(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToSByte(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public float ToSingle(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToSingle(provider);
		}

		/// <param name="conversionType">Type to conver to (must be allowable .Net type).</param>
		/// <param name="provider">Format for conversion.</param>
		/// <exclude />
		public object ToType(Type conversionType, IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToType(conversionType, provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public ushort ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToUInt16(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public uint ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToUInt32(provider);
		}

		/// <inheritdoc cref="__Symbol.ToBoolean"/>
		public ulong ToUInt64(IFormatProvider provider)
		{
			return ((IConvertible) _list[(int) _index]).ToUInt64(provider);
		}
		
		/// <inheritdoc cref="__Symbol.ToBoolean"/>		
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _list[(int) _index].GetEnumerator();
		}
	}
	#endregion Symbol
}
