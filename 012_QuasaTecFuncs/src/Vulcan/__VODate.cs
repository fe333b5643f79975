/*
 * Represents a calendar day as a DateTime whose time part is cut off by the DateTime constructor
 * and the Value setter. DateTime.MinValue serves as the empty date, which IsEmpty, NullDate and
 * the Year, Month and Day properties recognize. Day arithmetic goes through Add and Subtract,
 * which the operators call and which rebuild the result through the truncating constructor, so
 * fractional days and TimeSpans land on whole days. Invalid year/month/day or tick values become
 * the empty date instead of raising. The IConvertible members forward to the wrapped DateTime, and
 * the explicit uint conversions map dates to and from a day number offset by 2415386.
 */
#pragma warning disable 1591
namespace Vulcan
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using Vulcan.Runtime;

    /// <summary>
    /// default(__VODate) holds default(DateTime), which equals DateTime.MinValue, so an
    /// uninitialised date is already empty.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{ToString(),nq}", Type = "DATE")]
    public struct __VODate : System.IComparable, System.IFormattable, System.IConvertible, IDate
    {
        /// <summary>
        /// Normally holds a midnight value. Only the ticks constructor can store a time of day, and
        /// that time then takes part in ==, CompareTo and Equals.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime value;

        #region Constructors
        public __VODate(DateTime d)
        {
            value = d.Date;
        }

        /// <summary>
        /// An invalid combination, such as month 13 or day 0, makes DateTime throw, and the catch
        /// stores the empty date instead. The finally runs ExitBeginSequence before the catch does,
        /// even when the constructor throws.
        /// </summary>
        public __VODate(int year, int month, int day)
        {
            try
            {
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    value = new DateTime(year, month, day);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch
            {
                value = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Takes raw DateTime ticks; values below 0 or above DateTime.MaxValue.Ticks give the empty
        /// date. Unlike the other constructors, this one doesn't truncate the value to midnight.
        /// </summary>
        public __VODate(long ticks)
        {
            try
            {
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    value = new DateTime(ticks);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch
            {
                value = DateTime.MinValue;
            }
        }
        #endregion

        #region Standard Class Implementations

        /// <summary>
        /// Hashes the same DateTime that == and Equals compare, so equal dates hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return((IConvertible)this.value).GetHashCode();
        }

        /// <summary>
        /// o must be a boxed __VODate: any other type makes the cast throw InvalidCastException,
        /// and null throws NullReferenceException on unboxing.
        /// </summary>
        public int CompareTo(object o)
        {
            return this.value.CompareTo(((__VODate)o).value);
        }

        public string ToString(string s, IFormatProvider fp)
        {
            return this.value.ToString(s, fp);
        }

        public new string ToString(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToString(provider);
        }

        /// <summary>
        /// This overload takes its text from DToC, while the IFormatProvider overloads format the
        /// raw DateTime.
        /// </summary>
        public override string ToString()
        {
            return QuasaTecFuncs.Functions.DToC(this);
        }

		/// <summary>
		/// DateTime's IConvertible throws InvalidCastException for boolean and numeric targets, so
		/// this member and the numeric To... members below fail that way. Only ToDateTime, the
		/// ToString overloads and suitable ToType targets succeed.
		/// </summary>
		public bool ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible)this.value).ToBoolean(provider);
		}

        public new TypeCode GetTypeCode()
        {
            return this.value.GetTypeCode();
        }

        #endregion


        #region Vulcan Methods
        /// <summary>
        /// Whole-day amounts move the date by that many days. A result outside the DateTime range
        /// makes the subtraction throw ArgumentOutOfRangeException.
        /// </summary>
        public __VODate Subtract(int days)
        {
            return new __VODate(this.value - TimeSpan.FromDays(days));
        }

        public __VODate Subtract(long days)
        {
            return new __VODate(this.value - TimeSpan.FromDays(days));
        }

        /// <summary>
        /// Fractional days are applied first and then cut off by the constructor. From midnight,
        /// Subtract(1.5) reaches noon two days back and truncates to that day, so the date moves
        /// back two days, while Add(1.5) moves forward only one.
        /// </summary>
        public __VODate Subtract(double days)
        {
            return new __VODate(this.value - TimeSpan.FromDays(days));
        }

        public __VODate Subtract(uint days)
        {
            return new __VODate(this.value - TimeSpan.FromDays(days));
        }

        public __VODate Subtract(ulong days)
        {
            return new __VODate(this.value - TimeSpan.FromDays(days));
        }

        public __VODate Subtract(TimeSpan ts)
        {
            return new __VODate(this.value - ts);
        }
        
        /// <summary>
        /// The result type depends on days: a long or float gives a new date, while a date gives
        /// the whole-day difference as an int. That mix is why this overload returns __Usual. Any
        /// other kind raises Error(1u).
        /// </summary>
        public __Usual Subtract(__Usual days)
        {
            if (days.IsLong)
                return (__Usual)this.Subtract((int)days);
            if (days.IsFloat)
                return (__Usual)this.Subtract((double)days);
            if (days.IsDate)
                return (__Usual)this.Subtract((__VODate)days);
            else
                throw new Error(1u, "days", global::SR.GetString("Date_Subtract"));
        }

        // date - date = days between dates
        public int Subtract(__VODate d)
        {
            // TimeSpan.Days truncates toward zero and is negative when d is later. A d three days
            // before this date yields 3.
            return (this.value - d.value).Days;
        }

        public __VODate Add(int days)
        {
            return new __VODate(this.value + TimeSpan.FromDays(days));
        }

        public __VODate Add(long days)
        {
            return new __VODate(this.value + TimeSpan.FromDays(days));
        }

        public __VODate Add(double days)
        {
            return new __VODate(this.value + TimeSpan.FromDays(days));
        }

        public __VODate Add(uint days)
        {
            return new __VODate(this.value + TimeSpan.FromDays(days));
        }

        public __VODate Add(ulong days)
        {
            return new __VODate(this.value + TimeSpan.FromDays(days));
        }

        public __VODate Add(TimeSpan ts)
        {
            return new __VODate(this.value + ts);
        }
        
        /// <summary>
        /// Unlike Subtract(__Usual), this overload doesn't accept a date, so a date raises
        /// Error(1u) like any other non-numeric kind.
        /// </summary>
        public __VODate Add(__Usual days)
        {
            if (days.IsLong)
                return this.Add((int)days);
            if (days.IsFloat)
                return this.Add((double)days);
            else
                throw new Error(1u, "days", global::SR.GetString("Date_Add"));
        }
        #endregion

        #region IConvertible Methods

        public byte ToByte(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToByte(provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToChar(provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToDateTime(provider);
        }

        /// <summary>
        /// Returns the stored value directly, including DateTime.MinValue for the empty date,
        /// without the provider-based conversion.
        /// </summary>
        public DateTime ToDateTime()
        {
            return this.value;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToDecimal(provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToDouble(provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToInt16(provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToInt32(provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToInt64(provider);
        }
        #endregion

        #region IDate Methods
        public int Year
        {
            get
            {
                // The empty date reports 0 here and in Day and Month, not MinValue's first year,
                // month and day.
                return (this.value == DateTime.MinValue) ? 0 : this.value.Year;
            }
        }
        #endregion

        #region IConvertible - Parts 2
        public sbyte ToSByte(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToSByte(provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToSingle(provider);
        }
        #endregion

        /// <summary>
        /// Moves one day forward through Add(1), and the -- operator mirrors it through
        /// Subtract(1).
        /// </summary>
        public static __VODate operator ++(__VODate d)
        {
            return d.Add(1);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToType(conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToUInt16(provider);
        }

        /// <summary>
        /// Builds a new date from v, truncated to midnight, without reading the instance it is
        /// called on.
        /// </summary>
        public __VODate FromDateTime(DateTime v)
        {
            return new __VODate(v);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToUInt32(provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return ((IConvertible)this.value).ToUInt64(provider);
        }

        #region Properties
        public bool IsEmpty
        {
            get
            {
                return (this.value == DateTime.MinValue);
            }
        }

        public DateTime Value
        {
            get
            {
                return this.value;
            }
            // The setter truncates to midnight, while the getter can still return a time of day
            // stored by the ticks constructor.
            set
            {
                this.value = value.Date;
            }
        }
        #endregion

        #region Operators
        // date - long = date
        public static __VODate operator -(__VODate d, int days)
        {
            return d.Subtract(days);
        }

        // date - double = date
        public static __VODate operator -(__VODate d, double days)
        {
            return d.Subtract(days);
        }

        // date - uint = date
        public static __VODate operator -(__VODate d, uint days)
        {
            return d.Subtract(days);
        }

        // date - long = date
        public static __VODate operator -(__VODate d, long days)
        {
            return d.Subtract(days);
        }

        // date - ulong = date
        public static __VODate operator -(__VODate d, ulong days)
        {
            return d.Subtract(days);
        }

        // date - timespan = date
        public static __VODate operator -(__VODate d, TimeSpan ts)
        {
            return d.Subtract(ts);
        }

        // date - usual = date, or the days between the dates when the usual holds a date
        public static __Usual operator -(__VODate d, __Usual days)
        {
            return d.Subtract(days);
        }

        // date - date = days between dates
        public static int operator -(__VODate d, __VODate d2)
        {
            return d.Subtract(d2);
        }

        /// <summary>
        /// Goes through the explicit DateTime conversion; truncating DateTime.MinValue leaves it
        /// unchanged, so the result is the empty date.
        /// </summary>
        public static __VODate NullDate()
        {
            return (__VODate)DateTime.MinValue;
        }
        #endregion

        #region Day/Month
        public int Day
        {
            get
            {
                return (this.value == DateTime.MinValue) ? 0 : this.value.Day;
            }
        }
        public int Month
        {
            get
            {
                return (this.value == DateTime.MinValue) ? 0 : this.value.Month;
            }
        }
        #endregion

        #region Equals
        /// <summary>
        /// Accepts a boxed DateTime or __VODate and compares the exact DateTime, so a DateTime with
        /// a time of day doesn't equal the date of that same day. Any other type, and null, give
        /// false.
        /// </summary>
        public override bool Equals(object o)
        {
            return (o != null) &&
                ( (o.GetType() == typeof(DateTime)) ?
                        (this.value == (DateTime)o) :
                   (o.GetType() == typeof(__VODate)) ?
                        (this.value == ((__VODate)o).value) :
                        false);
        }

        public bool Equals(__VODate o)
        {
            return (o.value == this.value);
        }
        #endregion

        #region Operators
        // date + long = date
        public static __VODate operator +(__VODate d, int days)
        {
            return d.Add(days);
        }

        // date + double = date
        public static __VODate operator +(__VODate d, double days)
        {
            return d.Add(days);
        }

        // date + uint = date
        public static __VODate operator +(__VODate d, uint days)
        {
            return d.Add(days);
        }

        // date + long = date
        public static __VODate operator +(__VODate d, long days)
        {
            return d.Add(days);
        }

        // date + ulong = date
        public static __VODate operator +(__VODate d, ulong days)
        {
            return d.Add(days);
        }

        // date + timespan = date
        public static __VODate operator +(__VODate d, TimeSpan ts)
        {
            return d.Add(ts);
        }

        // date + usual = date
        public static __VODate operator +(__VODate d, __Usual days)
        {
            return d.Add(days);
        }

        public static __VODate operator --(__VODate d)
        {
            return d.Subtract(1);
        }

        /// <summary>
        /// The comparison operators compare the full DateTime, so the empty date sorts before every
        /// other date.
        /// </summary>
        public static bool operator ==(__VODate d, __VODate d2)
        {
            return d.value == d2.value;
        }
        public static bool operator >(__VODate d, __VODate d2)
        {
            return d.value > d2.value;
        }

        public static bool operator >=(__VODate d, __VODate d2)
        {
            return d.value >= d2.value;
        }

        public static bool operator <(__VODate d, __VODate d2)
        {
            return d.value < d2.value;
        }

        public static bool operator <=(__VODate d, __VODate d2)
        {
            return d.value <= d2.value;
        }

        public static bool operator !=(__VODate d, __VODate d2)
        {
            return d.value != d2.value;
        }

        // allow implicit conversion to DateTime
        public static implicit operator DateTime(__VODate v)
        {
            return v.value;
        }

        // allow explicit conversion from DateTime
        public static explicit operator __VODate(DateTime v)
        {
            // Any time of day is dropped by the constructor, so (__VODate)dt == dt holds only when
            // dt is at midnight.
            return new __VODate(v);
        }
        // explicit conversion to a DWord day number
        public static explicit operator uint(__VODate v)
        {
            // Counts whole days from the base day written in the code and adds 2415386. The base
            // day maps to 2415386, the next day to 2415387, and earlier days to smaller numbers.
            // The empty date isn't special-cased.
            return (uint)((v.value - new DateTime(1901, 1, 1)).Days + 2415386);
        }

        // DWords outside the convertible range give the null date
        public static explicit operator __VODate(uint v)
        {
            // Only 2415386 through 4606840 convert, each to v - 2415386 days after the base day,
            // so 2415387 becomes the day after it.
            if (v >= 2415386u && v <= 4606840u)
            {
                v = v - 2415386u;
                return new __VODate(new DateTime(1901, 1, 1) + new TimeSpan((int)v, 0, 0, 0));
            }

            // Numbers outside that range, including 0, give the empty date.
            return __VODate.NullDate();
        }
        #endregion
    }
}
#pragma warning restore 1591
