/*
 * Gets or sets the date-country code held in the runtime state, and both overloads return the
 * value held before the call. Setting a new valid code also rebuilds the date format from that
 * country's layout and the current century setting.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint SetDateCountry()
		{
			uint result = Vulcan.Runtime.State.DateCountry;

			return result;
		}


		public static uint SetDateCountry(uint n)
		{
			uint result;

			uint oldVal = Vulcan.Runtime.State.DateCountry;
			String dateType = "";
			String yearType = "";
            // Only codes 1 to 8 that differ from the current one are applied. Anything else leaves
            // the state untouched but still returns the old code.
            if ((n != oldVal) && (n > 0) && (n < 9))
            {
                Vulcan.Runtime.State.DateCountry = n;

                if (Vulcan.Runtime.State.Century)
                {
                    yearType = "YYYY";
                }
                else
                {
                    yearType = "YY";
                }


                // For example, code 2 with century on gives YYYY.MM.DD and with century off gives
                // YY.MM.DD; codes 3 and 4 share the DD/MM layout.
                switch (n)
                {
                    case 1:
                        dateType = "MM/DD/" + yearType;
                        break;
                    case 2:
                        dateType = yearType + ".MM.DD";
                        break;
                    case 3:
                    case 4:
                        dateType = "DD/MM/" + yearType;
                        break;
                    case 5:
                        dateType = "DD.MM." + yearType;
                        break;
                    case 6:
                        dateType = "DD-MM-" + yearType;
                        break;
                    case 7:
                        dateType = yearType + "/MM/DD";
                        break;
                    case 8:
                        dateType = "MM-DD-" + yearType;
                        break;
                }
                SetDateFormat(dateType);
            }
			result = oldVal;
			
		    return result;
		}


	}
}
