/*
 * Runtime support types for the Vulcan namespace. Codeblock is an abstract callable that keeps a
 * fixed parameter count, and _Codeblock forwards calls to an inner ICodeblock while showing its
 * macro text. NamedArg pairs a name with a __Usual value. OleDateTime wraps a DateTime built from
 * an OLE Automation number, a date or a string, and lets the date and time parts be read and set
 * separately. __WinBool is an int-backed logical, _FIELDNAMES, _RDDLIST and _JOINLIST hold name or
 * field arrays, and __Psz wraps a raw pointer to zero-terminated bytes with conversions and
 * string-style operators.
 */
namespace Vulcan {
   using System;
   using System.Collections;
	using System.Diagnostics;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;

   using Vulcan.Internal;
   using Vulcan.Runtime;
   using QuasaTecFuncs;


   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{ToString(),nq}", Type = "CODEBLOCK")]
   public abstract class Codeblock : ICodeblock {
      /// <summary>
      /// Set once by the constructor and never changed, so PCount and ToString report the count
      /// given at construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly int           paramCount;

      public abstract __Usual Eval(params __Usual[] args);
      [DebuggerStepThrough]
      protected Codeblock(int pCount) {
         paramCount = pCount;
      }
      protected Codeblock() : this(0) {
      }
      /// <summary>
      /// Index is zero-based; with two arguments, index 1 returns args[1] and index 2 returns NIL
      /// instead of throwing.
      /// </summary>
      [DebuggerStepThrough]
      protected static __Usual _BlockArg(__Usual[] args, int index) {
         return (index >= args.Length ? __Usual._NIL : args[index + 1 - 1]);
      }
      internal int NParamCount {
         get {
            return this.paramCount;
         }
      }
      
      /// <summary>
      /// Object-typed bridge: converts the object arguments to __Usual, runs Eval, then converts
      /// the result back; _Codeblock.Eval calls this on its inner block, converting in the opposite
      /// direction.
      /// </summary>
      public virtual object EvalBlock(params object[] args) {
			return __Usual.ToObject(this.Eval(__Usual.InitializeArray(args)));
		}
      
      /// <summary>
      /// Shows only the parameter count, e.g. "{|2| ... }" for a two-parameter block.
      /// </summary>
      public override string ToString() {
			return ("{|" + this.paramCount.ToString()) + "| ... }";
		}
    
      
      public virtual int PCount() {
			return this.paramCount;
		}
   }


   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{cMacro}", Type="_CODEBLOCK")]
   public class _Codeblock : Codeblock {
      protected ICodeblock   iInnerBlock;
      protected string       cMacro;

      /// <summary>
      /// innerBlock.PCount() runs in the base initializer, so a null innerBlock throws
      /// NullReferenceException before any field is set.
      /// </summary>
      public _Codeblock(ICodeblock innerBlock, string macroText) : base(innerBlock.PCount()) {
         iInnerBlock = innerBlock;
         cMacro = macroText;
      }

      public override __Usual Eval(params __Usual[] args) {
			return new __Usual(this.iInnerBlock.EvalBlock(__Usual.ToObjectArray(args)));
		}
      public override string ToString() {
			return this.cMacro;
		}
      /// <summary>
      /// Asks the inner block on every call rather than returning the count captured at
      /// construction.
      /// </summary>
      public override int PCount() {
			return this.iInnerBlock.PCount();
		}
   }

   [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
   public class NamedArg {
      public string    ArgName;
      public __Usual   Value;
      public NamedArg(string symArgName, __Usual uValue) {
         ArgName = "";
         ArgName = symArgName;
         Value = uValue;
      }
      /// <summary>
      /// The text is joined through __Usual addition and cast back to string; any exception is
      /// swallowed and the empty string is returned.
      /// </summary>
      public override string ToString() {
         string sReturn = "";
         try {
            sReturn = (string) ((__Usual) ("NamedArg{ " + ArgName + ": ") + Value + (__Usual) " }");
         }
         catch {
         }
         return sReturn;
      }
   }
   [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
	public class OleDateTime {

      protected DateTime dt;

      /// <summary>
      /// Only the first argument is used; a null or empty array gives NIL. An argument that is none
      /// of numeric, date or string leaves dt at its default DateTime value.
      /// </summary>
      [ClipperCallingConvention(new String[]{"uDate"})]
      public OleDateTime(params __Usual[] a)  {
         __Usual o = (a == null || a.Length == 0) ? __Usual._NIL : a[0];

         // Numbers are OLE Automation dates, e.g. 2.5 gives 1 January 1900 12:00. Strings go to
         // DateTime.Parse, whose FormatException reaches the caller.
         if (QuasaTecFuncs.Functions.IsNumeric(o))
            this.dt = DateTime.FromOADate((Double) o);
         else if (QuasaTecFuncs.Functions.IsDate(o))
            this.dt = (DateTime) ((__VODate) o);
         else if (QuasaTecFuncs.Functions.IsString(o))
            this.dt = DateTime.Parse((String) o);
      }

      /// <summary>
      /// Inverse of the numeric constructor path: the value from the 2.5 example returns 2.5.
      /// </summary>
      public double AsReal8() {
         return (double) dt.ToOADate();
      }

      public __VODate DateVal { get {
            return (__VODate) dt;
         }
         // Only the date part is replaced; the hours, minutes, seconds and milliseconds already in
         // dt are kept.
         set {
            DateTime vdt = value.ToDateTime();
            dt = new DateTime(vdt.Year, vdt.Month, vdt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
         }
      }
      public string AsString() {
         return dt.ToString();
      }

      public DateTime DateTime { 
         get { return dt; }
         set { dt = value; }
      }
 
      public string TimeString { get {
            return dt.TimeOfDay.ToString();
         }
         // The parsed span's day component is dropped because only Hours through Milliseconds are
         // used, so "1.02:00:00" sets 02:00 and the date stays the same.
         set {
            TimeSpan tt = TimeSpan.Parse(value);
            dt = new DateTime(dt.Year, dt.Month, dt.Day, tt.Hours, tt.Minutes, tt.Seconds, tt.Milliseconds);
         }
      }
      /// <summary>
      /// Time of day as a fraction of a day: 18:00 reads as 0.75.
      /// </summary>
      public __VOFloat TimeVal { get {
            return (__VOFloat) dt.TimeOfDay.TotalDays;
         }
         // The inverse of the getter: 0.75 sets 18:00. Whole days are discarded, so 1.25 also sets
         // 06:00 and the date is unchanged.
         set {
            TimeSpan tt = TimeSpan.FromDays((double) value);
            dt = new DateTime(dt.Year, dt.Month, dt.Day, tt.Hours, tt.Minutes, tt.Seconds, tt.Milliseconds);
         }
      }
      public virtual string ToString (IFormatProvider provider) {
         return dt.ToString(provider);
      }
      public virtual string ToString (string s, IFormatProvider fp) {
         return dt.ToString(s, fp);
      }
      public override string ToString() {
         return dt.ToString();
      }
   }


	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{ToString(),nq}", Type = "LOGIC")]
   public struct __WinBool {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    	private int  m_value;

    	/// <summary>
    	/// Values built here hold only 0 or 1, and default(__WinBool) holds 0, so every operator
    	/// below reads it as false.
    	/// </summary>
    	public __WinBool(bool lValue) {
			this.m_value = lValue ? 1 : 0;
		}
    
		public override int GetHashCode() {
			return this.m_value.GetHashCode();
		}
    
      public static bool operator !(__WinBool op) {
         return op.m_value == 0;
      }
    
      public static bool operator ==(__WinBool lhs, __WinBool rhs) {
         return (lhs.m_value == 1) == (rhs.m_value == 1);
      }
    
      public static bool operator ==(__WinBool lhs, bool rhs) {
         return lhs.m_value == 1 == rhs;
      }
    
      public static bool operator ==(bool lhs, __WinBool rhs) {
         return lhs == (rhs.m_value == 1);
      }

      public override string ToString() {
         return this.m_value != 0 ? ".T." : ".F.";
      }    
      /// <summary>
      /// Only a boxed bool can compare equal; a boxed __WinBool holding the same value returns
      /// false.
      /// </summary>
      public override bool Equals(object o) {
         bool bRet = false;
         
         if ((o != null) && (o.GetType() == typeof(bool)))
            bRet = ((bool) o) == (this.m_value == 1);
            
         return bRet;
      }
      public static implicit operator __WinBool(__Usual uValue) {
         return new __WinBool((bool) uValue);
      }
      public static implicit operator __WinBool(bool lValue) {
         return new __WinBool(lValue);
      }
      public static implicit operator bool(__WinBool sb) {
         return sb.m_value == 1;
      }
      public static implicit operator __Usual(__WinBool sb) {
         return (sb.m_value == 1);
      }

      /// <summary>
      /// These are named methods, so every operand is already evaluated when one is called.
      /// </summary>
      [SpecialName]
      public static bool op_LogicalAnd(__WinBool lhs, __WinBool rhs) {
         return lhs.m_value == 1 && rhs.m_value == 1;
      }
      [SpecialName]
      public static bool op_LogicalAnd(bool lhs, __WinBool rhs) {
         return lhs && rhs.m_value == 1;
      }
      [SpecialName]
      public static bool op_LogicalAnd(__WinBool lhs, bool rhs) {
         return lhs.m_value == 1 && rhs;
      }

      [SpecialName]
      public static bool op_LogicalOr(__WinBool lhs, __WinBool rhs) {
         return lhs.m_value == 1 || rhs.m_value == 1;
      }
      [SpecialName]
      public static bool op_LogicalOr(bool lhs, __WinBool rhs) {
         return lhs || rhs.m_value == 1;
      }
      [SpecialName]
      public static bool op_LogicalOr(__WinBool lhs, bool rhs) {
         return lhs.m_value == 1 || rhs;
      }
      
      /// <summary>
      /// Each != overload is the negation of the matching == overload.
      /// </summary>
      public static bool operator !=(__WinBool lhs, __WinBool rhs) {
         return ((lhs.m_value == 1) == (rhs.m_value == 1)) != true;
      }
      public static bool operator !=(__WinBool lhs, bool rhs) {
         return ((lhs.m_value == 1) == rhs) != true;
      }
      public static bool operator !=(bool lhs, __WinBool rhs) {
         return (lhs == (rhs.m_value == 1)) != true;
      }
   }

   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   public struct _FIELDNAMES {
      public string[]   lpbName;
      /// <summary>
      /// Every name is upper-cased with the invariant culture. For a multi-dimensional array, each
      /// row's element 0 is taken as its name.
      /// </summary>
      public _FIELDNAMES(__Array aStru, bool isMultiDim) {
         int nSize = aStru.Length;
         lpbName = new string[nSize];
         for (int i = 1 ; i <= nSize ; i++)
            if (isMultiDim)
               lpbName[i-1] = ((string)aStru.__GetElement(i - 1, 0)).ToUpperInvariant();
            else
               lpbName[i-1] = ((string)aStru.__GetElement(i - 1)).ToUpperInvariant();
      }

      public uint uiFieldCount {
         get {
            return (uint) lpbName.Length;
         }
      }
   }

   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   public struct _RDDLIST {
      public string[]   atomRddName;

      /// <summary>
      /// Walks from the RDD's runtime type up to, but not including, RDDBase. DBF becomes CAVODBF,
      /// and Self, WorkArea, Table and TableIndex are skipped. The list is reversed, so the chain X
      /// : DBF : WorkArea : RDDBase yields CAVODBF, X. An object whose type is exactly RDDBase
      /// gives an empty list.
      /// </summary>
      public _RDDLIST(Vulcan.RDD.RDDBase rdd) {
         Type     myType;
         string   cName = "";
         ArrayList al = new ArrayList();

         myType = rdd.GetType();
         while (myType != typeof(Vulcan.RDD.RDDBase)) {
            cName = myType.Name;
            // change DBF to CAVODBF else DBF will be used
            if (cName == "DBF")
               al.Add("CAVODBF");
            else if (cName != "Self" && cName != "WorkArea" && cName != "Table" && cName != "TableIndex")
               al.Add(myType.Name);
            myType = myType.BaseType;
         }
         al.Reverse();
         atomRddName = (string[]) al.ToArray(typeof(string));
      }
      /// <summary>
      /// Copies each element upper-cased with the invariant culture, in the same order.
      /// </summary>
      public _RDDLIST(__Array aStru) {
         int nSize = aStru.Length;
         atomRddName = new string[nSize];
         for (int i = 1 ; i <= nSize ; i++)
            atomRddName[i-1] = ((string)aStru.__GetElement(i-1)).ToUpperInvariant();
      }
      
      public uint uiRddCount {
         get {
            return (uint) atomRddName.Length;
         }
      }
   }

   // Structure for Joinf to arrays
   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   public class _JOINLIST {
      public uint         uiDestSel;           // Work area for destination
      public _JOINFIELD[] jfldInfo;

      /// <summary>
      /// uiCount reports nFields, the allocated size, however many slots are later filled.
      /// </summary>
      public _JOINLIST(int nFields) {
         jfldInfo = new _JOINFIELD[nFields];
      }
      
      public uint uiCount {
         get {
            return (uint)jfldInfo.Length;
         }
      }
   }

   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{DebuggerString(),nq}", Type = "PSZ")]
   public partial struct __Psz {
      /// <summary>
      /// Struct copies share this address, and Free nulls only the copy it is called on, so the
      /// other copies still hold the released address.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      unsafe private byte* m_value;
      [System.Security.SecurityCritical]
      public unsafe __Psz(string s) {
         // Memory from String2Mem is released only through Free.
         this.m_value = (byte*)QuasaTecFuncs.Functions.String2Mem(s);
      }
      /// <summary>
      /// Wraps the given address as it is: nothing is copied or allocated.
      /// </summary>
      public unsafe __Psz(IntPtr p) {
         this.m_value = (byte*)p;
      }
      public unsafe bool IsNull {
         get {
            return this.m_value == null;
         }
      }
      /// <summary>
      /// The address converted to int; in a 64-bit process, an address outside the int range makes
      /// IntPtr's conversion throw OverflowException. The int and uint conversions below behave the
      /// same way.
      /// </summary>
      public override unsafe int GetHashCode() {
         return (int)((IntPtr)this.m_value);
      }
      /// <summary>
      /// There is no bounds or null check; the offset reads or writes raw memory relative to the
      /// pointer.
      /// </summary>
      public unsafe byte this[uint offset] {
         get {
            return this.m_value[(int)offset];
         }
         set {
            this.m_value[(int)offset] = value;
         }
      }
      public static bool operator ==(__Psz lhs, __Psz rhs) {
         return lhs.Equals(rhs);
      }
      /// <summary>
      /// Reads exactly Length bytes, so the string stops before the first zero byte.
      /// </summary>
      public override unsafe string ToString() {
         return QuasaTecFuncs.Functions.Mem2String((void*)this.m_value, this.Length);
      }
      public override bool Equals(object o) {
         bool bRet = false;

         if ((o != null) && (o.GetType() == typeof(__Psz)))
            bRet = this.Equals((__Psz) o);

         return bRet;
      }
      /// <summary>
      /// Because the field is nulled, a second Free on the same value does nothing.
      /// </summary>
      public unsafe void Free() {
         if (this.m_value != null) {
            QuasaTecFuncs.Functions.MemFree((void*)this.m_value);
            this.m_value = null;
         }
      }
      public static bool operator <(__Psz lhs, __Psz rhs) {
         return lhs.LessThan(rhs);
      }
      /// <summary>
      /// Counts bytes up to the first zero; bytes 'a','b',0 give 2, and a null pointer gives 0.
      /// </summary>
      public unsafe uint Length {
         get {
            uint wLen = 0;

            if (this.m_value != null)
               while (m_value[wLen] != '\0')
                  ++wLen;

            return wLen;
         }
      }
      /// <summary>
      /// True for a null pointer or for text made only of spaces, CR, LF and tabs, e.g. " \t" is
      /// empty and " x" is not.
      /// </summary>
      public unsafe bool IsEmpty {
         get {
            bool bRet = true;

            if (this.m_value != null) {
               int curOffset = 0;
               char curChar;
               while ((curChar = (char)this.m_value[curOffset++]) != '\0') {
                  if (curChar != ' ' && curChar != '\r' && curChar != '\n' && curChar != '\t') {
                     bRet = false;
                     break;
                  }
               }
            }

            return bRet;
         }
      }
      public unsafe IntPtr Address {
         get {
            return (IntPtr)this.m_value;
         }
      }
      /// <summary>
      /// Each result is a new allocation made through the string constructor; the operands are not
      /// freed.
      /// </summary>
      public static __Psz operator +(__Psz lhs, __Psz rhs) {
         return new __Psz(lhs.ToString() + rhs.ToString());
      }
      public static __Psz operator +(__Psz lhs, string rhs) {
         return new __Psz(lhs.ToString() + rhs);
      }
      public static string operator +(string lhs, __Psz rhs) {
         return lhs + rhs.ToString();
      }
      /// <summary>
      /// &lt;= is defined as "not GreaterThan" and &gt;= as "not LessThan".
      /// </summary>
      public static bool operator <=(__Psz lhs, __Psz rhs) {
         return lhs.GreaterThan(rhs) != true;
      }
      /// <summary>
      /// TrimEnd with an empty char array trims trailing whitespace. The joined text is then padded
      /// back to the combined original length, e.g. "ab  " - "cd" gives "abcd  " (six characters).
      /// </summary>
      public static __Psz operator -(__Psz lhs, __Psz rhs) {
         string a = lhs.ToString();
         string b = rhs.ToString();
         int num  = a.Length + b.Length;
         return new __Psz(((a.TrimEnd(new char[0]) + b.TrimEnd(new char[0])).PadRight(num)));
      }
      public static __Psz operator -(__Psz lhs, string rhs) {
         string a = lhs.ToString();
         int num  = a.Length + rhs.Length;
         return new __Psz(((a.TrimEnd(new char[0]) + rhs.TrimEnd(new char[0])).PadRight(num)));
      }
      public static string operator -(string lhs, __Psz rhs) {
         string a = rhs.ToString();
         int num  = lhs.Length + a.Length;
         return ((lhs.TrimEnd(new char[0]) + a.TrimEnd(new char[0])).PadRight(num));
      }
      public static bool operator !=(__Psz lhs, __Psz rhs) {
         return lhs.Equals(rhs) != true;
      }
      public static bool operator >(__Psz lhs, __Psz rhs) {
         return lhs.GreaterThan(rhs);
      }
      public static bool operator >=(__Psz lhs, __Psz rhs) {
         return lhs.LessThan(rhs) != true;
      }
      public static unsafe implicit operator __Psz(void* p) {
         return new __Psz((IntPtr)p);
      }
      public static unsafe implicit operator __Psz(byte* p) {
         return new __Psz((IntPtr)p);
      }
      public static unsafe implicit operator __Psz(sbyte* p) {
         return new __Psz((IntPtr)p);
      }
      public static implicit operator __Psz(IntPtr p) {
         return new __Psz(p);
      }
      /// <summary>
      /// The integer is taken as an address; 0 gives a null pointer, so IsNull is true.
      /// </summary>
      public static implicit operator __Psz(int i) {
         return new __Psz(new IntPtr(i));
      }
      public static unsafe implicit operator __Psz(uint d) {
         return new __Psz(new IntPtr(d));
      }
      public static unsafe implicit operator void*(__Psz p) {
         return p.m_value;
      }
      public static unsafe implicit operator byte*(__Psz p) {
         return p.m_value;
      }
      public static unsafe implicit operator sbyte*(__Psz p) {
         return (sbyte*)p.m_value;
      }
      public static unsafe implicit operator IntPtr(__Psz p) {
         return (IntPtr)p.m_value;
      }
      public static implicit operator string(__Psz p) {
         return p.ToString();
      }
      public static unsafe implicit operator int(__Psz p) {
         return (int)((IntPtr)p.m_value);
      }
      public static unsafe implicit operator long(__Psz p) {
         return (long)((IntPtr)p.m_value);
      }
      public static unsafe implicit operator uint(__Psz p) {
         return (uint)(int)((IntPtr)p.m_value);
      }
   }
}
