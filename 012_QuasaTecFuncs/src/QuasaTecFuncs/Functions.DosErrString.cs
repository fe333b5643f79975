/*
 * Builds the resource name RT_MSG_DOSERR_ plus the number and looks up its message; when that
 * lookup is null or empty, it falls back to the unknown-error message.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string DosErrString(uint strid)
		{
			string result;

			String ErrStr = "";

			ErrStr = SR.GetString("RT_MSG_DOSERR_" + strid.ToString());
			if (String.IsNullOrEmpty(ErrStr))
				ErrStr = SR.GetString("RT_MSG_ERR_UNKNOWN");
			result = ErrStr;

		    return result;
		}


    }
}
