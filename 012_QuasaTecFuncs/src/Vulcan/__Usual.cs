/*
 * Implements the xBase variant value: the tag in _type says which member of _data, or the object
 * reference _ref, holds the value. Values come in through the object constructor, the implicit
 * operators and InitializeArray, and go out through the explicit operators and ToObject, which
 * throw a conversion error when the tag does not fit. The operators dispatch on the pair of tags.
 * Numbers mix integers and floats and widen to INT64 or a float rather than wrap. String, psz and
 * symbol values work as text, and a date combines with a number. The global State settings
 * Decimals, Exact and FloatDelta shape numeric and string results.
 */
#pragma warning disable 1591
namespace Vulcan
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    using QuasaTec;
    using Vulcan.Runtime;
    using Vulcan.RDD;

    /// <summary>
    /// Kinds of value a __Usual holds. The numbers are the ones UsualType() returns.
    /// </summary>
    public enum UsualType
    {
        /// <summary>
        /// A zeroed struct has tag 0, so default(__Usual) and every freshly created usual is NIL.
        /// </summary>
        NIL = 0,
        LONG = 1,
        /// <summary>
        /// INT is an alias with the same value 1, so a LONG tag and an INT tag cannot be told
        /// apart.
        /// </summary>
        INT = LONG,
        DATE = 2,
        FLOAT = 3,
        ARRAY = 5,
        OBJECT = 6,
        STRING = 7,
        LOGIC = 8,
        CODEBLOCK = 9,
        SYMBOL = 10,
        PSZ = 17,
        PTR = 18,
        INT64 = 22
    }

    /// <summary>
    /// The variant value: a type tag, the value types in NonGCData and everything else in an
    /// object reference.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{ToString(),nq}", Type = "USUAL")]
    public struct __Usual : IComparable
    {
        #region Fields
        /// <summary>
        /// Only the member that matches this tag is meaningful; the other storage is left at its
        /// default.
        /// </summary>
        private UsualType _type;
        /// <summary>
        /// Set only by the two-argument constructor; every other way of making a usual leaves it
        /// false.
        /// </summary>
        private bool _byRef;
        /// <summary>
        /// Holds the LONG, INT64, FLOAT, DATE, LOGIC, SYMBOL, PTR and PSZ values; a PSZ keeps only
        /// its address here.
        /// </summary>
        private NonGCData _data;
        /// <summary>
        /// Holds the STRING, ARRAY, CODEBLOCK and OBJECT values, including wrapped exceptions.
        /// </summary>
        private object _ref;

        public static readonly __Usual _NIL = default(__Usual);
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps any object: a boxed __Usual is unwrapped, enums become LONG and null becomes NIL.
        /// </summary>
        public __Usual(object o)
        {
            // Start from NIL so that every field is assigned; null and DBNull then return with the
            // value still NIL.
            this = default(__Usual);
            if (o == null || o is DBNull)
                return;
            // A boxed usual is copied out rather than nested, and its by-reference flag comes with
            // it.
            if (o is __Usual)
            {
                this = (__Usual)o;
                return;
            }
            Type t = o.GetType();
            // Enums go through Int64 and become LONG when they fit in an int, otherwise INT64.
            if (t.IsEnum)
            {
                long l = Convert.ToInt64(o);
                if (l >= int.MinValue && l <= int.MaxValue) SetLong((int)l); else SetInt64(l);
                return;
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: _type = UsualType.LOGIC; _data.l = (bool)o; return;
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                // A char becomes its code as a LONG, so 'A' is stored as 65.
                case TypeCode.Char:
                case TypeCode.Int32: SetLong(Convert.ToInt32(o)); return;
                case TypeCode.UInt32:
                    // A uint above int.MaxValue, such as 3000000000, does not fit a LONG and
                    // becomes INT64.
                    uint ui = (uint)o;
                    if (ui <= int.MaxValue) SetLong((int)ui); else SetInt64(ui);
                    return;
                case TypeCode.Int64: SetInt64((long)o); return;
                case TypeCode.UInt64: SetInt64((long)(ulong)o); return;
                case TypeCode.Single:
                case TypeCode.Double:
                // All three floating kinds become FLOAT with the current State.Decimals as their
                // decimal count.
                case TypeCode.Decimal: SetFloat(new __VOFloat(Convert.ToDouble(o), (int)State.Decimals)); return;
                case TypeCode.String: _type = UsualType.STRING; _ref = o; return;
                case TypeCode.DateTime: SetDate(new __VODate((DateTime)o)); return;
            }
            // Reached only when the type-code switch did not return. Runtime types are matched in
            // this order, and anything unmatched falls through to OBJECT.
            if (o is __VOFloat) SetFloat((__VOFloat)o);
            else if (o is __VODate) SetDate((__VODate)o);
            else if (o is __Symbol) { _type = UsualType.SYMBOL; _data.s = (__Symbol)o; }
            else if (o is __Array) { _type = UsualType.ARRAY; _ref = o; }
            else if (o is ICodeblock) { _type = UsualType.CODEBLOCK; _ref = o; }
            else if (o is IntPtr) { _type = UsualType.PTR; _data.p = (IntPtr)o; }
            else if (o is __Psz) { _type = UsualType.PSZ; _data.p = ((__Psz)o).Address; }
            else if (o is __WinBool) { _type = UsualType.LOGIC; _data.l = (bool)(__WinBool)o; }
            else if (o is IFloat) SetFloat(new __VOFloat(((IFloat)o).Value, ((IFloat)o).Digits, ((IFloat)o).Decimals));
            else { _type = UsualType.OBJECT; _ref = o; }
        }

        /// <summary>
        /// A copy of the value that is marked as passed by reference.
        /// </summary>
        public __Usual(__Usual u, bool isByRef)
        {
            // Copy first, then overwrite only the flag; the tag and value stay those of u.
            this = u;
            _byRef = isByRef;
        }

        /// <summary>
        /// i64 is cleared before i is written, so no earlier 64-bit value is left in _data.
        /// </summary>
        private void SetLong(int i) { _type = UsualType.LONG; _data.i64 = 0; _data.i = i; }
        private void SetInt64(long l) { _type = UsualType.INT64; _data.i64 = l; }
        private void SetFloat(__VOFloat f) { _type = UsualType.FLOAT; _data.f = f; }
        private void SetDate(__VODate d) { _type = UsualType.DATE; _data.d = d; }
        #endregion

        #region Static members
        /// <summary>
        /// Both spellings return the same default NIL value.
        /// </summary>
        public static __Usual NIL { get { return _NIL; } }
        public static __Usual Nil { get { return _NIL; } }

        /// <summary>
        /// The value inside the usual as a plain object; NIL gives null.
        /// </summary>
        public static object ToObject(__Usual u)
        {
            // Value-typed payloads come back boxed. A PSZ is rewrapped as a new __Psz over the
            // stored address, and every reference kind returns _ref as it is.
            switch (u._type)
            {
                case UsualType.NIL: return null;
                case UsualType.LONG: return u._data.i;
                case UsualType.INT64: return u._data.i64;
                case UsualType.FLOAT: return u._data.f;
                case UsualType.DATE: return u._data.d;
                case UsualType.LOGIC: return u._data.l;
                case UsualType.SYMBOL: return u._data.s;
                case UsualType.PTR: return u._data.p;
                case UsualType.PSZ: return new __Psz(u._data.p);
                default: return u._ref;
            }
        }

        /// <summary>
        /// A null input gives an empty array rather than null. Each element goes through the object
        /// constructor, so boxed usuals unwrap and nulls become NIL.
        /// </summary>
        public static __Usual[] InitializeArray(object[] args)
        {
            if (args == null)
                return new __Usual[0];
            __Usual[] result = new __Usual[args.Length];
            for (int i = 0; i < args.Length; i++)
                result[i] = new __Usual(args[i]);
            return result;
        }

        /// <summary>
        /// The reverse of InitializeArray. For example, an int 5 becomes a LONG and comes back as a
        /// boxed int 5, while NIL comes back as null.
        /// </summary>
        public static object[] ToObjectArray(__Usual[] args)
        {
            if (args == null)
                return new object[0];
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                result[i] = ToObject(args[i]);
            return result;
        }

        public static __Usual Psz2Usual(__Psz p)
        {
            // Built directly rather than through the constructor, so only the address is stored
            // and nothing reads the text here.
            __Usual u = default(__Usual);
            u._type = UsualType.PSZ;
            u._data.p = p.Address;
            return u;
        }

        /// <summary>
        /// Called by name where a program wraps an object.
        /// </summary>
        public static __Usual op_Implicit(object o)
        {
            // C# forbids a user-defined conversion from object, so this is a plain static method
            // that carries the operator's metadata name.
            return new __Usual(o);
        }

        /// <summary>
        /// The xBase "=": with SET EXACT off a string equals another that it starts with.
        /// </summary>
        public static bool __InexactEquals(__Usual lhs, __Usual rhs)
        {
            // Only text against text uses the prefix rule; every other pair falls back to the
            // strict == operator.
            if (lhs.IsStringLike && rhs.IsStringLike)
            {
                string l = lhs.AsText(), r = rhs.AsText();
                // With SET EXACT on, trailing whitespace is trimmed from both sides, so "abc  "
                // equals "abc".
                if (State.Exact)
                    return l.TrimEnd() == r.TrimEnd();
                // An empty right side matches any left side.
                if (r.Length == 0)
                    return true;
                // An ordinal prefix check: "abcdef" = "abc" is true, but "abc" = "abcdef" is false
                // because the left side is shorter.
                return l.Length >= r.Length && String.CompareOrdinal(l, 0, r, 0, r.Length) == 0;
            }
            return lhs == rhs;
        }

        public static bool __InexactNotEquals(__Usual lhs, __Usual rhs)
        {
            return !__InexactEquals(lhs, rhs);
        }
        #endregion

        #region Properties
        public UsualType UsualType { get { return _type; } }
        public bool IsNil { get { return _type == UsualType.NIL; } }
        public bool IsLong { get { return _type == UsualType.LONG; } }
        public bool IsInt64 { get { return _type == UsualType.INT64; } }
        /// <summary>
        /// Covers both integer tags. FLOAT is excluded, and DATE is not numeric anywhere in this
        /// struct.
        /// </summary>
        public bool IsInteger { get { return _type == UsualType.LONG || _type == UsualType.INT64; } }
        public bool IsFloat { get { return _type == UsualType.FLOAT; } }
        public bool IsNumeric { get { return IsInteger || IsFloat; } }
        public bool IsString { get { return _type == UsualType.STRING; } }
        public bool IsPsz { get { return _type == UsualType.PSZ; } }
        public bool IsDate { get { return _type == UsualType.DATE; } }
        public bool IsLogic { get { return _type == UsualType.LOGIC; } }
        public bool IsArray { get { return _type == UsualType.ARRAY; } }
        public bool IsObject { get { return _type == UsualType.OBJECT; } }
        public bool IsCodeBlock { get { return _type == UsualType.CODEBLOCK; } }
        public bool IsSymbol { get { return _type == UsualType.SYMBOL; } }
        public bool IsPtr { get { return _type == UsualType.PTR; } }
        public bool IsByRef { get { return _byRef; } }

        /// <summary>
        /// The xBase Empty(): NIL, zero, blank text, the null date, false, an empty array and a
        /// null object or pointer are empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                switch (_type)
                {
                    case UsualType.NIL: return true;
                    case UsualType.LONG:
                    case UsualType.INT64:
                    // The test is exact against zero, not within State.FloatDelta, so a float of
                    // 0.0000001 is not empty.
                    case UsualType.FLOAT: return AsDouble() == 0;
                    case UsualType.STRING:
                    case UsualType.PSZ:
                    // Blank means only spaces, tabs, CR and LF, and a symbol whose text is blank
                    // also counts as empty.
                    case UsualType.SYMBOL: return String.IsNullOrEmpty(AsText()) || AsText().Trim(' ', '\t', '\r', '\n') == "";
                    // A date is empty only when it equals __VODate.NullDate().
                    case UsualType.DATE: return _data.d == __VODate.NullDate();
                    case UsualType.LOGIC: return !_data.l;
                    // An ARRAY tag is only set with a non-null array, so the cast and Length are
                    // reached on a real array.
                    case UsualType.ARRAY: return ((__Array)_ref).Length == 0;
                    case UsualType.PTR: return _data.p == IntPtr.Zero;
                    // OBJECT and CODEBLOCK values are empty only when their reference is null.
                    default: return _ref == null;
                }
            }
        }

        /// <summary>
        /// A SYMBOL counts as text for comparisons, but + and - refuse it as the left operand.
        /// </summary>
        private bool IsStringLike { get { return _type == UsualType.STRING || _type == UsualType.PSZ || _type == UsualType.SYMBOL; } }

        /// <summary>
        /// The one-letter xBase type: C, N, D, L, A, O, B, # (symbol), - (pointer) or U (NIL).
        /// </summary>
        public string ValType
        {
            get
            {
                switch (_type)
                {
                    case UsualType.STRING:
                    // A PSZ reports "C" like a string, so ValType cannot tell the two apart.
                    case UsualType.PSZ: return "C";
                    case UsualType.LONG:
                    case UsualType.INT64:
                    case UsualType.FLOAT: return "N";
                    case UsualType.DATE: return "D";
                    case UsualType.LOGIC: return "L";
                    case UsualType.ARRAY: return "A";
                    case UsualType.OBJECT: return "O";
                    case UsualType.CODEBLOCK: return "B";
                    case UsualType.SYMBOL: return "#";
                    case UsualType.PTR: return "-";
                    default: return "U";
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Gives null for every non-text tag; callers test IsStringLike before they rely on the
        /// result.
        /// </summary>
        private string AsText()
        {
            switch (_type)
            {
                case UsualType.STRING: return (string)_ref;
                case UsualType.SYMBOL: return _data.s.ToString();
                case UsualType.PSZ: return new __Psz(_data.p).ToString();
                default: return null;
            }
        }

        /// <summary>
        /// Every non-numeric tag gives 0, which is how NIL converts to 0.0.
        /// </summary>
        private double AsDouble()
        {
            switch (_type)
            {
                case UsualType.LONG: return _data.i;
                case UsualType.INT64: return _data.i64;
                case UsualType.FLOAT: return _data.f.Value;
                default: return 0;
            }
        }

        private long AsInt64()
        {
            switch (_type)
            {
                case UsualType.LONG: return _data.i;
                case UsualType.INT64: return _data.i64;
                // A FLOAT goes through __VOFloat's own conversion to long.
                case UsualType.FLOAT: return (long)_data.f;
                case UsualType.PTR:
                // Pointers and pszs give their raw address as a number.
                case UsualType.PSZ: return _data.p.ToInt64();
                case UsualType.NIL: return 0;
                // Dates, strings, logicals and the reference kinds throw, and the error names LONG
                // as the wanted type.
                default: throw ConversionError(UsualType.LONG);
            }
        }

        /// <summary>
        /// Integers count as 0 decimals, which feeds the decimal count chosen for float results in
        /// + and -.
        /// </summary>
        private int Decimals
        {
            get { return _type == UsualType.FLOAT ? _data.f.Decimals : 0; }
        }

        private Error ConversionError(UsualType wanted)
        {
            // The offending value goes into a one-element array as the error's arguments. The
            // description then reads, for example, "Conversion Error from DATE to LONG".
            Error e = Error.DataTypeError("__USUAL", "u", 1u, new __Array(new __Usual[] { this }));
            e.Description = "Conversion Error from " + _type.ToString() + " to " + wanted.ToString();
            return e;
        }

        private static Error BinaryError(string op, __Usual lhs, __Usual rhs)
        {
            // The description text comes from the "ArgsIncompatible" resource string, and both
            // operands are attached to the error.
            return Error.UsualBinaryOpError(op, true, global::SR.GetString("ArgsIncompatible"), lhs, rhs);
        }

        private static __Usual FromInt64(long l)
        {
            // Narrows to LONG when the value fits in an int: 7L gives LONG 7, while 3000000000
            // stays INT64.
            return (l >= int.MinValue && l <= int.MaxValue) ? (__Usual)(int)l : (__Usual)l;
        }

        private static __Usual FromDouble(double d, int decimals)
        {
            // Goes through the implicit __VOFloat conversion, so the result is tagged FLOAT.
            return new __VOFloat(d, decimals);
        }

        private static bool BothInteger(__Usual a, __Usual b)
        {
            return a.IsInteger && b.IsInteger;
        }
        #endregion

        #region Implicit conversions in
        public static implicit operator __Usual(bool b) { __Usual u = default(__Usual); u._type = UsualType.LOGIC; u._data.l = b; return u; }
        public static implicit operator __Usual(int i) { __Usual u = default(__Usual); u.SetLong(i); return u; }
        public static implicit operator __Usual(short i) { return (int)i; }
        public static implicit operator __Usual(ushort i) { return (int)i; }
        public static implicit operator __Usual(byte i) { return (int)i; }
        /// <summary>
        /// Same split as the constructor: values up to int.MaxValue become LONG, and larger ones
        /// become INT64.
        /// </summary>
        public static implicit operator __Usual(uint i) { return i <= int.MaxValue ? (__Usual)(int)i : (__Usual)(long)i; }
        public static implicit operator __Usual(long l) { __Usual u = default(__Usual); u.SetInt64(l); return u; }
        /// <summary>
        /// State.Decimals is read at the moment of conversion, so a later change to it does not
        /// alter values already made.
        /// </summary>
        public static implicit operator __Usual(double d) { return new __VOFloat(d, (int)State.Decimals); }
        public static implicit operator __Usual(float d) { return new __VOFloat(d, (int)State.Decimals); }
        public static implicit operator __Usual(__VOFloat f) { __Usual u = default(__Usual); u.SetFloat(f); return u; }
        public static implicit operator __Usual(__VODate d) { __Usual u = default(__Usual); u.SetDate(d); return u; }
        public static implicit operator __Usual(__Symbol s) { __Usual u = default(__Usual); u._type = UsualType.SYMBOL; u._data.s = s; return u; }
        public static implicit operator __Usual(__Psz p) { return Psz2Usual(p); }
        /// <summary>
        /// A null string, array, codeblock or object gives NIL, not a tagged value with a null
        /// reference.
        /// </summary>
        public static implicit operator __Usual(string s) { __Usual u = default(__Usual); if (s != null) { u._type = UsualType.STRING; u._ref = s; } return u; }
        public static implicit operator __Usual(__Array a) { __Usual u = default(__Usual); if (a != null) { u._type = UsualType.ARRAY; u._ref = a; } return u; }
        public static implicit operator __Usual(Codeblock cb) { __Usual u = default(__Usual); if (cb != null) { u._type = UsualType.CODEBLOCK; u._ref = cb; } return u; }
        public static implicit operator __Usual(VObject o) { __Usual u = default(__Usual); if (o != null) { u._type = UsualType.OBJECT; u._ref = o; } return u; }
        /// <summary>Errors travel as objects, e.g. to the error block.</summary>
        public static implicit operator __Usual(Exception e) { __Usual u = default(__Usual); if (e != null) { u._type = UsualType.OBJECT; u._ref = e; } return u; }
        /// <summary>
        /// IntPtr.Zero still becomes PTR, unlike null references, which give NIL; IsEmpty treats it
        /// as empty.
        /// </summary>
        public static implicit operator __Usual(IntPtr p) { __Usual u = default(__Usual); u._type = UsualType.PTR; u._data.p = p; return u; }
        public static unsafe implicit operator __Usual(void* p) { return (IntPtr)p; }
        #endregion

        #region Explicit conversions out
        public static explicit operator bool(__Usual u)
        {
            // Only LOGIC converts; NIL reads as false, and any number or string throws.
            if (u._type == UsualType.LOGIC) return u._data.l;
            if (u._type == UsualType.NIL) return false;
            throw u.ConversionError(UsualType.LOGIC);
        }
        /// <summary>
        /// Other tags go through AsInt64 and are truncated without a check: an INT64 of 5000000000
        /// becomes 705032704.
        /// </summary>
        public static explicit operator int(__Usual u)
        {
            if (u._type == UsualType.FLOAT) return (int)u._data.f;
            return unchecked((int)u.AsInt64());
        }
        public static explicit operator uint(__Usual u) { return unchecked((uint)(u._type == UsualType.FLOAT ? (long)u._data.f : u.AsInt64())); }
        /// <summary>
        /// The narrow types go through int and wrap without a check, so 300 as a byte gives 44.
        /// </summary>
        public static explicit operator short(__Usual u) { return unchecked((short)(int)u); }
        public static explicit operator ushort(__Usual u) { return unchecked((ushort)(int)u); }
        public static explicit operator byte(__Usual u) { return unchecked((byte)(int)u); }
        public static explicit operator sbyte(__Usual u) { return unchecked((sbyte)(int)u); }
        public static explicit operator char(__Usual u) { return unchecked((char)(int)u); }
        public static explicit operator long(__Usual u) { return u._type == UsualType.FLOAT ? (long)u._data.f : u.AsInt64(); }
        public static explicit operator ulong(__Usual u) { return unchecked((ulong)(long)u); }
        public static explicit operator double(__Usual u)
        {
            // Only numbers convert, and NIL gives 0.0; strings and dates throw instead of being
            // parsed.
            if (u.IsNumeric || u.IsNil) return u.AsDouble();
            throw u.ConversionError(UsualType.FLOAT);
        }
        public static explicit operator float(__Usual u) { return (float)(double)u; }
        public static explicit operator decimal(__Usual u) { return (decimal)(double)u; }
        public static explicit operator __VOFloat(__Usual u)
        {
            if (u._type == UsualType.FLOAT) return u._data.f;
            // Integers and NIL become a float with 0 decimals.
            if (u.IsInteger || u.IsNil) return new __VOFloat(u.AsDouble(), 0);
            throw u.ConversionError(UsualType.FLOAT);
        }
        public static explicit operator string(__Usual u)
        {
            // Any text tag gives its text, and NIL gives null.
            if (u.IsStringLike) return u.AsText();
            if (u._type == UsualType.NIL) return null;
            throw u.ConversionError(UsualType.STRING);
        }
        public static explicit operator __Symbol(__Usual u)
        {
            if (u._type == UsualType.SYMBOL) return u._data.s;
            // String and psz text is turned into a new symbol. NIL gives the default symbol.
            if (u._type == UsualType.STRING || u._type == UsualType.PSZ) return new __Symbol(u.AsText(), true);
            if (u._type == UsualType.NIL) return default(__Symbol);
            throw u.ConversionError(UsualType.SYMBOL);
        }
        public static explicit operator __VODate(__Usual u)
        {
            if (u._type == UsualType.DATE) return u._data.d;
            // NIL converts to the null date rather than throwing.
            if (u._type == UsualType.NIL) return __VODate.NullDate();
            throw u.ConversionError(UsualType.DATE);
        }
        public static explicit operator DateTime(__Usual u) { return (DateTime)(__VODate)u; }
        public static explicit operator __Array(__Usual u)
        {
            // NIL passes the check, and its _ref is null, so it gives a null array.
            if (u._type == UsualType.ARRAY || u._type == UsualType.NIL) return (__Array)u._ref;
            throw u.ConversionError(UsualType.ARRAY);
        }
        public static explicit operator Codeblock(__Usual u)
        {
            if (u._type == UsualType.NIL) return null;
            // An OBJECT tag holding a codeblock is also accepted. An ICodeblock that is not a
            // Codeblock gets a new _Codeblock wrapper on every call, with its own ToString passed
            // in.
            if (u._type == UsualType.CODEBLOCK || u._type == UsualType.OBJECT)
            {
                Codeblock cb = u._ref as Codeblock;
                if (cb != null) return cb;
                ICodeblock icb = u._ref as ICodeblock;
                if (icb != null) return new _Codeblock(icb, icb.ToString());
            }
            throw u.ConversionError(UsualType.CODEBLOCK);
        }
        public static explicit operator VObject(__Usual u)
        {
            if (u._type == UsualType.NIL) return null;
            // Any tag whose reference is a VObject converts, not only OBJECT.
            VObject o = u._ref as VObject;
            if (o != null) return o;
            throw u.ConversionError(UsualType.OBJECT);
        }
        public static explicit operator IntPtr(__Usual u)
        {
            if (u._type == UsualType.PTR || u._type == UsualType.PSZ) return u._data.p;
            if (u._type == UsualType.OBJECT && u._ref is IntPtr) return (IntPtr)u._ref;
            // Numbers are taken as an address, and NIL gives IntPtr.Zero; other tags throw through
            // AsInt64.
            return new IntPtr(u.AsInt64());
        }
        public static unsafe explicit operator void*(__Usual u) { return (void*)(IntPtr)u; }
        public static explicit operator __Psz(__Usual u)
        {
            // Only a STRING is wrapped by its text. Every other tag goes through the IntPtr
            // conversion and is treated as an address.
            if (u._type == UsualType.STRING) return new __Psz((string)u._ref);
            return new __Psz((IntPtr)u);
        }
        #endregion

        #region Comparison operators
        public static bool operator ==(__Usual lhs, __Usual rhs)
        {
            // NIL equals only NIL, and compares unequal to zero, to an empty string and to false.
            if (lhs._type == UsualType.NIL || rhs._type == UsualType.NIL)
                return lhs._type == rhs._type;
            if (lhs.IsNumeric && rhs.IsNumeric)
            {
                // Two integers compare exactly as longs. A float on either side only has to lie
                // within State.FloatDelta, so 1 == 1.0000001 holds whenever FloatDelta is larger
                // than the difference.
                if (BothInteger(lhs, rhs)) return lhs.AsInt64() == rhs.AsInt64();
                return Math.Abs(lhs.AsDouble() - rhs.AsDouble()) < State.FloatDelta;
            }
            if (lhs.IsStringLike && rhs.IsStringLike)
            {
                // Two symbols compare as symbols. Any other text pair uses ordinal, exact
                // equality, without the prefix rule of __InexactEquals.
                if (lhs._type == UsualType.SYMBOL && rhs._type == UsualType.SYMBOL) return lhs._data.s == rhs._data.s;
                return String.Equals(lhs.AsText(), rhs.AsText());
            }
            if (lhs._type != rhs._type)
            {
                // Pointers and pszs compare across the two tags by address. Any other mix of tags,
                // such as a date against a number, is simply unequal.
                if ((lhs._type == UsualType.PTR || lhs._type == UsualType.PSZ) && (rhs._type == UsualType.PTR || rhs._type == UsualType.PSZ))
                    return lhs._data.p == rhs._data.p;
                return false;
            }
            switch (lhs._type)
            {
                case UsualType.DATE: return lhs._data.d == rhs._data.d;
                case UsualType.LOGIC: return lhs._data.l == rhs._data.l;
                case UsualType.PTR: return lhs._data.p == rhs._data.p;
                // Arrays, codeblocks and objects must be the same reference, unless they hold a
                // boxed value type that reports itself Equals.
                default: return Object.ReferenceEquals(lhs._ref, rhs._ref) || (lhs._ref != null && lhs._ref.GetType().IsValueType && lhs._ref.Equals(rhs._ref));
            }
        }

        public static bool operator !=(__Usual lhs, __Usual rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Orders two values of compatible kinds: negative, 0 or positive. Strings go through
        /// the runtime's string compare.
        /// </summary>
        private static int Compare(__Usual lhs, __Usual rhs, string op)
        {
            if (lhs.IsNumeric && rhs.IsNumeric)
            {
                // Integers compare as longs. Mixed pairs compare as doubles, with no FloatDelta
                // tolerance, unlike ==.
                if (BothInteger(lhs, rhs)) return lhs.AsInt64().CompareTo(rhs.AsInt64());
                return lhs.AsDouble().CompareTo(rhs.AsDouble());
            }
            if (lhs.IsStringLike && rhs.IsStringLike)
                return QuasaTecFuncs.Functions.__StringCompare(lhs.AsText(), rhs.AsText());
            if (lhs._type == rhs._type)
            {
                switch (lhs._type)
                {
                    case UsualType.DATE: return lhs._data.d.CompareTo(rhs._data.d);
                    // false orders before true. A NIL pair compares 0, and pointers order by
                    // address.
                    case UsualType.LOGIC: return lhs._data.l.CompareTo(rhs._data.l);
                    case UsualType.NIL: return 0;
                    case UsualType.PTR: return lhs._data.p.ToInt64().CompareTo(rhs._data.p.ToInt64());
                }
            }
            // Every other pairing throws, including two arrays or two objects; the operator's text
            // is passed through for the message.
            throw BinaryError(op, lhs, rhs);
        }

        public static bool operator <(__Usual lhs, __Usual rhs) { return Compare(lhs, rhs, "<") < 0; }
        public static bool operator >(__Usual lhs, __Usual rhs) { return Compare(lhs, rhs, ">") > 0; }
        public static bool operator <=(__Usual lhs, __Usual rhs) { return Compare(lhs, rhs, "<=") <= 0; }
        public static bool operator >=(__Usual lhs, __Usual rhs) { return Compare(lhs, rhs, ">=") >= 0; }
        #endregion

        #region Arithmetic operators
        public static __Usual operator +(__Usual lhs, __Usual rhs)
        {
            if (lhs.IsNumeric && rhs.IsNumeric)
            {
                if (BothInteger(lhs, rhs))
                {
                    long a = lhs.AsInt64(), b = rhs.AsInt64();
                    long r = unchecked(a + b);
                    // The long addition has overflowed when the result's sign differs from the
                    // signs of both operands. For example, long.MaxValue + 1 gives a float with 0
                    // decimals.
                    if (((a ^ r) & (b ^ r)) < 0)
                        return FromDouble((double)a + b, 0);
                    // An INT64 on either side keeps the result INT64 even when it is small. Two
                    // LONGs narrow back: int.MaxValue + 1 does not overflow a long and so comes
                    // out INT64.
                    return (lhs.IsInt64 || rhs.IsInt64) ? (__Usual)r : FromInt64(r);
                }
                // The float result keeps the larger decimal count: 1.5 with 1 decimal plus 2 gives
                // 3.5 with 1 decimal.
                return FromDouble(lhs.AsDouble() + rhs.AsDouble(), Math.Max(lhs.Decimals, rhs.Decimals));
            }
            // A symbol on the right is still allowed. The result is a STRING, so a psz plus a
            // string gives a string.
            if (lhs.IsStringLike && rhs.IsStringLike && lhs._type != UsualType.SYMBOL)
                return lhs.AsText() + rhs.AsText();
            // The number goes through the int conversion, and both operand orders are accepted.
            if (lhs._type == UsualType.DATE && rhs.IsNumeric)
                return lhs._data.d + (int)rhs;
            if (lhs.IsNumeric && rhs._type == UsualType.DATE)
                return rhs._data.d + (int)lhs;
            throw BinaryError("+", lhs, rhs);
        }

        public static __Usual operator -(__Usual lhs, __Usual rhs)
        {
            if (lhs.IsNumeric && rhs.IsNumeric)
            {
                if (BothInteger(lhs, rhs))
                {
                    long a = lhs.AsInt64(), b = rhs.AsInt64();
                    long r = unchecked(a - b);
                    // Subtraction overflows when the operands have different signs and the
                    // result's sign differs from a, as with long.MinValue - 1.
                    if (((a ^ b) & (a ^ r)) < 0)
                        return FromDouble((double)a - b, 0);
                    return (lhs.IsInt64 || rhs.IsInt64) ? (__Usual)r : FromInt64(r);
                }
                return FromDouble(lhs.AsDouble() - rhs.AsDouble(), Math.Max(lhs.Decimals, rhs.Decimals));
            }
            if (lhs.IsStringLike && rhs.IsStringLike && lhs._type != UsualType.SYMBOL)
            {
                // the xBase minus: trailing blanks of the left side move to the end
                string a = lhs.AsText(), b = rhs.AsText();
                // For example, "ab  " - "cd" gives "abcd  ": the same total length of 6, with the
                // blanks moved to the end.
                return (a.TrimEnd() + b).PadRight(a.Length + b.Length);
            }
            // Two dates subtract through __VODate's own operator, and a date minus a number goes
            // through the int conversion.
            if (lhs._type == UsualType.DATE && rhs._type == UsualType.DATE)
                return lhs._data.d - rhs._data.d;
            if (lhs._type == UsualType.DATE && rhs.IsNumeric)
                return lhs._data.d - (int)rhs;
            throw BinaryError("-", lhs, rhs);
        }

        public static __Usual operator *(__Usual lhs, __Usual rhs)
        {
            if (!lhs.IsNumeric || !rhs.IsNumeric)
                throw BinaryError("*", lhs, rhs);
            if (BothInteger(lhs, rhs))
            {
                long a = lhs.AsInt64(), b = rhs.AsInt64();
                // The product is tried in double first to see whether it fits a long. For example,
                // LONG 100000 * 100000 = 10000000000 fits and comes back as INT64 through
                // FromInt64.
                double d = (double)a * b;
                if (d >= long.MinValue && d <= long.MaxValue)
                    return (lhs.IsInt64 || rhs.IsInt64) ? (__Usual)(a * b) : FromInt64(a * b);
                return FromDouble(d, 0);
            }
            // Float products add the decimal counts: 1.5 * 2.25 gives 3 decimals.
            return FromDouble(lhs.AsDouble() * rhs.AsDouble(), lhs.Decimals + rhs.Decimals);
        }

        public static __Usual operator /(__Usual lhs, __Usual rhs)
        {
            if (!lhs.IsNumeric || !rhs.IsNumeric)
                throw BinaryError("/", lhs, rhs);
            // The check uses AsDouble, so 0, 0L and 0.0 all raise the division error, which
            // carries the EG_ZERODIV generic code.
            if (rhs.AsDouble() == 0)
            {
                Error e = Error.UsualBinaryOpError("/", true, "Division by zero", lhs, rhs);
                e.GenCode = (uint)GenCodes.EG_ZERODIV;
                throw e;
            }
            if (BothInteger(lhs, rhs))
            {
                long a = lhs.AsInt64(), b = rhs.AsInt64();
                // Integers stay integers only when the division is exact: 10 / 2 gives LONG 5,
                // while 7 / 2 falls through to a float 3.5 with State.Decimals decimals.
                if (a % b == 0)
                    return (lhs.IsInt64 || rhs.IsInt64) ? (__Usual)(a / b) : FromInt64(a / b);
            }
            return FromDouble(lhs.AsDouble() / rhs.AsDouble(), (int)State.Decimals);
        }

        public static __Usual operator %(__Usual lhs, __Usual rhs)
        {
            if (!lhs.IsNumeric || !rhs.IsNumeric)
                throw BinaryError("%", lhs, rhs);
            if (BothInteger(lhs, rhs))
            {
                long b = rhs.AsInt64();
                // An integer zero divisor raises the generic binary error, not the zero-division
                // error that / raises.
                if (b == 0)
                    throw BinaryError("%", lhs, rhs);
                // The C# remainder follows the sign of the dividend, so -7 % 3 gives -1.
                return (lhs.IsInt64 || rhs.IsInt64) ? (__Usual)(lhs.AsInt64() % b) : FromInt64(lhs.AsInt64() % b);
            }
            return FromDouble(lhs.AsDouble() % rhs.AsDouble(), (int)State.Decimals);
        }

        public static __Usual operator -(__Usual u)
        {
            switch (u._type)
            {
                // Negation is done as a long, so negating int.MinValue gives 2147483648, which
                // FromInt64 stores as INT64.
                case UsualType.LONG: return FromInt64(-(long)u._data.i);
                case UsualType.INT64: return -u._data.i64;
                // A float keeps its digit and decimal counts when negated.
                case UsualType.FLOAT: return new __VOFloat(-u._data.f.Value, u._data.f.Digits, u._data.f.Decimals);
            }
            throw BinaryError("-", u, _NIL);
        }

        public static bool operator !(__Usual u)
        {
            if (u._type == UsualType.LOGIC)
                return !u._data.l;
            // Only a logical can be negated; the error passes NIL as the missing second operand.
            throw BinaryError("!", u, _NIL);
        }

        /// <summary>
        /// Both go through binary + and -, so an INT64 stays INT64 and a LONG at its limit widens.
        /// </summary>
        public static __Usual operator ++(__Usual u) { return u + 1; }
        public static __Usual operator --(__Usual u) { return u - 1; }
        #endregion

        #region Object overrides
        public override string ToString()
        {
            switch (_type)
            {
                case UsualType.NIL: return "NIL";
                // Integers print with invariant culture, so no group separators or local signs are
                // used.
                case UsualType.LONG: return _data.i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case UsualType.INT64: return _data.i64.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case UsualType.FLOAT: return _data.f.ToString();
                case UsualType.DATE: return _data.d.ToString();
                case UsualType.LOGIC: return _data.l ? ".T." : ".F.";
                case UsualType.SYMBOL: return _data.s.ToString();
                case UsualType.PTR: return _data.p.ToString();
                case UsualType.PSZ: return AsText();
                // A reference kind with a null reference prints as "NIL", like NIL itself.
                default: return _ref == null ? "NIL" : _ref.ToString();
            }
        }

        public override bool Equals(object o)
        {
            // The argument is wrapped first, so a LONG 5 equals a boxed int 5, and NIL equals
            // null.
            return this == new __Usual(o);
        }

        public override int GetHashCode()
        {
            switch (_type)
            {
                case UsualType.NIL: return 0;
                case UsualType.LONG:
                // LONG and INT64 hash through the same long, so equal integers under either tag
                // hash the same.
                case UsualType.INT64: return AsInt64().GetHashCode();
                case UsualType.FLOAT: return _data.f.GetHashCode();
                case UsualType.DATE: return _data.d.GetHashCode();
                case UsualType.LOGIC: return _data.l.GetHashCode();
                case UsualType.SYMBOL: return _data.s.GetHashCode();
                case UsualType.PTR:
                case UsualType.PSZ: return _data.p.GetHashCode();
                default: return _ref == null ? 0 : _ref.GetHashCode();
            }
        }

        public int CompareTo(object o)
        {
            __Usual rhs = new __Usual(o);
            // == is tried first, so floats within FloatDelta give 0 even though Compare would
            // order them. Any other pair goes to Compare, which throws for kinds it cannot order.
            if (this == rhs)
                return 0;
            return Compare(this, rhs, "CompareTo");
        }
        #endregion
    }
}
#pragma warning restore 1591
