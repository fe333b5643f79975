using System;
using System.Collections.Generic;
using System.Text;
using Vulcan;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Dates and times as text, by SetDateFormat, SetCentury, SetEpoch, SetTimeSep and SetAMPM.
	/// </summary>
	public sealed partial class Functions
	{
		public static __VODate Today()
		{
			return new __VODate(DateTime.Now);
		}

		/// <summary>The time of day as hh:mm:ss.</summary>
		public static string Time()
		{
			DateTime dt = DateTime.Now;
			return ConTime((uint)dt.Hour, (uint)dt.Minute, (uint)dt.Second);
		}

		/// <summary>Seconds since midnight, with hundredths.</summary>
		public static __VOFloat Seconds()
		{
			return new __VOFloat(Math.Round(DateTime.Now.TimeOfDay.TotalSeconds, 2), 2);
		}

		/// <summary>hh:mm:ss with the time separator.</summary>
		public static string ConTime(uint dwHour, uint dwMinute, uint dwSeconds)
		{
			string sep = ((char)State.TimeSep).ToString();
			return dwHour.ToString("00") + sep + dwMinute.ToString("00") + sep + dwSeconds.ToString("00");
		}

		internal static string _TimeString(DateTime dt)
		{
			return _TimeString(dt.Hour, dt.Minute, dt.Second, SetAMPM(), GetAMExt(), GetPMExt());
		}

		/// <summary>
		/// hh:mm:ss, or with AM/PM a 12-hour clock followed by the AM or PM extension.
		/// </summary>
		internal static string _TimeString(int nHour, int nMinute, int nSeconds, bool lAMPM, string cAM, string cPM)
		{
			if (!lAMPM)
				return ConTime((uint)nHour, (uint)nMinute, (uint)nSeconds);
			string cExt = nHour < 12 ? cAM : cPM;
			int nHour12 = nHour % 12 == 0 ? 12 : nHour % 12;
			return ConTime((uint)nHour12, (uint)nMinute, (uint)nSeconds) + (cExt ?? "");
		}

		/// <summary>The date in the current date format; the empty date gives blanks.</summary>
		public static string DToC(__VODate d)
		{
			string cFormat = State.DateFormat;
			if (d.Year == 0)
			{
				StringBuilder sbEmpty = new StringBuilder(cFormat);
				for (int i = 0; i < sbEmpty.Length; i++)
					if ("DMY".IndexOf(sbEmpty[i]) >= 0)
						sbEmpty[i] = ' ';
				return sbEmpty.ToString();
			}
			StringBuilder sb = new StringBuilder();
			int n = 0;
			while (n < cFormat.Length)
			{
				char ch = cFormat[n];
				int nRun = 1;
				while (n + nRun < cFormat.Length && cFormat[n + nRun] == ch)
					nRun++;
				if (ch == 'D')
					sb.Append(d.Day.ToString(new string('0', nRun)));
				else if (ch == 'M')
					sb.Append(d.Month.ToString(new string('0', nRun)));
				else if (ch == 'Y')
					sb.Append(nRun >= 4 ? d.Year.ToString("0000") : (d.Year % 100).ToString(new string('0', nRun)));
				else
					sb.Append(ch, nRun);
				n += nRun;
			}
			return sb.ToString();
		}

		public static __VODate CToD(string cDate)
		{
			return CToD(cDate, State.DateFormat);
		}

		/// <summary>
		/// Reads a date in the given format. With separators in the format the numbers are taken
		/// in the format's D/M/Y order, without them by position. A two-digit year is placed by
		/// SetEpoch. Text that is no valid date gives the empty date.
		/// </summary>
		public static __VODate CToD(string cDate, string cFormat)
		{
			if (String.IsNullOrEmpty(cDate) || cDate.Trim().Length == 0 || String.IsNullOrEmpty(cFormat))
				return __VODate.NullDate();
			cFormat = cFormat.ToUpperInvariant();
			int nDay = 0, nMonth = 0, nYear = 0, nYearLen = 0;
			bool lSeparated = false;
			foreach (char ch in cFormat)
				if ("DMY".IndexOf(ch) < 0)
					lSeparated = true;
			if (lSeparated)
			{
				List<char> order = new List<char>();
				foreach (char ch in cFormat)
					if ("DMY".IndexOf(ch) >= 0 && !order.Contains(ch))
						order.Add(ch);
				string[] parts = cDate.Split(new char[] { '/', '.', '-', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length < order.Count)
					return __VODate.NullDate();
				for (int i = 0; i < order.Count; i++)
				{
					int nValue;
					if (!Int32.TryParse(parts[i], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out nValue))
						return __VODate.NullDate();
					if (order[i] == 'D') nDay = nValue;
					else if (order[i] == 'M') nMonth = nValue;
					else { nYear = nValue; nYearLen = parts[i].Length; }
				}
			}
			else
			{
				for (int i = 0; i < cFormat.Length && i < cDate.Length; i++)
				{
					int nDigit = cDate[i] - '0';
					if (nDigit < 0 || nDigit > 9)
						return __VODate.NullDate();
					if (cFormat[i] == 'D') nDay = nDay * 10 + nDigit;
					else if (cFormat[i] == 'M') nMonth = nMonth * 10 + nDigit;
					else if (cFormat[i] == 'Y') { nYear = nYear * 10 + nDigit; nYearLen++; }
				}
			}
			if (nYearLen <= 2)
				return ConDate((uint)nYear, (uint)nMonth, (uint)nDay);
			return new __VODate(nYear, nMonth, nDay);
		}
	}
}
