/*
 * Wraps a double together with two counts, digits and decimals, that travel with the value through
 * arithmetic. Add, Subtract and the binary operators on two floats keep the larger decimal count
 * and reset digits to 0, and multiplication sums the decimals. Division, modulo and conversion in
 * from float or double take the global State.Decimals, while integral types convert in with zero
 * decimals. Conversions out to short, int and long round through Convert when
 * State.CompilerOptionVO11 is set and truncate otherwise. The IConvertible members and the
 * format-string ToString overloads use only the double and ignore digits and decimals.
 */
#pragma warning disable 1591
namespace Vulcan
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    using Vulcan.Runtime;

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{_value}", Type = "FLOAT")]
    public partial struct __VOFloat : System.IComparable, System.IFormattable, System.IConvertible, Vulcan.Runtime.IFloat
    {

        #region Fields
        /// <summary>
        /// The numeric value, and the only field that GetHashCode and CompareTo look at.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _value;
        /// <summary>
        /// Decimal places carried with the value; each operator derives a new count for its result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _decimals;
        /// <summary>
        /// Total length carried with the value. It is 0 after the two-argument constructor, which
        /// every binary operation on two floats uses for its result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _digits;
        #endregion

        #region Constructors
        public __VOFloat(double dvalue, int length, int decimals)
        {
            this._value = dvalue;
            this._digits = length;
            this._decimals = decimals;
        }

        /// <summary>
        /// Leaves Digits at 0. The binary operators and the integral and floating conversions build
        /// their results through this constructor.
        /// </summary>
        public __VOFloat(double dvalue, int decimals)
        {
            this._value = dvalue;
            this._digits = 0;
            this._decimals = decimals;
        }

        public __VOFloat(Vulcan.Runtime.DBFloat dbfl)
        {
            this._value = dbfl.Value;
            this._digits = dbfl.Digits;
            this._decimals = dbfl.Decimals;
        }
        #endregion

        #region Standard Class Implementations
        public override int GetHashCode()
        {
            return this._value.GetHashCode();
        }

        /// <summary>
        /// Compares only the doubles, so 1.5 with 1 decimal and 1.5 with 2 decimals compare as 0. o
        /// must be a boxed __VOFloat.
        /// </summary>
        public int CompareTo(object o)
        {
            return this._value.CompareTo(((__VOFloat)o)._value);
        }

        /// <summary>
        /// == and != defer to Equals, and &gt;= and &lt;= combine it with &gt; and &lt;.
        /// </summary>
        public static bool operator ==(__VOFloat f1, __VOFloat f2)
        {
            return f1.Equals(f2);
        }

        public string ToString(string s, IFormatProvider fp)
        {
            return this._value.ToString(s, fp);
        }

        public new string ToString(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToString(provider);
        }

        /// <summary>
        /// This overload takes its text from Str1, while the other overloads format the raw double
        /// and ignore digits and decimals.
        /// </summary>
        public override string ToString()
        {
            return QuasaTecFuncs.Functions.Str1(this);
        }

        public string ToString(string s)
        {
            return this._value.ToString(s);
        }


		/// <summary>
		/// double's IConvertible performs these conversions. ToChar and ToDateTime throw
		/// InvalidCastException for a double.
		/// </summary>
		public bool ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible)this._value).ToBoolean(provider);
		}

        public new TypeCode GetTypeCode()
        {
            return this._value.GetTypeCode();
        }
        #endregion

        #region Unary Operators

        /// <summary>
        /// The remainder takes State.Decimals as it stands at the time of the call, not either
        /// operand's count, and Digits 0.
        /// </summary>
        public static __VOFloat operator %(__VOFloat f1, __VOFloat f2)
        {
            return new __VOFloat(f1._value % (double)f2, (int)State.Decimals);
        }

        /// <summary>
        /// The result keeps the larger decimal count and sets Digits to 0. For example, 5.75 with 2
        /// decimals minus 1.5 with 1 gives 4.25 with 2.
        /// </summary>
        public __VOFloat Subtract(__VOFloat n)
        {
            return new __VOFloat(this._value - n._value, Math.Max(this._decimals, n._decimals));
        }

        /// <summary>
        /// A float argument goes through Subtract(__VOFloat). An integer keeps this value's digits
        /// and decimals, so 2.50 with 2 decimals minus 1 gives 1.50, still with 2. Other kinds
        /// raise Error(1u).
        /// </summary>
        public __VOFloat Subtract(__Usual n)
        {
            if (n.IsFloat)
            {
                return this.Subtract((__VOFloat)n);
            }
            else if (n.IsInteger)
                return new __VOFloat(this._value - (int)n, this._digits, this._decimals);
            else
                throw new Error(1u, "n", global::SR.GetString("ArgNotNumeric"));
        }

        public __VOFloat Add(__VOFloat n)
        {
            return new __VOFloat(this._value + n._value, Math.Max(this._decimals, n._decimals));
        }

        /// <summary>
        /// Follows the same rules as Subtract(__Usual): a float uses the larger decimal count, and
        /// an integer keeps this value's counts.
        /// </summary>
        public __VOFloat Add(__Usual n)
        {
            if (n.IsFloat)
            {
                return this.Add((__VOFloat)n);
            }
            else if (n.IsInteger)
                return new __VOFloat(this._value + (int)n, this._digits, this._decimals);
            else
                throw new Error(1u, "n", global::SR.GetString("ArgNotNumeric"));
        }
        #endregion

        #region IConvertible Methods

        public byte ToByte(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToByte(provider);
        }


        public static __VOFloat operator --(__VOFloat val)
        {
            // val._value converts to a __VOFloat and has 1 subtracted through Subtract(__VOFloat).
            // Only the resulting double is kept, and val's digits and decimals are restored, so
            // 3.25 with 2 decimals becomes 2.25 with 2.
            __VOFloat retValue = new __VOFloat((double)((__VOFloat)val._value - new __VOFloat(1.0, 0, 0)), val._digits, val._decimals);
            return retValue;
        }

        public char ToChar(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToChar(provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToDateTime(provider);
        }

        public static bool operator !=(__VOFloat f1, __VOFloat f2)
        {
            return f1.Equals(f2) ? false : true;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToDecimal(provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToDouble(provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToInt16(provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToInt32(provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToInt64(provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToSByte(provider);
        }

        public static __VOFloat operator +(__VOFloat val)
        {
            __VOFloat retValue = val;
            return retValue;
        }

        public float ToSingle(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToSingle(provider);
        }

        public static __VOFloat operator ++(__VOFloat val)
        {
            // Mirrors --: it adds 1 and keeps val's digits and decimals.
            __VOFloat retValue = new __VOFloat((double)((__VOFloat)val._value + new __VOFloat(1.0, 0, 0)), val._digits, val._decimals);
            return retValue;
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToType(conversionType, provider);
        }

        public static __VOFloat operator *(__VOFloat f1, __VOFloat f2)
        {
            // Decimal counts add up, so 1.5 with 1 decimal times 2.25 with 2 gives 3.375 with 3,
            // and Digits is 0.
            return new __VOFloat(f1._value * f2._value, f1._decimals + f2._decimals);
        }

         public ushort ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToUInt16(provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToUInt32(provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return ((IConvertible)this._value).ToUInt64(provider);
        }
        #endregion

        #region Properties
        public static bool operator >=(__VOFloat f1, __VOFloat f2)
        {
            return (f1 > f2) || (f1 == f2);
        }

        public double Value
        {
            get { return this._value; }
            // Replacing the value leaves Digits and Decimals as they were.
            set { this._value = value; }
        }

        public static bool operator <=(__VOFloat f1, __VOFloat f2)
        {
            return (f1 < f2) || (f1 == f2);
        }

        public static __VOFloat operator -(__VOFloat f, __VOFloat n)
        {
            return f.Subtract(n);
        }

        public static __VOFloat operator -(__VOFloat f, __Usual n)
        {
            return f.Subtract(n);
        }

        public static __VOFloat operator -(__Usual n, __VOFloat f)
        {
            // n converts to double and is wrapped with 0 decimals, so the max rule gives the
            // result f's decimals, with Digits 0.
            return new __VOFloat((double)n, 0).Subtract(f);
        }

        public static __VOFloat operator +(__VOFloat f, __VOFloat n)
        {
            return f.Add(n);
        }

        public static __VOFloat operator +(__VOFloat f, __Usual n)
        {
            return f.Add(n);
        }

        public static __VOFloat operator +(__Usual n, __VOFloat f)
        {
            // Because addition commutes, the float's Add handles it, and an integer n keeps f's
            // digits and decimals.
            return f.Add(n);
        }

        public int Digits
        {
            get { return this._digits; }
            set { this._digits = value; }
        }

        public int Decimals
        {
            get { return this._decimals; }
            set { this._decimals = value; }
        }
        #endregion

        #region Equals
        public override bool Equals(object o)
        {
            // Only a boxed __VOFloat can be equal. Null and other numeric types give false, even
            // when they hold the same value.
            return o != null && o.GetType() == typeof(__VOFloat) ? this.Equals((__VOFloat)o) : false;
        }

        public static __VOFloat operator -(__VOFloat val)
        {
            // Only the sign changes; val's digits and decimals are kept.
            __VOFloat retValue = new __VOFloat(-1.0 * val._value, val._digits, val._decimals);
            return retValue;
        }

        public static __VOFloat operator /(__VOFloat f1, __VOFloat f2)
        {
            // Like %, the quotient takes State.Decimals and Digits 0. Dividing by zero follows
            // double rules and gives infinity or NaN rather than throwing.
            return new __VOFloat(f1._value / (double)f2, (int)State.Decimals);
        }

        /// <summary>
        /// Floating inputs take the current State.Decimals, while every integral conversion below
        /// gives 0 decimals.
        /// </summary>
        public static implicit operator __VOFloat(float n)
        {
            return new __VOFloat((double)n, (int)State.Decimals);
        }

        public static implicit operator __VOFloat(double n)
        {
            return new __VOFloat(n, (int)State.Decimals);
        }

        public static implicit operator __VOFloat(byte n)
        {
            // byte and ushort widen through uint, which keeps the same numeric value.
            return new __VOFloat((double)(uint)n, 0);
        }

        public static implicit operator __VOFloat(sbyte n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator __VOFloat(short n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator __VOFloat(ushort n)
        {
            return new __VOFloat((double)(uint)n, 0);
        }

        public static implicit operator __VOFloat(int n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator __VOFloat(uint n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator __VOFloat(long n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator __VOFloat(ulong n)
        {
            return new __VOFloat((double)n, 0);
        }

        public static implicit operator double(__VOFloat n)
        {
            return n._value;
        }

        public static explicit operator byte(__VOFloat n)
        {
            // byte, sbyte, ushort, uint and ulong always truncate toward zero, whatever
            // State.CompilerOptionVO11 says.
            return (byte)n._value;
        }

        public static explicit operator sbyte(__VOFloat n)
        {
            return (sbyte)n._value;
        }

        public static explicit operator short(__VOFloat n)
        {
            // With CompilerOptionVO11, Convert rounds to the nearest integer with halves going to
            // the even neighbour, so 2.5 gives 2 and 3.5 gives 4, and it throws OverflowException
            // out of range. Without the option, the cast truncates toward zero, so 2.7 gives 2 and
            // -2.7 gives -2. The int and long conversions follow the same rule.
            return State.CompilerOptionVO11 ? Convert.ToInt16(n._value) : (short)n._value;
        }

        public static explicit operator ushort(__VOFloat n)
        {
            return (ushort)n._value;
        }

        public static explicit operator int(__VOFloat n)
        {
            return State.CompilerOptionVO11 ? Convert.ToInt32(n._value) : (int)n._value;
        }

        public static explicit operator uint(__VOFloat n)
        {
            return (uint)n._value;
        }

        public static explicit operator long(__VOFloat n)
        {
            return State.CompilerOptionVO11 ? Convert.ToInt64(n._value) : (long)n._value;
        }

        public static explicit operator ulong(__VOFloat n)
        {
            return (ulong)n._value;
        }

        public static explicit operator float(__VOFloat n)
        {
            return (float)n._value;
        }

        public static explicit operator decimal(__VOFloat n)
        {
            // The decimal conversion throws OverflowException for NaN, infinity or values beyond
            // decimal's range.
            return (decimal)n._value;
        }
        #endregion

        /// <summary>
        /// Always truncates and ignores CompilerOptionVO11, so 2.7 gives 2 even where the explicit
        /// int conversion would round to 3.
        /// </summary>
        public int CastToInt()
        {
            return (int)this._value;
        }

        public long CastToInt64()
        {
            return (long)this._value;
        }
    }
}
#pragma warning restore 1591
